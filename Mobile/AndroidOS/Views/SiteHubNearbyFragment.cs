/*
 * Shows nearby businesses for a place in a fragment, with buttons that pick a category and a list
 * of business rows. Bind wires commands and visibility to the view model, and it attaches a
 * handler that rebuilds the rows whenever the view model's Items collection changes. Unbind
 * removes that handler. SetPlace is exported for Java callers and passes the place to the view
 * model.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Fabric.Model.DataObjects;
using Fabric.ViewModels;
using Java.Interop;
using ReactiveUI;
using Converters = Mobile.AndroidOS.ValueConverters;

namespace Mobile.AndroidOS.Views
{
/// <summary>
/// Registers the class under this Java name so Android code can create and call it.
/// </summary>
[global::Android.Runtime.RegisterAttribute("mobile.androidos.views.SiteHubNearbyFragment")]
public class SiteHubNearbyFragment : BaseFragment<SiteHubNearbyViewModel>, ISiteHubNearbyFragment
{
    public global::Android.Widget.Button RestaurantsButton { get; private set; }
    public global::Android.Widget.Button HospitalsButton { get; private set; }
    public global::Android.Widget.LinearLayout ItemsLinearLayout { get; private set; }
    public global::Android.Widget.TextView NotAvailableTextView { get; private set; }
    public global::Android.Widget.ProgressBar ProgressBar { get; private set; }
    public global::Android.Widget.ImageButton LogoImageButton { get; private set; }

    /// <summary>
    /// The layout is inflated with attachToRoot false, so the container only supplies layout
    /// parameters.
    /// </summary>
    protected override View CreateView(LayoutInflater inflater, ViewGroup container)
    {
        var view = inflater.Inflate(Resource.Layout.SiteHubNearbyFragment, container, false);
        this.RestaurantsButton = view.FindViewById<global::Android.Widget.Button>(Resource.Id.RestaurantsButton);
        this.HospitalsButton = view.FindViewById<global::Android.Widget.Button>(Resource.Id.HospitalsButton);
        this.ItemsLinearLayout = view.FindViewById<global::Android.Widget.LinearLayout>(Resource.Id.ItemsLinearLayout);
        this.NotAvailableTextView = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.NotAvailableTextView);
        this.ProgressBar = view.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.ProgressBar);
        this.LogoImageButton = view.FindViewById<global::Android.Widget.ImageButton>(Resource.Id.LogoImageButton);
        return view;
    }

    protected override void Bind()
    {
        base.Bind();

        B(this.BindCommand(ViewModel, vm => vm.ShowHospitalsCommand, v => v.HospitalsButton));
        B(this.BindCommand(ViewModel, vm => vm.ShowRestaurantsCommand, v => v.RestaurantsButton));
        B(this.BindCommand(ViewModel, vm => vm.OpenYelpCommand, v => v.LogoImageButton));
        B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.ProgressBar.Visibility));
        B(this.OneWayBind(ViewModel, vm => vm.IsError, v => v.NotAvailableTextView.Visibility));
        // The converter is built with Gone and Visible, so the logo button follows IsLoaded rather
        // than showing all the time.
        B(this.OneWayBind(ViewModel, vm => vm.IsLoaded, v => v.LogoImageButton.Visibility, null, new Converters.BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
        // The two category subscriptions each turn the category into a flag for one button. A
        // Restaurant category colors the restaurants button and grays the hospitals button. Any
        // other category grays both.
        B(this.ViewModel.WhenAnyValue(vm => vm.BusinessCategory).Select(c => (c == BusinessCategory.Restaurant)).Subscribe(val =>
        {
            RestaurantsButton.SetTextColor(SelectColor(val));
        }));
        B(this.ViewModel.WhenAnyValue(vm => vm.BusinessCategory).Select(c => (c == BusinessCategory.Hospital)).Subscribe(val =>
        {
            HospitalsButton.SetTextColor(SelectColor(val));
        }));
        
        // This is a plain event subscription, not a disposable, so Unbind has to detach it to
        // avoid a second handler on the next Bind.
        ViewModel.Items.CollectionChanged += ItemsCollectionChanged;
    }

    protected override void Unbind()
    {
        base.Unbind();

        ViewModel.Items.CollectionChanged -= ItemsCollectionChanged;
    }

    /// <summary>
    /// Every change rebuilds all rows from the current Items, whatever kind of change the args
    /// describe.
    /// </summary>
    void ItemsCollectionChanged(object sender, CollectionChangedEventArgs args)
    {
        ItemsLinearLayout.RemoveAllViews();

        foreach (var business in ViewModel.Items)
        {
            ItemsLinearLayout.AddView(CreateItemView(business, ItemsLinearLayout));
        }
    }

    /// <summary>
    /// Returns the fixed RGB color for a selected category and gray for any other.
    /// </summary>
    public Color SelectColor(bool value)
    {
        if(value == true)
        {
            return new Color(36, 91, 136);
        }
        else
        {
            return Color.Gray;
        }
    }

    private View CreateItemView(Business business, ViewGroup parent)
    {
        // Index i shows the image for a rating of i/2 stars, so ratings are expected from 0 to 5
        // in half steps.
        var starImages = new [] {
            Resource.Drawable.yp_stars_0,
            Resource.Drawable.yp_stars_0,
            Resource.Drawable.yp_stars_1,
            Resource.Drawable.yp_stars_1_half,
            Resource.Drawable.yp_stars_2,
            Resource.Drawable.yp_stars_2_half,
            Resource.Drawable.yp_stars_3,
            Resource.Drawable.yp_stars_3_half,
            Resource.Drawable.yp_stars_4,
            Resource.Drawable.yp_stars_4_half,
            Resource.Drawable.yp_stars_5
        };

        var inflater = LayoutInflater.From(Activity);
        var view = inflater.Inflate(Resource.Layout.SiteHubNearbyItemView, parent, false);
        var titleTextView = view.FindViewById<TextView>(Resource.Id.TitleTextView);
        var ratingImageView = view.FindViewById<ImageView>(Resource.Id.RatingImageView);
        var reviewCountTextView = view.FindViewById<TextView>(Resource.Id.ReviewCountTextView);

        titleTextView.Text = business.Name;
        // For example, a rating of 3.5 gives index 7, which is yp_stars_3_half. A rating above 5
        // gives an index past the end of the array.
        ratingImageView.SetImageResource(starImages[(int)(business.Rating * 2)]);
        reviewCountTextView.Text = $"{business.ReviewCount} reviews";
        // The Uri is built when the row is tapped, so a malformed Url throws only at that point.
        view.Click += (sender, e) => ViewModel.OpenUriCommand.Execute(new Uri(business.Url));
        return view;
    }

    /// <summary>
    /// Each exported override only calls its base method, so Java code can reach that behavior
    /// under the exported name.
    /// </summary>
    [Export("viewModelId")]
    public override string ViewModelId()
    {
        return base.ViewModelId();
    }

    [Export("screenDismissed")]
    public override void ScreenDismissed(string screen, string extras)
    {
        base.ScreenDismissed(screen, extras);
    }

    [Export("backPressed")]
    public override bool BackPressed()
    {
        return base.BackPressed();
    }

    [Export("setPlace")]
    public void SetPlace(string placeName, double latitude, double longitude)
    {
        ViewModel.SetPlace(placeName, latitude, longitude);
    }
}
}
