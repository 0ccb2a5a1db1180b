/*
 * Writes a TimeCardHours value into a TextView as one styled string in the order hours value,
 * hours label, space, minutes value, minutes label. Both labels are drawn at 75% of the text size,
 * and the numbers stay full size.
 */
using Android.Widget;
using Fabric.ViewModels;
using Android.Text.Style;
using Android.Text;
using System.Linq;

namespace Mobile.AndroidOS.Views
{
[Android.Runtime.Register("mobile.androidos.views.TextViewTimeCardHours")]
public static class TextViewTimeCardHours
{
	public static void SetHours(this TextView textView, TimeCardHours hours)
	{
		var hoursValue = new SpannableString(hours.HoursValue);
		var minutesValue = new SpannableString(hours.MinutesValue);
		var pad = new SpannableString(" ");
		var hoursLabel = new SpannableString(hours.HoursLabel);
		var minutesLabel = new SpannableString(hours.MinutesLabel);
		var spannables = new[] {hoursLabel, minutesLabel};
		// The span covers each label from 0 to its length; ExclusiveExclusive means text later
		// inserted at either edge does not take the smaller size.
		spannables.ToList().ForEach(ss => ss.SetSpan(new RelativeSizeSpan(0.75f), 0, ss.Length(), SpanTypes.ExclusiveExclusive));

		textView.TextFormatted = TextUtils.ConcatFormatted(hoursValue, hoursLabel, pad, minutesValue, minutesLabel);
	}
}
}
