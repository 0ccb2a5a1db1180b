/*
 * Converts a string to a ViewStates value for bindings, so a view is shown only while its text is
 * non-empty. Null or empty gives the false state (Invisible by default) and anything else gives
 * the true state (Visible). A value that is not a string is logged and reported as failed with a
 * null result.
 */
using System;

using Android.Views;

using ReactiveUI;
using Splat;

namespace Mobile.AndroidOS.ValueConverters
{
    public class StringLengthToViewStatesConverter : IBindingTypeConverter, IEnableLogger
    {
        public StringLengthToViewStatesConverter(ViewStates falseState = ViewStates.Invisible, ViewStates trueState = ViewStates.Visible)
        {
            _falseState = falseState;
            _trueState = trueState;
        }

        #region Fields

        private ViewStates _falseState;

        private ViewStates _trueState;

        #endregion

        #region Methods

        public int GetAffinityForObjects(Type fromType, Type toType)
        {
            // Only string-to-ViewStates bindings get a nonzero affinity.
            if (fromType == typeof(string) && toType == typeof(ViewStates))
            {
                return 100;
            }

            return 0;
        }

        public bool TryConvert(object from, Type toType, object conversionHint, out object result)
        {
            try
            {
                // Whitespace counts as content, so "  " gives the true state.
                if (string.IsNullOrEmpty((string)from))
                {
                    result = _falseState;
                }
                else
                {
                    result = _trueState;
                }
            }
            catch (Exception e)
            {
                // A non-string value fails the cast and ends up here.
                LogHost.Default.Error(e, $"Couldn't convert object to type: {toType}");
                result = null;
                return false;
            }

            return true;
        }

        #endregion
    }
}
