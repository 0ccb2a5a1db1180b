using System.Linq;
using System.Reflection;

namespace Fabric.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Lists every public readable instance property as Name=value, for ToString overrides and logs.
        /// </summary>
        public static string ReportAllProperties(this object instance)
        {
            var properties = instance.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Select(p => $"{p.Name}={p.GetValue(instance)}");
            return $"{instance.GetType().Name} {{{string.Join(", ", properties)}}}";
        }
    }
}
