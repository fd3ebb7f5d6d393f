using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using App.Diagnostics2;
using Core;
using EcuDiagnostics.Support;
using GameData;
using Localization;
using Preferences;
using Resources2;
using Scanning;
using Sessions2;
using Simulator;
using Xunit;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class ConnectTests
    {
        // The sample ECU SMP-EXT (data/make_sample.py): protocol 20, address 10, header 7E07E8, pin
        // 600, for which the main window passes init 3936; its items from the sample item file.
        // The adapter is the TCP one of the settings dialog (interface 9, address host + 2852 +
        // port), which the main window's connect first looks for with DetectDevice. SMP-VAR:
        // protocol 2308, header 7E17E9, init 5072 (its items are those of SMP-EXT).
        internal static SessionBase CreateSample(int port, string header, bool adapterFound, int protocol = 20, int init = 3936, int adapter = 9)
        {
            AppSettings.SetBasePath(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
            AppSettings.SetChannelNumber(0, adapter);
            AppSettings.SetChannelLabel(0, FeatureFlags.GetString2(4448) + "127.0.0.1" + FeatureFlags.GetString2(2852) + port);
            AppSettings.SetChannelNumber(1, 0);
            Assert.Equal(adapterFound, DeviceLink2.DetectDevice(FeatureFlags.GetString2(protocol)));
            return SessionBase.Create(FeatureFlags.GetString2(protocol), header, 0x10, Items(1), Items(2), FeatureFlags.GetString2(init), Items(4));
        }

        internal static List<CommandEntry> Items(int type, string module = "SMP-EXT")
        {
            return new ItemDatabase(module).Table.Rows.Cast<DataRow>().Where(r => EcuScanUtilities.ToIntOrZero(r[FeatureFlags.GetString2(5452)]) == type).Select(r => new CommandEntry
            {
                Frames = EcuScanUtilities.ParseHexByteGroups(EcuScanUtilities.ToStringOrEmpty(r[FeatureFlags.GetString2(5460)])),
                Offset = EcuScanUtilities.ToIntOrZero(r[FeatureFlags.GetString2(5464)]),
                Length = EcuScanUtilities.ToIntOrZero(r[FeatureFlags.GetString2(5468)]),
                Format = EcuScanUtilities.ToStringOrEmpty(r[FeatureFlags.GetString2(5476)]),
                Labels = EcuScanUtilities.SplitShortRecords(EcuScanUtilities.ToStringOrEmpty(r[FeatureFlags.GetString2(5488)])),
                Id = EcuScanUtilities.ToIntOrZero(r[FeatureFlags.GetString2(5496)]),
                Name = EcuScanUtilities.ToStringOrEmpty(r[FeatureFlags.GetString2(5472)]),
                Key = EcuScanUtilities.ToStringOrEmpty(r[FeatureFlags.GetString2(5492)]),
            }).ToList();
        }

        // Starts the session as the main window does and waits until it has connected or ended;
        // the disconnect reports (their cancel flags) go to ends.
        internal static bool Connect(SessionBase session, List<bool> ends)
        {
            ManualResetEvent done = new ManualResetEvent(false);
            bool connected = false;
            session.Refreshed += (sender, e) => { connected = true; done.Set(); };
            session.StatusChanged += (sender, e) => { ends.Add(e.Flag()); done.Set(); };
            session.Start();
            Assert.True(done.WaitOne(20000));
            return connected;
        }

        // Connecting rests on the TCP setting, the adapter setup, the session start and the reads.
        // Adapter mode 4 with a network address has no serial port to switch to 250000 baud.
        [Theory]
        [InlineData(9)]
        [InlineData(4)]
        public void SampleEcuConnectsShowsItsIdentificationAndDisconnects(int adapter)
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                SessionBase session = CreateSample(simulator.Port, "7E07E8", true, adapter: adapter);
                List<bool> ends = new List<bool>();
                Assert.True(Connect(session, ends));
                Assert.True(session.IsOperational());
                // The identification row (10455) is read from the part number the simulated ECU reports.
                Assert.Equal("SMPEXT0001", session.GetEcuCode());
                session.Disconnect(false, true);
                Assert.Equal(new List<bool> { true }, ends);
                Assert.False(session.IsOperational());
            }
            finally
            {
                simulator.Stop();
            }
        }

        // A refused session start, an ECU or adapter that does not answer and a cancel end the
        // connect with one disconnect report, cancelled only for the cancel.
        [Theory]
        [InlineData("refused")]
        [InlineData("no ECU")]
        [InlineData("port closed")]
        [InlineData("cancelled")]
        public void FailedConnectEndsWithOneDisconnect(string failure)
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                if (failure == "refused")
                {
                    simulator.Ecus[0].Refused.Add(0x10);
                }
                if (failure == "port closed")
                {
                    simulator.Stop();
                }
                // The cancel comes while the session starts, as the user's cancel sets IsDirty.
                simulator.Log = line => TraceLogger.IsDirty |= failure == "cancelled" && line.StartsWith("<< 10 03");
                SessionBase session = CreateSample(simulator.Port, failure == "no ECU" ? "7E57ED" : "7E07E8", failure != "port closed");
                List<bool> ends = new List<bool>();
                Assert.False(Connect(session, ends));
                Assert.Equal(new List<bool> { failure == "cancelled" }, ends);
                if (failure == "refused" || failure == "no ECU")
                {
                    Assert.Equal(FeatureFlags.GetString2(4280), session.GetStatus());
                }
                if (failure == "cancelled")
                {
                    Assert.Equal(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320)), session.GetStatus());
                }
            }
            finally
            {
                TraceLogger.IsDirty = false;
                simulator.Stop();
            }
        }
    }
}
