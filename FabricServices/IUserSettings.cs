/*
 * Reads and writes settings by key for ints, longs, strings and Guids. Each getter takes a default
 * value to fall back on.
 */
using System;

namespace Fabric.Services
{
    public interface IUserSettings
    {
        int GetInt(string key, int defaultValue);

        void SetInt(string key, int value);

        long GetLong(string key, long defaultValue);

        void SetLong(string key, long value);

        void SetString(string key, string value);

        string GetString(string key, string defaultValue);

        void SetGuid(string key, Guid value);

        Guid GetGuid(string key, Guid defaultValue);
    }
}
