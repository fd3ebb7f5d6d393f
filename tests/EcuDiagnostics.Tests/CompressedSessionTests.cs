using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Core;
using EcuDiagnostics.Support;
using GameData;
using Preferences;
using Resources2;
using Scanning;
using Sessions2;
using Simulator;
using Xunit;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class CompressedSessionTests
    {
        // A protocol 0 sample ECU (data/make_sample.py) with the adapter on a serial port (interface
        // 2) that the simulator serves on a pseudo-terminal: the factory gives CompressedSession,
        // which uploads its command table, inits the ECU through the adapter and reads it.
        internal static SessionBase CreateSample(AdapterSimulator simulator, string module, byte address, int init)
        {
            string pty = Path.Combine(Path.GetTempPath(), "i20-obd-" + simulator.Port);
            simulator.ServePty(pty);
            for (int i = 0; i < 50 && !File.Exists(pty); i++)
            {
                Thread.Sleep(100);
            }
            AppSettings.SetBasePath(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
            AppSettings.SetChannelNumber(0, 2);
            AppSettings.SetChannelLabel(0, pty);
            AppSettings.SetChannelBaudRate(0, 38400);
            AppSettings.SetChannelNumber(1, 0);
            Assert.True(DeviceLink2.DetectDevice(FeatureFlags.GetString2(0)));
            // The window sets ModuleID and ProtocolID after the factory (MainForm.3.cs:613-614).
            SessionBase session = SessionBase.Create(FeatureFlags.GetString2(0), "", address, Items(module, 1), Items(module, 2), FeatureFlags.GetString2(init), Items(module, 4));
            session.ModuleID = module;
            session.ProtocolID = FeatureFlags.GetString2(0);
            return session;
        }

        internal static List<CommandEntry> Items(string module, int type)
        {
            return new ItemDatabase(module).Table.Rows.Cast<DataRow>().Where(r => EcuScanUtilities.ToIntOrZero(r[FeatureFlags.GetString2(5452)]) == type).Select(r => new CommandEntry
            {
                Frames = EcuScanUtilities.ParseHexByteGroups(EcuScanUtilities.ToStringOrEmpty(r[FeatureFlags.GetString2(5460)])),
                Offset = EcuScanUtilities.ToIntOrZero(r[FeatureFlags.GetString2(5464)]),
                Length = EcuScanUtilities.ToIntOrZero(r[FeatureFlags.GetString2(5468)]),
                Format = EcuScanUtilities.ToStringOrEmpty(r[FeatureFlags.GetString2(5476)]),
                Id = EcuScanUtilities.ToIntOrZero(r[FeatureFlags.GetString2(5496)]),
            }).ToList();
        }

        // The session connects once the adapter has taken its table, the ECU its key (the second
        // key byte of the init inverted) and the link check echoes the prefix: it then reads the
        // identification. An ECU that wants another key, or no ECU answering the init, ends the
        // connect in the session's one failure (268) with one disconnect report, not cancelled.
        [Theory]
        [InlineData("connects")]
        [InlineData("wrong key")]
        [InlineData("no init answer")]
        public void ProtocolZeroEcuConnectsThroughTheUploadedTable(string outcome)
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            List<string> log = new List<string>();
            simulator.Log = line => { lock (log) { log.Add(line); } };
            KLineEcu ecu = KLineEcu.Ecus.Single(e => e.Name == "SMP-ELS");
            ecu.Key = (byte)(outcome == "wrong key" ? 0x76 : 0x75);
            try
            {
                SessionBase session = CreateSample(simulator, "SMP-ELS", (byte)(outcome == "no init answer" ? 0x14 : 0x15), 3960);
                List<bool> ends = new List<bool>();
                bool connected = ConnectTests.Connect(session, ends);
                lock (log)
                {
                    Assert.Equal(outcome == "connects", log.Any(l => l.StartsWith("<< 02 1A 91")));
                }
                if (outcome != "connects")
                {
                    Assert.False(connected);
                    Assert.Equal(new List<bool> { false }, ends);
                }
                session.Disconnect(false, true);
            }
            finally
            {
                ecu.Key = 0x75;
                simulator.Stop();
            }
        }
    }
}
