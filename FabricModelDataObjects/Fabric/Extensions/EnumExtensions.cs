using System;
using System.ComponentModel;
using System.Reflection;

namespace Fabric.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The member's Description text, or its name when it has none.
        /// </summary>
        public static string StringValueOf(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field?.GetCustomAttribute<DescriptionAttribute>();
            return description?.Description ?? value.ToString();
        }
    }
}
