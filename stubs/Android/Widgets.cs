// Stand-in for the Android host (Mono.Android): the widgets, holding their text, image, list and
// selection as plain state.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Text.Method
{
    /// <summary>
    /// Holds each widget's text, image, adapter and selection as plain fields. Setting Text,
    /// TextFormatted or SetText calls OnTextChanged with start 0, then raises property-changed
    /// notices for Text and TextFormatted. SetSelection raises ItemSelected.
    /// </summary>
    public interface IMovementMethod : IJavaObject
    {
    }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
    }
}

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public class TextView : View
    {
        private Java.Lang.ICharSequence _text = new Java.Lang.String(string.Empty);

        public TextView(Context context) : base(context) { }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Text
        {
            get => _text.ToString();
            set => TextFormatted = new Java.Lang.String(value);
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => _text;
            set
            {
                var before = _text.ToString();
                _text = value ?? new Java.Lang.String(string.Empty);
                OnTextChanged(_text, 0, before.Length, _text.Length());
                OnPropertyChanged(nameof(Text));
                OnPropertyChanged(nameof(TextFormatted));
            }
        }

        public void SetText(Java.Lang.ICharSequence text, BufferType type) => TextFormatted = text;

        public Text.Method.IMovementMethod MovementMethod { get; set; }

        public void SetTextColor(Color color) { }

        public void SetTextColor(ColorStateList colors) { }

        public TextPaint Paint { get; } = new TextPaint();

        public float TextSize => Paint.TextSize;

        /// <summary>
        /// The unit is ignored and the size is stored as given, whereas Android converts it to
        /// pixels by the unit, so SP 14 comes back as 14.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => Paint.TextSize = size;

        public int CompoundPaddingLeft => PaddingLeft;

        public int CompoundPaddingRight => PaddingRight;

        public int CompoundPaddingTop => PaddingTop;

        public int CompoundPaddingBottom => PaddingBottom;

        protected virtual void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter) { }

        /// <summary>
        /// A tap on text with a clickable span runs the span, as a link does.
        /// </summary>
        public override bool PerformClick()
        {
            // Android's PerformClick does not run spans, since clickable spans fire on touch
            // through LinkMovementMethod; here the first ClickableSpan runs even when no
            // MovementMethod is set.
            var span = (_text as ISpanned)?.Spans.OfType<Android.Text.Style.ClickableSpan>().FirstOrDefault();
            if (span == null) return base.PerformClick();
            span.OnClick(this);
            return true;
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        private Drawable _drawable;

        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Drawable Drawable
        {
            get => _drawable;
            private set { _drawable = value; OnPropertyChanged(); }
        }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;

        public void SetImageResource(int resId) => Drawable = resId == 0 ? null : new ResourceDrawable(resId);
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        /// <summary>
        /// Android's LinearLayout starts horizontal; this stub starts vertical.
        /// </summary>
        public Orientation Orientation { get; set; } = Orientation.Vertical;
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public interface ISpinnerAdapter : IJavaObject
    {
        int Count { get; }
        object GetItem(int position);
    }

    public class ArrayAdapter<T> : Java.Lang.Object, ISpinnerAdapter
    {
        private readonly T[] _objects;

        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) { _objects = objects; }

        public int Count => _objects.Length;

        public object GetItem(int position) => _objects[position];

        public void SetDropDownViewResource(int resource) { }
    }

    public class AdapterView : ViewGroup
    {
        private int _selectedItemPosition;

        public AdapterView(Context context) : base(context) { }
        public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public int SelectedItemPosition => _selectedItemPosition;

        public void SetSelection(int position)
        {
            _selectedItemPosition = position;
            // Android reports a selection later, during layout, only when the position changed,
            // and with the row view and the item id; here it fires at once on every call, with no
            // view and with the id equal to the position.
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, position));
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public class Spinner : AdapterView
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ISpinnerAdapter Adapter { get; set; }
    }
}
