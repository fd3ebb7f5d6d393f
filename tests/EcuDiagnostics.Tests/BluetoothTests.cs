using App.Diagnostics2;
using App.Messages;
using Preferences;
using Resources2;
using Scanning;
using Simulator;
using WindowsBluetooth;
using Xunit;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class BluetoothTests
    {
        // The settings dialog's Bluetooth LE entry on interface 7, as its OK button saves it (the
        // entry's first 6 characters); the connect of the main window first looks for the adapter
        // with DetectDevice. The machine's Bluetooth adapter is the one given (null: none).
        static bool Detect(IBluetoothAdapter adapter)
        {
            StandIn.Adapter = adapter;
            AppSettings.SetChannelNumber(0, 7);
            AppSettings.SetChannelLabel(0, StringTable.GetString(153862).Substring(0, 6));
            AppSettings.SetChannelNumber(1, 0);
            return DeviceLink2.DetectDevice(FeatureFlags.GetString2(20));
        }

        // The scan finds the advertising adapter and keeps its address; the connect writes to its
        // GATT characteristic and reads the notified replies.
        [Fact]
        public void AdapterIsFoundAndConnectedOverBluetoothLE()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                Assert.True(Detect(new SimulatorAdapter(simulator.Port)));
                Assert.Equal(7, AppSettings.PortIndex());
                Assert.Equal(FeatureFlags.GetString2(4420) + SimulatorAdapter.DeviceAddress.ToString("X"), AppSettings.PortName());
                int logStart = TraceLogger.GetLogLength();
                Assert.True(DeviceLink2.ConnectPrimary());
                // The simulator's reply to the identity query (4376) came notified and was read by
                // the GATT reader, which logs it after 4904.
                Assert.Contains(FeatureFlags.GetString2(4904) + FeatureFlags.GetString2(448), TraceLogger.GetLogText().Substring(logStart));
            }
            finally
            {
                StandIn.Adapter = null;
                simulator.Stop();
            }
        }

        // Without an advertising adapter nothing is found. A device whose simulator does not
        // answer is found but cannot be connected.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AdapterNotFoundOrNotAnswering(bool advertising)
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            simulator.Stop();
            try
            {
                Assert.Equal(advertising, Detect(advertising ? new SimulatorAdapter(simulator.Port) : null));
                if (advertising)
                {
                    Assert.False(DeviceLink2.ConnectPrimary());
                }
            }
            finally
            {
                StandIn.Adapter = null;
            }
        }
    }
}
