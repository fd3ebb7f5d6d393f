using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using App.Diagnostics2;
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
            string pty = Path.Combine(Path.GetTempPath(), "obd-pty-" + simulator.Port);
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
            // The window sets ModuleID and ProtocolID after the factory (MainForm.Connect.cs:565-566).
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

        // The protected item lists of a session (the window keeps its own references to them).
        internal static List<CommandEntry> Entries(SessionBase session, string name)
        {
            return (List<CommandEntry>)typeof(Devices.DeviceProtocolBase).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(session);
        }

        // A connected protocol 0 session of the #2560 sample ECU SMP-ELM (address 13, data/make_sample.py)
        // runs its jobs: the identification, the engine speed the ECU varies (polled with the live
        // data running), its stored fault 31 (channel group 3, bit 1) and the clear that erases it;
        // or another ECU's code and fault.
        internal static void RunsItsJobs(SessionBase session, KLineEcu ecu, string code = "SMPELM0005", string fault = "31")
        {
            byte[] faults = ecu.Faults;
            try
            {
                Assert.True(ConnectTests.Connect(session, new List<bool>()));
                Assert.Equal(code, Entries(session, "ReplyCommands")[0].GetValue());
                CommandEntry speed = Entries(session, "Parameters")[0];
                speed.IsSelected = true;
                TraceLogger.IsRunning = true;
                string first = Wait(speed.GetValue, v => v != null && v != "");
                Wait(speed.GetValue, v => v != first);
                Assert.Equal(fault, session.ReadRecords().Single().Code);
                session.Reset();
                Assert.Empty(session.ReadRecords());
                session.Disconnect(false, true);
            }
            finally
            {
                TraceLogger.IsRunning = false;
                ecu.Faults = faults;
            }
        }

        static string Wait(Func<string> read, Func<string, bool> done)
        {
            for (int i = 0; i < 100 && !done(read()); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(done(read()));
            return read();
        }

        // Through the table adapter the table's address entry names the ECU; the requests of its
        // module id (keep-alive, fault read and clear) and the live values as references into the
        // uploaded table reach it.
        [Fact]
        public void ProtocolZeroEcuRunsThroughTheUploadedTable()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                RunsItsJobs(CreateSample(simulator, "#2560", 0x13, 3960), KLineEcu.Ecus.Single(e => e.Name == "SMP-ELM"));
            }
            finally
            {
                simulator.Stop();
            }
        }

        // The session connects only once the adapter has taken its table, the ECU its key (the
        // second key byte of the init inverted) and the link check echoes the prefix. An ECU that
        // wants another key, or no ECU answering the init, ends the connect in the session's one
        // failure (268) with one disconnect report, not cancelled, before any request to the ECU.
        [Theory]
        [InlineData("wrong key")]
        [InlineData("no init answer")]
        public void ProtocolZeroEcuWithoutLinkDoesNotConnect(string outcome)
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            List<string> log = new List<string>();
            simulator.Log = line => { lock (log) { log.Add(line); } };
            KLineEcu ecu = KLineEcu.Ecus.Single(e => e.Name == "SMP-ELS");
            ecu.Key = (byte)(outcome == "wrong key" ? 0x76 : 0x75);
            try
            {
                SessionBase session = CreateSample(simulator, "#2548", (byte)(outcome == "no init answer" ? 0x14 : 0x15), 3960);
                List<bool> ends = new List<bool>();
                Assert.False(ConnectTests.Connect(session, ends));
                Assert.Equal(new List<bool> { false }, ends);
                lock (log)
                {
                    Assert.DoesNotContain(log, l => l.StartsWith("<< 02 1A 91"));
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
