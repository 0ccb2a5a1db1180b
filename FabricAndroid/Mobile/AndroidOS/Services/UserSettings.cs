/*
 * Stores typed key-value settings in one private shared-preferences file, reopening it on every
 * call rather than caching it. Each setter writes through an editor and commits before returning;
 * each getter returns the caller's default when the key is missing. Guids are stored as strings
 * and parsed back.
 */
using System;

using Android.App;
using Android.Content;
using Fabric.Services;

namespace Mobile.AndroidOS.Services
{
    public class UserSettings : IUserSettings
    {
        private const string PrefsName = "CorePrefs";

        public void SetInt(string key, int value)
        {
            var editor = Application.Context.GetSharedPreferences(PrefsName, FileCreationMode.Private).Edit();
            editor.PutInt(key, value);
            // Commit writes synchronously, so the value is saved by the time the method returns.
            editor.Commit();
        }

        public int GetInt(string key, int defaultValue)
        {
            var sharedPrefs = Application.Context.GetSharedPreferences(PrefsName, FileCreationMode.Private);
            // A key saved under a different type, such as one written by SetString, makes this
            // read throw a class cast exception rather than return the default.
            return sharedPrefs.GetInt(key, defaultValue);
        }

        public void SetLong(string key, long value)
        {
            var editor = Application.Context.GetSharedPreferences(PrefsName, FileCreationMode.Private).Edit();
            editor.PutLong(key, value);
            editor.Commit();
        }

        public long GetLong(string key, long defaultValue)
        {
            var sharedPrefs = Application.Context.GetSharedPreferences(PrefsName, FileCreationMode.Private);
            return sharedPrefs.GetLong(key, defaultValue);
        }

        public void SetString(string key, string value)
        {
            var editor = Application.Context.GetSharedPreferences(PrefsName, FileCreationMode.Private).Edit();
            editor.PutString(key, value);
            editor.Commit();
        }

        public string GetString(string key, string defaultValue)
        {
            var sharedPrefs = Application.Context.GetSharedPreferences(PrefsName, FileCreationMode.Private);
            return sharedPrefs.GetString(key, defaultValue);
        }

        public void SetGuid(string key, Guid value)
        {
            var editor = Application.Context.GetSharedPreferences(PrefsName, FileCreationMode.Private).Edit();
            // The default Guid format is 32 hex digits with hyphens, which is what the TryParse in
            // GetGuid reads back.
            editor.PutString(key, value.ToString());
            editor.Commit();
        }

        public Guid GetGuid(string key, Guid defaultValue)
        {
            var sharedPrefs = Application.Context.GetSharedPreferences(PrefsName, FileCreationMode.Private);

            // A missing key yields null, and TryParse fails on null or malformed text, so both
            // cases return defaultValue.
            if (Guid.TryParse(sharedPrefs.GetString(key, null), out Guid value))
            {
                return value;
            }

            return defaultValue;
        }
    }
}
