/*
 * Shows a signature screen driven by an ApprovalSignatureViewModel through ReactiveUI bindings.
 * The screen has a drawing canvas, a clear button, a submit button, a watermark and an optional
 * message. CreateView inflates the layout and looks up the controls, and Bind then relies on those
 * controls being set. HasSigningStarted is bound both ways, so the canvas and view model agree on
 * whether anything has been drawn, and that flag drives the watermark and clear-button visibility.
 * Submit hands the canvas's current bitmap to SubmitCommand.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Fabric.ViewModels;
using Android.Support.V4.Content;
using System.Reactive.Linq;
using System.Reactive;
using Mobile.AndroidOS.ValueConverters;
using ReactiveUI;
using Android.Support.V4.View;
using Java.Interop;

namespace Mobile.AndroidOS.Views
{
    public class ApprovalSignatureFragment : BaseFragment<ApprovalSignatureViewModel>
    {   
        public Button SubmitButton { get; private set; }
        public ImageButton ClearButton { get; private set; }
        public DrawingCaptureView SignatureView { get; private set; }
        public TextView SignatureWatermarkLabel { get; private set; }
        public TextView SignatureMessageLabel { get; private set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        public override void OnStop()
        {
            base.OnStop();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override View CreateView(LayoutInflater inflater, ViewGroup container)
        {
            var view = inflater.Inflate(Resource.Layout.ApprovalSignatureFragment,
                                        container,
                                        attachToRoot: false);

            SubmitButton = view.FindViewById<Button>(Resource.Id.SubmitButton);
            ClearButton = view.FindViewById<ImageButton>(Resource.Id.ClearSignature);
            SignatureView = view.FindViewById<DrawingCaptureView>(Resource.Id.SignatureView);
            SignatureWatermarkLabel = view.FindViewById<TextView>(Resource.Id.SignatureWatermarkLabel);
            SignatureMessageLabel = view.FindViewById<TextView>(Resource.Id.SignatureMessageLabel);

            ViewCompat.SetBackgroundTintList(SubmitButton, ContextCompat.GetColorStateList(Context, Resource.Color.primary));
            SubmitButton.SetTextColor(Android.Graphics.Color.White);

            // While a finger is down on the canvas, the parent is told not to intercept touches,
            // so a scrolling container can't steal a stroke mid-drag. Setting Handled to false
            // lets the event continue to the canvas's own OnTouchEvent, which does the drawing.
            SignatureView.Touch += (v, e) =>
            {
                var view = (View) v;
                
                view.Parent.RequestDisallowInterceptTouchEvent (true);
                // Masking removes pointer-index bits from the action code, so Up is still
                // recognised when those bits are set.
                var action = e.Event.Action & MotionEventActions.Mask; 
                if (action == MotionEventActions.Up) 
                {
                    view.Parent.RequestDisallowInterceptTouchEvent (false);
                }

                e.Handled = false;
            };
            
            return view;
        }

        protected override void Bind()
        {
            base.Bind();

            // The bitmap is captured at click time, so it holds exactly the strokes drawn up to
            // that tap.
            B(Observable.FromEventPattern(
                h => SubmitButton.Click += h,
                h => SubmitButton.Click -= h)
              .Subscribe((x) => { ViewModel.SubmitCommand.Execute(SignatureView.GetBitmap()); }));
            
            B(Observable.FromEventPattern(
                h => ClearButton.Click += h,
                h => ClearButton.Click -= h)
              .Subscribe((x) => { SignatureView.Clear(); }));
            
            // This binding is two-way: touching the canvas sets the flag true, Clear sets it
            // false, and a change from the view model reaches the canvas too.
            B(this.Bind(ViewModel,
                        vm => vm.HasSigningStarted,
                        v => v.SignatureView.HasSigningStarted));

            B(this.OneWayBind(ViewModel,
                              vm => vm.SignatureWaterMarkText,
                              v => v.SignatureWatermarkLabel.Text));

            B(this.OneWayBind(ViewModel,
                              vm => vm.SubmitButtonText,
                              v => v.SubmitButton.Text));

            // The watermark is made Invisible rather than Gone once signing starts, so it keeps
            // its space in the layout.
            B(this.OneWayBind(ViewModel,
                              vm => vm.HasSigningStarted,
                              v => v.SignatureWatermarkLabel.Visibility,
                              null, new BoolToViewStatesConverter(falseState: ViewStates.Visible, trueState: ViewStates.Invisible)));

            // The clear button takes no space until something has been drawn.
            B(this.OneWayBind(ViewModel,
                              vm => vm.HasSigningStarted,
                              v => v.ClearButton.Visibility,
                              null, new BoolToViewStatesConverter(falseState: ViewStates.Gone, trueState: ViewStates.Visible)));

            B(this.OneWayBind(ViewModel,
                              vm => vm.Message,
                              v => v.SignatureMessageLabel.Text));

            // When there is no message, the label is Gone and takes no space.
            B(this.OneWayBind(ViewModel,
                              vm => vm.HasMessage,
                              v => v.SignatureMessageLabel.Visibility,
                              null, new BoolToViewStatesConverter(falseState: ViewStates.Gone, trueState: ViewStates.Visible)));
        }

        protected override void Unbind()
        {
            base.Unbind();
        }

        /// <summary>
        /// Export registers each of these methods with the Java side under the given name so Java
        /// code can call it. Each one just defers to the base implementation.
        /// </summary>
        [Export("viewModelId")]
        public override string ViewModelId() => base.ViewModelId();

        [Export("screenDismissed")]
        public override void ScreenDismissed(string screen, string extras) => base.ScreenDismissed(screen, extras);

        [Export("backPressed")]
        public override bool BackPressed() => base.BackPressed();
    }
}
