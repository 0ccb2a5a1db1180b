/*
 * Exercises the job clock protocol on its own: a Connector on a SimulatedBluetoothLE radio with
 * added clocks, without starting the app. Each test connects, sends commands through Invoke and
 * casts the awaited result to the matching response type, then disconnects. The last tests cover
 * connection failures and the keytab serial format.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BluetoothLE.Simulated;
using Fabric.JobClock;
using Fabric.JobClock.Commanding;
using Fabric.JobClock.Connecting;
using Fabric.JobClock.Diagnostics;
using Xunit;

namespace Fabric.Tests
{
    public class JobClockTests
    {
        /// <summary>
        /// Keytab serial without its CRC; appending GenerateCRC's result gives the full serial the
        /// clock records.
        /// </summary>
        private const string Keytab = "01000000A1B2C3";

        [Fact]
        public async Task CollectsTouchesAndKeepsSettingsOnTheClock()
        {
            var radio = new SimulatedBluetoothLE();
            var clock = radio.AddClock(0x5A000001);
            var serial = Keytab + new KeytabCRC().GenerateCRC(Keytab);
            var touched = new DateTime(2026, 3, 2, 8, 15, 0);
            clock.AddTouch(serial, touched);
            clock.AddTouch(serial, touched.AddHours(8));
            var connector = new Connector(radio);

            await connector.Connect();
            Assert.Equal(State.Connected, connector.State);

            var auth = (AuthenticateResponse)await connector.Invoke(new AuthenticateCommand());
            Assert.True(auth.IsAuthenticated);
            // Two touches were added and none collected, so authentication reports two
            // uncollected.
            Assert.Equal(2, auth.UncollectedCount);
            var data = (GetDataResponse)await connector.Invoke(new GetDataCommand());
            Assert.Equal(new[] { touched, touched.AddHours(8) }, data.Records.Select(r => r.Timestamp));
            // The first record's family code and button id convert back to the full serial, CRC
            // included.
            Assert.Equal(serial, KeytabUtils.ConvertButtonIdToSerialNumber(data.Records[0].FamilyCode, data.Records[0].ButtonId));
            // Marking collected empties the uncollected set, but a range request still reaches old
            // records. One hour either side of the first touch holds only that touch, because the
            // second is eight hours later.
            await connector.Invoke(new MarkDataCollectedCommand());
            data = (GetDataResponse)await connector.Invoke(new GetDataCommand());
            Assert.Empty(data.Records);
            var range = (GetDataResponse)await connector.Invoke(new GetDataCommand(new GetSpecificDataRequest
            {
                StartDateTime = touched.AddHours(-1), StopDateTime = touched.AddHours(1)
            }));
            Assert.Single(range.Records);

            // Settings written with SetConfiguration read back unchanged, along with the clock's
            // own device id. Idle indication was not set in the request and reads back off.
            await connector.Invoke(new SetConfigurationCommand(new SetConfigurationRequest
            {
                StutterTimeout = 4, LowBatteryThreshold = 200, IsDownloadIndicationEnabled = true
            }));
            var configuration = (GetConfigurationResponse)await connector.Invoke(new GetConfigurationCommand());
            Assert.Equal(0x5A000001u, configuration.DeviceId);
            Assert.Equal(4, configuration.StutterTimeout);
            Assert.Equal(200, configuration.LowBatteryThreshold);
            Assert.True(configuration.IsDownloadIndicationEnabled && !configuration.IsIdleIndicationEnabled);

            // Starts from the default second configuration and changes four fields, each read back
            // below.
            var configuration2 = SetConfiguration2Request.Default;
            configuration2.TouchHoldTime = 9;
            configuration2.ClockTimeUtc = true;
            configuration2.UtcDstOffset = 3600;
            configuration2.BluetoothPin = "1234".ToCharArray();
            await connector.Invoke(new SetConfiguration2Command(configuration2));
            var read2 = (GetConfiguration2Response)await connector.Invoke(new GetConfiguration2Command());
            Assert.Equal(9, read2.TouchHoldTime);
            Assert.True(read2.ClockTimeUtc);
            Assert.Equal(3600, read2.UtcDstOffset);
            Assert.Equal("1234", new string(read2.BluetoothPin));

            // A 62-byte block holding the values 0 to 61 is written to custom block 3 and must
            // read back byte for byte.
            var block = Enumerable.Range(0, 62).Select(i => (byte)i).ToArray();
            await connector.Invoke(new SetCustomConfigurationCommand(new SetCustomConfigurationRequest { BlockNumber = 3, ConfigurationData = block }));
            var custom = (GetCustomConfigurationResponse)await connector.Invoke(new GetCustomConfigurationCommand(new GetCustomConfigurationRequest { BlockNumber = 3 }));
            Assert.Equal(block, custom.ConfigurationData);

            var dst = new SetDaylightSavingsTimeRequest
            {
                ForwardTime = new DateTime(2027, 3, 14, 2, 0, 0), ForwardDelta = 3600,
                BackwardTime = new DateTime(2027, 11, 7, 2, 0, 0), BackwardDelta = 3600
            };
            // Before any set, the clock reports default daylight saving settings. Afterwards both
            // times and the backward delta read back.
            Assert.True(((GetDaylightSavingsTimeResponse)await connector.Invoke(new GetDaylightSavingsTimeCommand())).IsDefault);
            await connector.Invoke(new SetDaylightSavingsTimeCommand(dst));
            var readDst = (GetDaylightSavingsTimeResponse)await connector.Invoke(new GetDaylightSavingsTimeCommand());
            Assert.Equal(dst.ForwardTime, readDst.ForwardTime);
            Assert.Equal(dst.BackwardTime, readDst.BackwardTime);
            Assert.Equal(3600, readDst.BackwardDelta);

            await connector.Disconnect();
            Assert.Equal(State.Disconnected, connector.State);
        }

        [Fact]
        public async Task DownloadPausesUntilThePhoneAsksForMore()
        {
            var radio = new SimulatedBluetoothLE();
            radio.AddClock(0x61234567);
            var connector = new Connector(radio);
            await connector.Connect();
            // The download size is set to two records against four touches, so the four expected
            // records span two batches of two. A single GetData call must still return all of
            // them.
            await connector.Invoke(new SetDownloadSizeCommand(new SetDownloadSizeRequest { RecordCount = 2 }));
            for (int i = 0; i < 4; i++)
            {
                await connector.Invoke(new KeytabAddTouchCommand(new KeytabAddTouchRequest
                {
                    Timestamp = new DateTime(2026, 1, 1).AddMinutes(i), KeytabFamilyCode = 1, KeytabId = new byte[6]
                }));
            }

            var data = (GetDataResponse)await connector.Invoke(new GetDataCommand(new GetUncollectedDataRequest { DownloadSize = 2 }));

            Assert.Equal(4, data.Records.Count);
            await connector.Disconnect();
        }

        [Fact]
        public async Task CollectionDiagnosticPasses()
        {
            var radio = new SimulatedBluetoothLE();
            radio.AddClock(0x5B000002);
            var connector = new Connector(radio);
            await connector.Connect();

            // Runs the collection diagnostic over the connected clock; its report text begins with
            // Passed on success.
            var report = await CollectionTests.Run(connector);

            Assert.StartsWith("Passed", report.ToString());
            await connector.Disconnect();
        }

        [Fact]
        public async Task ConnectFailsWithBluetoothOffOrNoClockAndCancels()
        {
            var radio = new SimulatedBluetoothLE { IsOn = false };
            var connector = new Connector(radio);
            // With the radio off, Connect throws ConnectFailedException. With a short scan and no
            // clock it throws DiscoveryFailedException, and the connector is back to Disconnected.
            await Assert.ThrowsAsync<ConnectFailedException>(connector.Connect);

            radio.IsOn = true;
            radio.ScanTimeoutOverride = 200;
            await Assert.ThrowsAsync<DiscoveryFailedException>(connector.Connect);
            Assert.Equal(State.Disconnected, connector.State);

            // With no override the scan keeps running. Cancel after a short delay makes the
            // pending Connect throw ConnectCancelledException, and the connector then refuses
            // commands with InvalidStateException.
            radio.ScanTimeoutOverride = null;
            var connecting = connector.Connect();
            await Task.Delay(200);
            await connector.Cancel();
            await Assert.ThrowsAsync<ConnectCancelledException>(() => connecting);
            await Assert.ThrowsAsync<InvalidStateException>(() => connector.Invoke(new AuthenticateCommand()));
        }

        [Fact]
        public void KeytabSerialCarriesItsCrc()
        {
            // Family code 1 with these bytes must give a serial starting with the asserted prefix,
            // and that serial must validate. Replacing everything after the first 14 characters
            // with 00 makes it invalid, and converting back yields the same six bytes.
            var serial = KeytabUtils.ConvertButtonIdToSerialNumber(1, new byte[] { 0xC3, 0xB2, 0xA1, 0, 0, 0 });

            Assert.StartsWith("01000000A1B2C3", serial);
            Assert.True(KeytabUtils.SerialNumberIsValid(serial));
            Assert.False(KeytabUtils.SerialNumberIsValid(serial.Substring(0, 14) + "00"));
            Assert.Equal(new byte[] { 0xC3, 0xB2, 0xA1, 0, 0, 0 }, KeytabUtils.ConvertSerialNumberToButtonId(serial));
        }
    }
}
