using System;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using App.Messages;
using DeviceDetection;
using DeviceProbe;
using Resources2;
using Simulator;
using Xunit;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class AdapterTests
    {
        static object Field(object form, string name)
        {
            return form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        // The detection the settings dialog's detect button opens: it probes the serial ports, the
        // files #4744N of the working directory (README), and the network adapter at
        // G4508:35000.
        static PortDetectionForm Detect()
        {
            PortDetectionForm form = new PortDetectionForm();
            for (int i = 0; i < 300 && !(bool)Field(form, "finished"); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True((bool)Field(form, "finished"));
            return form;
        }

        // The simulator on TCP port 35000 and on the pseudo-terminal #47441: the network adapter
        // (kind 9) and the serial one, which answers at every speed (kind 3).
        [Fact]
        public void DetectionFindsTheSimulatorOnTcpAndOnItsPseudoTerminal()
        {
            string pty = Path.Combine(Environment.CurrentDirectory, FeatureFlags.GetString2(4744) + "1");
            AdapterSimulator simulator = new AdapterSimulator(35000).Start();
            simulator.ServePty(pty);
            try
            {
                for (int i = 0; i < 50 && !File.Exists(pty); i++)
                {
                    Thread.Sleep(100);
                }
                using (PortDetectionForm form = Detect())
                {
                    Assert.Equal(new[] { 9, 3 }, form.resultKinds);
                    Assert.Equal(new[] { StringTable.GetString(106098), FeatureFlags.GetString2(4744) + "1" }, form.resultPorts);
                }
            }
            finally
            {
                simulator.Stop();
                // socat, killed, leaves its link.
                File.Delete(pty);
            }
        }

        [Fact]
        public void DetectionWithNoAdapterFindsNothing()
        {
            using (PortDetectionForm form = Detect())
            {
                Assert.Empty(form.resultKinds);
            }
        }

        // The adapter test of the settings dialog for a TCP adapter (interface 9): the address
        // box's text after GetString2(4448), speed 0. Its log is final once it stops growing.
        static string Probe(int port)
        {
            using (ProbeForm form = new ProbeForm(FeatureFlags.GetString2(4448) + "127.0.0.1:" + port, 0, 9))
            {
                string log = null;
                for (int i = 0; i < 100; i++)
                {
                    Thread.Sleep(500);
                    string now = (string)Field(form, "logText");
                    if (now != null && now == log)
                    {
                        break;
                    }
                    log = now;
                }
                return log;
            }
        }

        [Fact]
        public void ProbeCheckPassesAgainstTheSimulator()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                Assert.Contains("(+) J2534 interface", Probe(simulator.Port));
            }
            finally
            {
                simulator.Stop();
            }
        }

        // A port with nothing on it: the probe logs the connect error and gives no verdict.
        [Fact]
        public void ProbeOfAPortThatDoesNotAnswerReportsTheError()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            simulator.Stop();
            string log = Probe(simulator.Port);
            Assert.EndsWith(new SocketException((int)SocketError.ConnectionRefused).Message + Environment.NewLine, log);
            Assert.DoesNotContain("(+)", log);
        }
    }
}
