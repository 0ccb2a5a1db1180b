/*
 * Converts a bool into a ViewStates value for ReactiveUI bindings, Visible for true and Invisible
 * for false by default. Only bool-to-ViewStates pairs get a nonzero affinity. A failed unboxing is
 * logged and reported as a failed conversion.
 */
using System;

using Android.Views;

using ReactiveUI;
using Splat;

namespace Mobile.AndroidOS.ValueConverters
{
    public class BoolToViewStatesConverter : IBindingTypeConverter, IEnableLogger
    {
        /// <summary>
        /// Pass ViewStates.Gone as falseState to remove the view from the layout instead of just
        /// hiding it.
        /// </summary>
        public BoolToViewStatesConverter(ViewStates falseState = ViewStates.Invisible, ViewStates trueState = ViewStates.Visible)
        {
            _falseState = falseState;
            _trueState = trueState;
        }

        #region Fields

        ViewStates _falseState;

        ViewStates _trueState;

        #endregion

        #region Methods

        public int GetAffinityForObjects(Type fromType, Type toType)
        {
            if (fromType == typeof(bool) && toType == typeof(ViewStates))
            {
                return 100;
            }

            return 0;
        }

        public bool TryConvert(object from, Type toType, object conversionHint, out object result)
        {
            try
            {
                // A null or non-bool value throws here and is handled by the catch.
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
                // On failure, result is null and the method returns false.
                result = null;
                return false;
            }

            return true;
        }

        #endregion
    }
}
