/*
 * Starts short view animations that slide, fade, rotate or scale a view, and manages the view's
 * Visibility around them. Each method builds its animations and sets FillAfter so the view keeps
 * its final transformed state, then calls StartAnimation. Slide distances are 50 dp, converted to
 * pixels with the caller's density. The "In" methods make the view visible before starting and the
 * "Out" methods hide it from an AnimationEnd handler. The rotate and chained methods run an
 * optional callback at the end so callers can sequence further steps.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;

namespace Mobile.AndroidOS
{
    public class AnimationUtility
    {
        #region Methods

        #region Static methods

        /// <summary>
        /// Rotates from 0 to degree over 250 ms around the pivot (width/2, height/2), measured in
        /// the view's own pixels. FillAfter leaves the view at degree. For example, degree 90 with
        /// width 40 and height 40 gives a quarter turn about (20, 20).
        /// </summary>
        public static void AnimateRotateRight(View view, float degree, float width, float height, System.Action completionBlock = null)
        {
            RotateAnimation animRotate = new RotateAnimation(0, degree, width / 2, height / 2);
            animRotate.FillAfter = true;
            animRotate.Duration = 250;
            animRotate.AnimationEnd += (sender, e) =>
            {
                // completionBlock is optional; when it is null the end event does nothing.
                if (completionBlock != null)
                {
                    completionBlock();
                }
            };
            view.StartAnimation(animRotate);
        }

        public static void AnimateRotateLeft(View view, float degree, float width, float height, System.Action completionBlock = null)
        {
            // Mirror of AnimateRotateRight that runs from degree back to 0, so calling it with the
            // same degree undoes a right rotation that FillAfter left in place.
            RotateAnimation animRotate = new RotateAnimation(degree, 0, width / 2, height / 2);
            animRotate.FillAfter = true;
            animRotate.Duration = 250;
            animRotate.AnimationEnd += (sender, e) =>
            {
                if (completionBlock != null)
                {
                    completionBlock();
                }
            };
            view.StartAnimation(animRotate);
        }

        /// <summary>
        /// Slides in from 50*density pixels to the right while fading from 0 to 1; with density 2
        /// the view starts 100 px right of its layout position.
        /// </summary>
        public static void AnimateInLeft(View view, float density)
        {
            // Visibility is set first because an invisible or gone view would not show the
            // animation.
            view.Visibility = ViewStates.Visible;
            TranslateAnimation animTranslateX = new TranslateAnimation(50 * density, 0, 0, 0);
            animTranslateX.Duration = 250;
            animTranslateX.FillAfter = true;

            AlphaAnimation animAlpha = new AlphaAnimation(0, 1);
            animAlpha.Duration = 250;
            animAlpha.FillAfter = true;

            // Passing true makes the set's children share one interpolator; both children last 250
            // ms, so they finish together.
            AnimationSet animationSet = new AnimationSet(true);
            animationSet.AddAnimation(animTranslateX);
            animationSet.AddAnimation(animAlpha);
            view.StartAnimation(animationSet);
        }

        public static void AnimateInDown(View view, float density)
        {
            view.Visibility = ViewStates.Visible;
            // Starts 50*density px above its position (negative Y) and moves down into place.
            TranslateAnimation animTranslateX = new TranslateAnimation(0, 0, -50 * density, 0);
            animTranslateX.Duration = 250;
            animTranslateX.FillAfter = true;

            AlphaAnimation animAlpha = new AlphaAnimation(0, 1);
            animAlpha.Duration = 250;
            animAlpha.FillAfter = true;

            AnimationSet animationSet = new AnimationSet(true);
            animationSet.AddAnimation(animTranslateX);
            animationSet.AddAnimation(animAlpha);
            view.StartAnimation(animationSet);
        }

        public static void AnimateInUp(View view, float density)
        {
            view.Visibility = ViewStates.Visible;
            // Starts 50*density px below its position and moves up into place.
            TranslateAnimation animTranslateX = new TranslateAnimation(0, 0, 50 * density, 0);
            animTranslateX.Duration = 250;
            animTranslateX.FillAfter = true;

            AlphaAnimation animAlpha = new AlphaAnimation(0, 1);
            animAlpha.Duration = 250;
            animAlpha.FillAfter = true;

            AnimationSet animationSet = new AnimationSet(true);
            animationSet.AddAnimation(animTranslateX);
            animationSet.AddAnimation(animAlpha);
            view.StartAnimation(animationSet);
        }

        public static void AnimateOutRight(View view, float density)
        {
            // Moves 50*density px right while fading out; the view keeps its layout visibility
            // until the end handler runs.
            TranslateAnimation animTranslateX = new TranslateAnimation(0, 50 * density, 0, 0);
            animTranslateX.Duration = 250;
            animTranslateX.FillAfter = true;

            AlphaAnimation animAlpha = new AlphaAnimation(1, 0);
            animAlpha.Duration = 250;
            animAlpha.FillAfter = true;

            AnimationSet animationSet = new AnimationSet(true);
            animationSet.AddAnimation(animTranslateX);
            animationSet.AddAnimation(animAlpha);
            view.StartAnimation(animationSet);

            // The handler is attached after StartAnimation. Gone also removes the view's space
            // from the layout once the animation ends.
            animationSet.AnimationEnd += (sender, e) => view.Visibility = ViewStates.Gone;
        }

        public static void AnimateOutUp(View view, float density)
        {
            TranslateAnimation animTranslateX = new TranslateAnimation(0, 0, 0, -50 * density);
            animTranslateX.Duration = 250;
            animTranslateX.FillAfter = true;

            AlphaAnimation animAlpha = new AlphaAnimation(1, 0);
            animAlpha.Duration = 250;
            animAlpha.FillAfter = true;

            AnimationSet animationSet = new AnimationSet(true);
            animationSet.AddAnimation(animTranslateX);
            animationSet.AddAnimation(animAlpha);
            view.StartAnimation(animationSet);

            // Ends as Gone, unlike AnimateOutDown, which leaves the view Invisible and keeps its
            // layout space.
            animationSet.AnimationEnd += (sender, e) => view.Visibility = ViewStates.Gone;
        }

        public static void AnimateOutDown(View view, float density)
        {
            TranslateAnimation animTranslateX = new TranslateAnimation(0, 0, 0, 50 * density);
            animTranslateX.Duration = 250;
            animTranslateX.FillAfter = true;

            AlphaAnimation animAlpha = new AlphaAnimation(1, 0);
            animAlpha.Duration = 250;
            animAlpha.FillAfter = true;

            AnimationSet animationSet = new AnimationSet(true);
            animationSet.AddAnimation(animTranslateX);
            animationSet.AddAnimation(animAlpha);
            view.StartAnimation(animationSet);

            // Invisible keeps the view's space in the layout, so surrounding views do not shift.
            animationSet.AnimationEnd += (sender, e) => view.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Faster variant: a 100 ms slide down and fade, plus a 50 ms shrink to half size, after
        /// which it hides the view and runs action.
        /// </summary>
        public static void AnimateOutDownChained(View view, float density, System.Action action)
        {
            TranslateAnimation animTranslateX = new TranslateAnimation(0, 0, 0, 50 * density);
            animTranslateX.Duration = 100;
            animTranslateX.FillAfter = true;

            AlphaAnimation animAlpha = new AlphaAnimation(1, 0);
            animAlpha.Duration = 100;
            animAlpha.FillAfter = true;

            // The pivot is the view's centre, taken from its current Width and Height with integer
            // division, so call this after layout; a 0x0 view scales around its corner.
            ScaleAnimation animScale = new ScaleAnimation(1, 0.5f, 1, 0.5f, view.Width / 2, view.Height / 2);
            animScale.Duration = 50;
            animScale.FillAfter = true;

            AnimationSet animationSet = new AnimationSet(true);
            animationSet.AddAnimation(animTranslateX);
            animationSet.AddAnimation(animAlpha);
            animationSet.AddAnimation(animScale);

            view.StartAnimation(animationSet);

            animationSet.AnimationEnd += (sender, e) =>
            {
                view.Visibility = ViewStates.Invisible;
                // action may be null. Invisible is set before it runs, so the callback sees the
                // view hidden.
                if (action != null)
                {
                    action();
                }
            };

        }

        /// <summary>
        /// Counterpart of AnimateOutDownChained: a 100 ms slide up and fade in, plus a half-to-full
        /// scale that starts 50 ms in. The scale therefore runs from 50 to 100 ms and ends together
        /// with the slide.
        /// </summary>
        public static void AnimateInUpChained(View view, float density, System.Action action)
        {
            view.Visibility = ViewStates.Invisible;
            TranslateAnimation animTranslateX = new TranslateAnimation(0, 0, 50 * density, 0);
            animTranslateX.Duration = 100;
            animTranslateX.FillAfter = true;

            AlphaAnimation animAlpha = new AlphaAnimation(0, 1);
            animAlpha.Duration = 100;
            animAlpha.FillAfter = true;

            ScaleAnimation animScale = new ScaleAnimation(0.5f, 1, 0.5f, 1, view.Width / 2, view.Height / 2);
            animScale.Duration = 50;
            animScale.FillAfter = true;
            animScale.StartOffset = 50;

            AnimationSet animationSet = new AnimationSet(true);
            animationSet.AddAnimation(animTranslateX);
            animationSet.AddAnimation(animAlpha);
            animationSet.AddAnimation(animScale);

            animationSet.AnimationEnd += (sender, e) =>
            {
                if (action != null)
                {
                    action();
                }
            };

            // The view is made Visible immediately before StartAnimation so the entrance is drawn.
            view.Visibility = ViewStates.Visible;
            view.StartAnimation(animationSet);
        }

        #endregion

        #endregion
    }
}
