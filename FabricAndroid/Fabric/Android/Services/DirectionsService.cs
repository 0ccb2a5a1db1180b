/*
 * Opens a map view for a free-text address by building a geo query URI and starting whatever
 * installed activity handles it, using the context supplied at construction.
 */
using System;
using Android.Content;
using Fabric.Services.Interfaces;

namespace Fabric.Android.Services
{
    public class DirectionsService : IDirectionsService
    {
        public DirectionsService(Context context)
        {
            this.Context = context;
        }

        public Context Context { get; }

        public void GetDirectionsTo(string address)
        {
            // The address is encoded into the geo query; 0,0 means no fixed centre.
            var gmmIntentUri = global::Android.Net.Uri.Parse($"geo:0,0?q={(global::Android.Net.Uri.Encode(address))}");
            var mapIntent = new Intent(Intent.ActionView, gmmIntentUri);
            // The stored context need not be an activity, and starting an activity from a
            // non-activity context requires the new-task flag.
            mapIntent.SetFlags(ActivityFlags.NewTask);

            // If no installed app can view the URI, the call does nothing instead of letting
            // StartActivity throw.
            if (mapIntent.ResolveActivity(Context.PackageManager) != null)
            {
                Context.StartActivity(mapIntent);
            }
        }
    }
}
