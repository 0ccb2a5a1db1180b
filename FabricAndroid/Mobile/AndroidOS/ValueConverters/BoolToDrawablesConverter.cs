/*
 * A ReactiveUI binding converter that turns a bool into one of two drawables given at
 * construction. GetAffinityForObjects claims only bool-to-Drawable bindings. TryConvert picks the
 * true or false drawable, and logs and fails on input that is not a bool.
 */
using System;

using Android.Graphics.Drawables;

using ReactiveUI;
using Splat;

namespace Mobile.AndroidOS.ValueConverters
{
    public class BoolToDrawablesConverter : IBindingTypeConverter, IEnableLogger
    {
        /// <summary>
        /// falseState defaults to null, so false converts to null unless a drawable is given.
        /// </summary>
        public BoolToDrawablesConverter(Drawable trueState, Drawable falseState = null)
        {
            _falseState = falseState;
            _trueState = trueState;
        }

        #region Fields

        Drawable _falseState;
        Drawable _trueState;

        #endregion

        #region Methods

        public int GetAffinityForObjects(Type fromType, Type toType)
        {
            // A nonzero affinity marks this converter as usable for bool-to-Drawable; 0 declines
            // every other pair.
            if (fromType == typeof(bool) && toType == typeof(Drawable))
            {
                return 100;
            }

            return 0;
        }

        public bool TryConvert(object from, Type toType, object conversionHint, out object result)
        {
            try
            {
                // Unboxing throws for null or non-bool input, which lands in the catch below.
                if ((bool)from)
                {
                    result = _trueState;
                }
                else
                {
                    result = _falseState;
                }
            }
            catch (Exception e)
            {
                LogHost.Default.Error(e, $"Couldn't convert object to type: {toType}");
                result = null;
                return false;
            }

            return true;
        }

        #endregion
    }
}
