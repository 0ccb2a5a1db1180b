/*
 * Runs an interactive console session over an AppHost: it reads the data folder and API address
 * options, starts the host with one simulated job clock in range, then reads commands one line at
 * a time. Each line is split into words and handed to Run, which calls the host, its settings, its
 * radio, or the static device state in the Android stubs. After every command, whether it worked
 * or threw, Settle waits for the screen to stop changing and then prints the pending events and
 * the screen. The loop ends on quit or at the end of input, and the host is disposed then.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Locations;

namespace Host
{
    /// <summary>
    /// The example host: starts the app as the Java host does and takes typed commands.
    /// </summary>
    public static class Program
    {
        private const string Help = @"commands:
  open <Screen>Fragment [extras-json]   open a screen (e.g. open SignInFragment)
  privacy <version> <link>              open the privacy policy dialog
  tap <id> [n]                          tap the n-th shown view (or menu item) with this id
  type <id> <text>                      type into a text field
  select <id> <n>                       choose the n-th item of a list (the recollect range)
  draw <id>                             draw a stroke on a view (the signature)
  back                                  press back
  bridge <member> [args]                call a NativeBridge member (fragment arguments are the top screen)
  set <key> <value>                     write a user setting (a guid, an int or text)
  clock <serial>                        put a simulated job clock in range
  touch <serial> <keytab> [time]        a person touches a keytab to a clock (time as 2026-12-14T08:00)
  network on|off                        the device's network
  location <latitude> <longitude>       the device's GPS fix
  location off|on                       the device's location setting
  show                                  print the screen again
  quit";

        public static void Main(string[] args)
        {
            // Without --data, the data goes in a subfolder of the temp folder, so it persists
            // between runs.
            var data = Option(args, "--data") ?? Path.Combine(Path.GetTempPath(), "time-clock-host");
            var api = Option(args, "--api") ?? "127.0.0.1:5443";
            using var host = new AppHost(data);
            host.UseApi(api);
            // The serial is given in hex, the same form that the clock command parses.
            host.Radio.AddClock(0x5A000001);
            Console.WriteLine($"App started (data in {data}, API at {api}, job clock 5A000001 in range). Type help for the commands.");

            string line;
            // ReadLine gives null at the end of input, so piped command files end the loop
            // cleanly.
            while ((line = Console.ReadLine()) != null)
            {
                // Empty entries are dropped, so repeated spaces never produce empty words.
                var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "quit") break;
                try
                {
                    var result = Run(host, words, line);
                    if (result != null) Console.WriteLine($"=> {result}");
                }
                catch (Exception e)
                {
                    // With HOST_TRACE unset, only the message is shown, taken from the inner
                    // exception when there is one. With HOST_TRACE set to anything, the whole
                    // exception and its stack trace are shown. A command given too few words fails
                    // with an index error that ends up here.
                    Console.WriteLine(Environment.GetEnvironmentVariable("HOST_TRACE") == null ? $"error: {(e.InnerException ?? e).Message}" : $"error: {e}");
                }
                // Settle runs after failures too, so the screen is always reprinted.
                Console.Write(Settle(host));
            }
        }

        private static object Run(AppHost host, string[] words, string line)
        {
            // Rejoins the words from the given index with single spaces, so multi-word text
            // survives, but runs of spaces collapse to one.
            string Rest(int from) => string.Join(' ', words.Skip(from));
            switch (words[0])
            {
                case "help": return Help;
                case "open": host.Open(words[1], words.Length > 2 ? Rest(2) : null); return null;
                case "privacy": host.OpenPrivacyPolicy(words[1], words[2]); return null;
                // Without an index, the first shown view with the id is tapped.
                case "tap": host.Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 0); return null;
                case "type": host.Type(words[1], Rest(2)); return null;
                case "select": host.Select(words[1], int.Parse(words[2])); return null;
                // The stroke is always the same three fixed points.
                case "draw": host.Draw(words[1], (60, 60), (200, 120), (340, 80)); return null;
                case "back": host.Back(); return null;
                // A member that gives null prints as "done".
                case "bridge": return host.Call(words[1], words.Skip(2).ToArray()) ?? "done";
                case "set":
                    // The order of these tests decides the stored type: "42" is stored as an int,
                    // and only values that are neither a guid nor an int are stored as text,
                    // joined from all remaining words.
                    if (Guid.TryParse(words[2], out var guid)) host.Settings.SetGuid(words[1], guid);
                    else if (int.TryParse(words[2], out var number)) host.Settings.SetInt(words[1], number);
                    else host.Settings.SetString(words[1], Rest(2));
                    return null;
                case "clock": host.Radio.AddClock(Convert.ToUInt32(words[1], 16)); return null;
                case "touch":
                    // The time is parsed with the invariant culture, and it is local now when
                    // omitted.
                    var time = words.Length > 3 ? DateTime.Parse(words[3], CultureInfo.InvariantCulture) : DateTime.Now;
                    host.Radio.FindClock(words[1]).AddTouch(words[2], time);
                    return null;
                case "network": Application.NetworkConnected = words[1] == "on"; return null;
                // This guarded case must come before the plain location case, or "on" would be
                // parsed as a latitude.
                case "location" when words[1] == "on" || words[1] == "off": Application.LocationEnabled = words[1] == "on"; return null;
                // The accuracy is fixed at 5 meters.
                case "location": LocationManager.SetLocation(double.Parse(words[1], CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture), 5); return null;
                // Nothing to do here, because Main prints the screen after every command.
                case "show": return null;
                default: return $"unknown command; {Help}";
            }
        }

        /// <summary>
        /// Waits (up to ten seconds) until the screen has stopped changing, then gives what happened
        /// and the screen.
        /// </summary>
        private static string Settle(AppHost host)
        {
            var screen = host.Render();
            // The screen is polled every 250 ms and counts as settled after 6 unchanged renders in
            // a row (1.5 s). The 40-try cap bounds the wait at 10 s even if the screen keeps
            // changing.
            for (int quiet = 0, tries = 0; quiet < 6 && tries < 40; tries++)
            {
                Thread.Sleep(250);
                var next = host.Render();
                quiet = next == screen ? quiet + 1 : 0;
                screen = next;
            }
            var events = host.TakeEvents();
            return string.Concat(events.Select(e => "-- " + e + "\n")) + screen;
        }

        private static string Option(string[] args, string name)
        {
            var index = Array.IndexOf(args, name);
            // A flag given as the last argument, with no value after it, is treated as absent.
            return index >= 0 && index + 1 < args.Length ? args[index + 1] : null;
        }
    }
}
