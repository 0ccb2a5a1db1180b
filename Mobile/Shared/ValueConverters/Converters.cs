/*
 * Three ReactiveUI binding converters. Each returns affinity 100 only for its exact source and
 * target type pair and 0 otherwise, so ReactiveUI falls back to another converter for any other
 * pair.
 */
using System;

using Splat;
using ReactiveUI;

namespace Mobile.Shared.ValueConverters
{
	internal class BoolToInvertedConverter : IBindingTypeConverter, IEnableLogger
	{
		public int GetAffinityForObjects(Type fromType, Type toType)
		{
			return fromType == typeof(bool) && toType == typeof(bool)
				       ? 100
				       : 0;
		}

		public bool TryConvert(object from, Type toType, object conversionHint, out object result)
		{
			// A boxed bool is never null, so this returns true whenever the cast succeeds.
			result = !(bool) from;
			return result != null;
		}
	}

	internal class StringToUppercaseStringConverter : IBindingTypeConverter, IEnableLogger
	{
		public int GetAffinityForObjects(Type fromType, Type toType)
		{
			return fromType == typeof(string) && toType == typeof(string)
				       ? 100
				       : 0;
		}

		public bool TryConvert(object from, Type toType, object conversionHint, out object result)
		{
			// Upper-casing follows the current culture.
			result = ((string)from).ToUpper();
			return result != null;
		}
	}

	/// <summary>
	/// Converter bool based on the length of the input
	/// </summary>
	internal class StringLengthToBoolConverter : IBindingTypeConverter, IEnableLogger
	{
		public int GetAffinityForObjects(Type fromType, Type toType)
		{
			return fromType == typeof(string) && toType == typeof(bool)
				       ? 100
				       : 0;
		}

		public bool TryConvert(object from, Type toType, object conversionHint, out object result)
		{
			// The result is true for a null or empty string and false otherwise: "" gives true,
			// "abc" gives false.
			result = string.IsNullOrEmpty((string)from);
			return result != null;
		}
	}
}
