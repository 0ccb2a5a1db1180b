using System;

namespace Fabric.Assertions
{
    /// <summary>
    /// Checks a condition the code relies on and throws when it does not hold.
    /// </summary>
    public static class Assert
    {
        public static void IsNotNull(object value)
        {
            if (value == null)
            {
                throw new InvalidOperationException("Assertion failed: value is null");
            }
        }

        public static void IsTrue(bool condition)
        {
            if (!condition)
            {
                throw new InvalidOperationException("Assertion failed: condition is false");
            }
        }
    }
}
