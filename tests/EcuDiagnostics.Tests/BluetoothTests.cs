using System;
using System.Collections.Generic;
using System.IO;
using App.Messages;
using Core;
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
        // The sample ECU SMP-EXT (as in ConnectTests) over the settings dialog's Bluetooth LE entry
        // on interface 7, as its OK button saves it (the entry's first 6 characters), which the
        // main window's connect first looks for with DetectDevice. The machine's Bluetooth
        // adapter is the one given (null: none).
        static SessionBase CreateSample(IBluetoothAdapter adapter, bool adapterFound)
        {
            AppSettings.SetBasePath(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
            StandIn.Adapter = adapter;
            AppSettings.SetChannelNumber(0, 7);
            AppSettings.SetChannelLabel(0, StringTable.GetString(153862).Substring(0, 6));
            AppSettings.SetChannelNumber(1, 0);
            Assert.Equal(adapterFound, DeviceLink2.DetectDevice(FeatureFlags.GetString2(20)));
            return SessionBase.Create(FeatureFlags.GetString2(20), "7E07E8", 0x10, ConnectTests.Items(1), ConnectTests.Items(2), FeatureFlags.GetString2(3936), ConnectTests.Items(4));
        }

        // The scan finds the advertising adapter and keeps its address; the session writes to its
        // GATT characteristic and reads the notified replies.
        [Fact]
        public void SampleEcuConnectsOverBluetoothLE()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                SessionBase session = CreateSample(new SimulatorAdapter(simulator.Port), true);
                Assert.Equal(FeatureFlags.GetString2(4420) + SimulatorAdapter.DeviceAddress.ToString("X"), AppSettings.PortName());
                List<bool> ends = new List<bool>();
                Assert.True(ConnectTests.Connect(session, ends));
                Assert.Equal("SMPEXT0001", session.GetEcuCode());
                session.Disconnect(false, true);
                Assert.Equal(new List<bool> { true }, ends);
            }
            finally
            {
                StandIn.Adapter = null;
                simulator.Stop();
            }
        }

        // Without an advertising adapter nothing is found. A device whose simulator does not
        // answer is found, and the session's connect ends with one disconnect report.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AdapterNotFoundOrNotAnswering(bool advertising)
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            simulator.Stop();
            try
            {
                SessionBase session = CreateSample(advertising ? new SimulatorAdapter(simulator.Port) : null, advertising);
                if (advertising)
                {
                    List<bool> ends = new List<bool>();
                    Assert.False(ConnectTests.Connect(session, ends));
                    Assert.Equal(new List<bool> { false }, ends);
                }
            }
            finally
            {
                StandIn.Adapter = null;
            }
        }
    }
}
