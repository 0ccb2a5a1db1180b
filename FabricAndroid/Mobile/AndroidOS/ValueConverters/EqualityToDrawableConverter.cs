/*
 * A binding converter that yields one drawable when the bound value equals a reference object and
 * another when it does not. Both constructors store the reference object; the Color constructor
 * wraps each colour in a ColorDrawable. TryConvert compares using the bound value's own Equals, so
 * a boxed number or enum equals _obj only when both type and value match.
 */
using System;

using Android.Graphics;
using Android.Graphics.Drawables;

using ReactiveUI;
using Splat;

namespace Mobile.AndroidOS.ValueConverters
{
    public class EqualityToDrawableConverter : IBindingTypeConverter, IEnableLogger
    {
        private readonly object _obj;
        private readonly Drawable _equalColor;
        private readonly Drawable _inequalColor;

        public EqualityToDrawableConverter(object obj, Color equalColor, Color inequalColor)
        {
            _obj = obj;
            _equalColor = new ColorDrawable(equalColor);
            _inequalColor = new ColorDrawable(inequalColor);
        }

        public EqualityToDrawableConverter(object obj, Drawable equalColor, Drawable inequalColor)
        {
            _obj = obj;
            _equalColor = equalColor;
            _inequalColor = inequalColor;
        }

        public int GetAffinityForObjects(Type fromType, Type toType)
        {
            // Affinity is declared for bool-to-Drawable bindings; every other pair gets 0.
            if (fromType == typeof(bool) && toType == typeof(Drawable))
            {
                return 100;
            }
            return 0;
        }

        public bool TryConvert(object from, Type toType, object conversionHint, out object result)
        {
            // For example, a bound int 3 equals a stored int 3 but not a stored long 3.
            if (from.Equals(_obj))
            {
                result = _equalColor;
            }
            else
            {
                result = _inequalColor;
            }

            // Every call that reaches this point reports success.
            return true;
        }
    }
}
