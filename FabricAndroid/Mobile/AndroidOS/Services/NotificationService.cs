/*
 * Passes named notifications with string data inside the app through Android broadcasts. Notify
 * packs the dictionary into intent extras and sends it; Subscribe registers a receiver for that
 * action and returns a Guid token; Unsubscribe uses the token to unregister it. The _receivers map
 * belongs to each instance, so a token can only be unsubscribed on the instance that issued it.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Fabric.Services;
using Splat;

namespace Mobile.AndroidOS.Services
{
    public class NotificationService : INotificationService
    {
        /// <summary>
        /// Keys are the tokens returned by Subscribe; an entry lives only from Subscribe until the
        /// matching Unsubscribe.
        /// </summary>
        private IDictionary<Guid, LocalBroadcastReceiver> _receivers;

        public NotificationService()
        {
            this._receivers = new Dictionary<Guid, LocalBroadcastReceiver>();
        }

        public void Notify(string notificationName, IDictionary<string, string> data)
        {
            LogHost.Default.Debug("NOSV:Notify:" + notificationName);
            var intent = new Intent();            
            intent.SetAction(notificationName);
            // Setting the package confines delivery of the broadcast to this app.
            intent.SetPackage(Application.Context.PackageName);

            foreach (var pair in data)
            {
                intent.PutExtra(pair.Key, pair.Value);
                LogHost.Default.Debug("NOSV:Notify:" + pair.Key + "=" + pair.Value);
            }

            Application.Context.SendBroadcast(intent);
        }

        public Guid Subscribe(string notificationName, Action<Dictionary<string, string>> handler)
        {
            LogHost.Default.Debug("NOSV:Subscribe:" + notificationName);
            var intentFilter = new IntentFilter();
            intentFilter.AddAction(notificationName);

            var receiver = new LocalBroadcastReceiver(handler);
            // NotExported stops broadcasts from other apps reaching this receiver.
            Application.Context.RegisterReceiver(receiver, intentFilter, ReceiverFlags.NotExported);

            var key = Guid.NewGuid();
            _receivers[key] = receiver;

            return key;
        }

        public void Unsubscribe(Guid token)
        {
            LogHost.Default.Debug($"NOSV:Unsubscribe:{token}");

            if (this._receivers.ContainsKey(token))
            {
                Application.Context.UnregisterReceiver(this._receivers[token]);
                this._receivers.Remove(token);
            }
            else
            {
                // An unknown or already removed token is logged as an error rather than throwing.
                LogHost.Default.Error($"NOSV:Unsubscribe:KeyNotFound:{token}");
            }
        }

        internal class LocalBroadcastReceiver : BroadcastReceiver
        {
            private readonly Action<Dictionary<string, string>> _handler;

            public LocalBroadcastReceiver(Action<Dictionary<string, string>> handler)
            {
                _handler = handler;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                LogHost.Default.Debug("NOSV:OnReceive:" + intent.Action);

                var dict = new Dictionary<string, string>();

                if (intent.Extras != null)
                {
                    foreach (var key in intent.Extras.KeySet())
                    {
                        // GetString returns null for values that are not strings, and those keys
                        // are skipped, so the handler receives only the string extras.
                        var value = intent.Extras.GetString(key);
                        if (value != null)
                        {
                            dict[key] = value;
                        }
                    }
                }
                _handler(dict);
            }
        }
    }
}
