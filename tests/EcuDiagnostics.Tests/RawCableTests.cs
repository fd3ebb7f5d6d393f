using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Core;
using Preferences;
using Resources2;
using Scanning;
using Sessions2;
using Simulator;
using Xunit;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class RawCableTests
    {
        // The raw cable sample ECU SMP-RAW (data/make_sample.py: protocol 4, address 19) with
        // interface 1 on a pseudo-terminal that the simulator's byte-level K-line unit serves: the
        // factory gives SerialProtocolClient, whose wake-up the unit answers with its sync and key
        // bytes, which the session keeps as the ECU code.
        static SessionBase CreateSample(KLineCable cable, out List<CommandEntry> identification, int protocol = 4, byte address = 0x19, string module = "SMP-RAW")
        {
            string pty = Path.Combine(Path.GetTempPath(), "kline-pty-" + cable.Port);
            cable.ServePty(pty);
            for (int i = 0; i < 50 && !File.Exists(pty); i++)
            {
                Thread.Sleep(100);
            }
            AppSettings.SetBasePath(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
            AppSettings.SetChannelNumber(0, 1);
            AppSettings.SetChannelLabel(0, pty);
            AppSettings.SetChannelBaudRate(0, 1200);
            AppSettings.SetChannelNumber(1, 0);
            // The detection of interface 1 wants the echo of a 0 byte.
            Assert.True(DeviceLink2.DetectDevice(FeatureFlags.GetString2(protocol)));
            // The detection's close ends the pty's socat; the session opens its new one.
            Thread.Sleep(500);
            identification = CompressedSessionTests.Items(module, 1);
            SessionBase session = SessionBase.Create(FeatureFlags.GetString2(protocol), "", address, identification, CompressedSessionTests.Items(module, 2), FeatureFlags.GetString2(3960), CompressedSessionTests.Items(module, 4));
            Assert.IsType(protocol == 4 ? typeof(App.SerialDevice.SerialProtocolClient) : typeof(App.Device.DeviceSession), session);
            session.ModuleID = module;
            session.ProtocolID = FeatureFlags.GetString2(protocol);
            return session;
        }

        // A protocol 0 ECU on the cable: the factory gives App.Device.DeviceSession, which wakes the
        // unit, takes the sync, key bytes and check byte, and runs its jobs with the requests and
        // timing of its module id: the #2560 sample ECU SMP-ELM, and the #2548 SMP-ELS, which takes
        // the wake-up timing every module starts with and reads its fault 02 as a status byte.
        [Theory]
        [InlineData(0x13, "#2560", "SMP-ELM", "SMPELM0005", "31")]
        [InlineData(0x15, "#2548", "SMP-ELS", "SMPELS0006", "2")]
        public void ProtocolZeroEcuRunsOnTheCable(byte address, string module, string unit, string code, string fault)
        {
            KLineCable cable = new KLineCable(0) { Unit = KLineEcu.Ecus.Single(e => e.Name == unit) }.Start();
            try
            {
                // A status byte's code below 10 has the prefix 268 (App/Device/DeviceSession.cs ReadSwitchStates).
                CompressedSessionTests.RunsItsJobs(CreateSample(cable, out _, 0, address, module), cable.Unit, code, module == "#2548" ? FeatureFlags.GetString2(268) + fault : fault);
            }
            finally
            {
                cable.Stop();
            }
        }

        [Fact]
        public void RawCableEcuAnswersTheWakeUpAndConnects()
        {
            KLineCable cable = new KLineCable(0).Start();
            try
            {
                SessionBase session = CreateSample(cable, out List<CommandEntry> identification);
                List<bool> ends = new List<bool>();
                Assert.True(ConnectTests.Connect(session, ends));
                // The key bytes and their sum (55 + 01 + 8A + 00 + 10).
                Assert.Equal("01 8A 00 10 F0", session.GetEcuCode());
                // The part number and software version the unit reports.
                Assert.Equal(new[] { "SMPRAW0010", "V1.00.00" }, identification.Select(c => c.GetValue()));
                session.Disconnect(false, true);
            }
            finally
            {
                cable.Stop();
            }
        }

        // No sync byte after the wake-up: the one attempt of an identification fails with the
        // session's no-answer exit (164), reported as a disconnect without error or cancel.
        [Fact]
        public void NoInitAnswerEndsTheIdentification()
        {
            KLineCable cable = new KLineCable(0) { AnswersInit = false }.Start();
            try
            {
                SessionBase session = CreateSample(cable, out _);
                List<bool> ends = new List<bool>();
                session.StatusChanged += (sender, e) => ends.Add(e.Flag());
                session.Identify();
                Assert.Equal(new List<bool> { false }, ends);
                Assert.Equal("", session.GetEcuCode());
            }
            finally
            {
                cable.Stop();
            }
        }
    }
}
