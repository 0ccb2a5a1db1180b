/*
 * Localizes strings with format arguments, formats dates and durations since a time for display,
 * and gives the culture for the current user.
 */
using System;
using System.Globalization;

namespace Fabric.Services
{
    public interface ILocalizationService
    {
        string Localize(string s, params object[] args);

        string DurationSinceTime(DateTime dateTime);

        string PreciseTimeWithDate(DateTime dateTime);

        string FriendlyDate(DateTime date);
        
        CultureInfo GetCultureForUser();
    }
}
