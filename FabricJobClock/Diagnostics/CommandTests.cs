/*
 * Round-trip checks of device commands over a Connector. Most Verify methods first read a setting
 * and pass only if it equals that response type's Default, so they expect a freshly reset device.
 * They then write a value, read it back, compare field by field, and record each step in the
 * Report under its own test name. Every command is awaited in turn, because each read depends on
 * the write before it. VerifyPlayTones only sends its command and records nothing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Fabric.JobClock.Commanding;
using Fabric.JobClock.Connecting;

namespace Fabric.JobClock.Diagnostics
{
    public static class CommandTests
    {
        /// <summary>
        /// The Authenticate reply also carries the device clock, so SetTime is checked by
        /// authenticating again rather than by a separate read.
        /// </summary>
        private static async Task VerifyAuthenticate(Connector connector, Report report)
        {
            var response = (AuthenticateResponse)await connector.Invoke(new AuthenticateCommand());
            if (response.IsDefault)
            {
                report.AddPass("Authenticate");
            }
            else
            {
                // The failure details join the actual response and the expected default with no
                // separator between them.
                report.AddFail("Authenticate", $"{response}{AuthenticateResponse.Default}");
            }

            var request = new SetTimeRequest
            {
                DateTime = DateTime.Now
            };

            await connector.Invoke(new SetTimeCommand(request));
            response = (AuthenticateResponse)await connector.Invoke(new AuthenticateCommand());
            // The device time passes if it is within one minute either side of the local time that
            // was sent. For example, if 10:00:30 was sent, 10:01:10 passes and 10:01:31 fails.
            if (response.DateTime >= request.DateTime.AddMinutes(-1) && response.DateTime <= request.DateTime.AddMinutes(1))
            {
                report.AddPass("SetTime");
            }
            else
            {
                report.AddFail("SetTime", $"{response.DateTime}{request.DateTime}");
            }
        }

        private static async Task VerifyConfiguration(Connector connector, Report report)
        {
            var response = (GetConfigurationResponse)await connector.Invoke(new GetConfigurationCommand());
            if (response.IsDefault)
            {
                report.AddPass("GetConfiguration");
            }
            else
            {
                report.AddFail("GetConfiguration", $"{response}{GetConfigurationResponse.Default}");
            }

            // The command is sent without a request, and the readback is compared with
            // SetConfigurationRequest.Default, so the test expects the parameterless command to
            // write those default values.
            await connector.Invoke(new SetConfigurationCommand());
            var request = SetConfigurationRequest.Default;
            response = (GetConfigurationResponse)await connector.Invoke(new GetConfigurationCommand());
            // Six named fields are compared individually instead of comparing whole objects.
            if (request.StutterTimeout == response.StutterTimeout
                && request.LowBatteryThreshold == response.LowBatteryThreshold
                && request.IsLowBatteryIndicationEnabled == response.IsLowBatteryIndicationEnabled
                && request.IsIdleIndicationEnabled == response.IsIdleIndicationEnabled
                && request.IsReadIndicationEnabled == response.IsReadIndicationEnabled
                && request.IsDownloadIndicationEnabled == response.IsDownloadIndicationEnabled)
            {
                report.AddPass("SetConfiguration");
            }
            else
            {
                report.AddFail("SetConfiguration", $"{response}{request}");
            }
        }

        private static async Task VerifyConfiguration2(Connector connector, Report report)
        {
            var response = (GetConfiguration2Response)await connector.Invoke(new GetConfiguration2Command());
            if (response.IsDefault)
            {
                report.AddPass("GetConfiguration2");
            }
            else
            {
                report.AddFail("GetConfiguration2", $"{response}{GetConfiguration2Response.Default}");
            }

            // As with the first configuration, the parameterless set is checked against
            // SetConfiguration2Request.Default.
            await connector.Invoke(new SetConfiguration2Command());
            var request = SetConfiguration2Request.Default;
            response = (GetConfiguration2Response)await connector.Invoke(new GetConfiguration2Command());

            if (request.IrDAEnabled == response.IrDAEnabled
                && request.BluetoothEnabled == response.BluetoothEnabled
                && request.TouchHoldTime == response.TouchHoldTime
                && request.WwvmEnabled == response.WwvmEnabled
                && request.KeytabRangeStart.SequenceEqual(response.KeytabRangeStart)
                && request.KeytabRangeStop.SequenceEqual(response.KeytabRangeStop)
                && request.CompatibilityModeEnabled == response.CompatibilityModeEnabled
                && request.ClockTimeUtc == response.ClockTimeUtc
                && request.SendRealTime == response.SendRealTime
                && request.UtcTimeZoneOffset == response.UtcTimeZoneOffset
                && request.UtcDstOffset == response.UtcDstOffset
                && request.TimeChangeThreshold == response.TimeChangeThreshold
                && request.BluetoothPin.SequenceEqual(response.BluetoothPin)
                && request.BluetoothDiscoveryTimeout == response.BluetoothDiscoveryTimeout)
            {
                report.AddPass("SetConfiguration2");
            }
            else
            {
                report.AddFail("SetConfiguration2", $"{response}{request}");
            }
        }

        private static async Task VerifyCustomConfiguration(Connector connector, Report report)
        {
            var response = (GetCustomConfigurationResponse)await connector.Invoke(new GetCustomConfigurationCommand());
            if (response.IsDefault)
            {
                report.AddPass("GetCustomConfiguration");
            }
            else
            {
                report.AddFail("GetCustomConfiguration", $"{response}{GetCustomConfigurationResponse.Default}");
            }

            var request = new SetCustomConfigurationRequest
            {
                ConfigurationData = TestUtils.GenerateRandomByteArray(62, new Random())
            };
            await connector.Invoke(new SetCustomConfigurationCommand(request));

            response = (GetCustomConfigurationResponse)await connector.Invoke(new GetCustomConfigurationCommand());
            if (request.ConfigurationData.SequenceEqual(response.ConfigurationData))
            {
                report.AddPass("SetCustomConfiguration");
            }
            else
            {
                report.AddFail("SetCustomConfiguration", $"{response}{request}");
            }
        }

        private static async Task VerifyData(Connector connector, Report report)
        {
            // The first read expects the default empty result, meaning no uncollected records are
            // stored yet.
            var response = (GetDataResponse)await connector.Invoke(new GetDataCommand());
            if (response.IsDefault)
            {
                report.AddPass("GetUncollectedData-Reset");
            }
            else
            {
                report.AddFail("GetUncollectedData-Reset", $"{response}{GetDataResponse.Default}");
            }

            var r = new Random();
            var addRequest = new KeytabAddTouchRequest
            {
                Timestamp = DateTime.Now,
                KeytabFamilyCode = 1,
                KeytabId = TestUtils.GenerateRandomKeytabId(r),
            };
            await connector.Invoke(new KeytabAddTouchCommand(addRequest));

            response = (GetDataResponse)await connector.Invoke(new GetDataCommand());

            // After one touch is added, the uncollected read must return exactly one record.
            if (response.Records.Count == 1)
            {
                report.AddPass("GetUncollectedData-One");
            }
            else
            {
                // The details print actual and expected counts side by side, so three records
                // would show as "31".
                report.AddFail("GetUncollectedData-One", $"{response.Records.Count}{1}");
            }

            // The window runs from one day before to one day after the added touch, so the
            // date-range query should find only that touch.
            var specificRequest = new GetSpecificDataRequest
            {
                StartDateTime = addRequest.Timestamp.AddDays(-1),
                StopDateTime = addRequest.Timestamp.AddDays(1)
            };

            response = (GetDataResponse)await connector.Invoke(new GetDataCommand(specificRequest));
            if (response.Records.Count == 1)
            {
                report.AddPass("GetSpecificData-One");
            }
            else
            {
                report.AddFail("GetSpecificData-One", $"{response.Records.Count}{1}");
            }

            // Marking data as collected should make the next default read return no records.
            await connector.Invoke(new MarkDataCollectedCommand());

            response = (GetDataResponse)await connector.Invoke(new GetDataCommand());
            if (response.Records.Count == 0)
            {
                report.AddPass("GetUncollectedData-None");
            }
            else
            {
                report.AddFail("GetUncollectedData-None", $"{response.Records.Count}{0}");
            }

            // The device download size is set to 2, four more touches are added, and the request
            // below also asks for size 2. The test still expects all four records back, so the
            // size is not treated as a limit on the total.
            var sizeRequest = new SetDownloadSizeRequest
            {
                RecordCount = 2
            };
            await connector.Invoke(new SetDownloadSizeCommand(sizeRequest));

            for (int i = 0; i < 4; i++)
            {
                addRequest = new KeytabAddTouchRequest
                {
                    Timestamp = DateTime.Now.AddHours(i),
                    KeytabFamilyCode = 1,
                    KeytabId = TestUtils.GenerateRandomKeytabId(r),
                };
                await connector.Invoke(new KeytabAddTouchCommand(addRequest));
            }

            var uncollectedRequest = GetUncollectedDataRequest.Default;
            uncollectedRequest.DownloadSize = 2;
            response = (GetDataResponse)await connector.Invoke(new GetDataCommand(uncollectedRequest));
            if (response.Records.Count == 4)
            {
                report.AddPass("GetUncollectedData-DownloadSize");
            }
            else
            {
                report.AddFail("GetUncollectedData-DownloadSize", $"{response.Records.Count}{4}");
            }
        }

        private static async Task VerifyDst(Connector connector, Report report)
        {
            var response = (GetDaylightSavingsTimeResponse)await connector.Invoke(new GetDaylightSavingsTimeCommand());
            if (response.IsDefault)
            {
                report.AddPass("GetDaylightSavingsTime");
            }
            else
            {
                report.AddFail("GetDaylightSavingsTime", $"{response}{GetDaylightSavingsTimeResponse.Default}");
            }

            var request = new SetDaylightSavingsTimeRequest
            {
                ForwardTime = new DateTime(2018, 3, 15),
                ForwardDelta = 3600,
                BackwardTime = new DateTime(2018, 10, 15),
                BackwardDelta = 7200
            };

            await connector.Invoke(new SetDaylightSavingsTimeCommand(request));
            response = (GetDaylightSavingsTimeResponse)await connector.Invoke(new GetDaylightSavingsTimeCommand());

            if (response.ForwardTime == request.ForwardTime
                && response.ForwardDelta == request.ForwardDelta
                && response.BackwardTime == request.BackwardTime
                && response.BackwardDelta == request.BackwardDelta)
            {
                report.AddPass("SetDaylightSavingsTime");
            }
            else
            {
                report.AddFail("SetDaylightSavingsTime", $"{response}{request}");
            }
        }

        private static async Task VerifyPlayTones(Connector connector)
        {
            // Only sends the command; no pass or fail is recorded.
            await connector.Invoke(new PlayTonesCommand());
        }
    }
}
