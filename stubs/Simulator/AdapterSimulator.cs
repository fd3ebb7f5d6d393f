// Stand-in for the OBD adapter and the car (DESIGN.md, "Stand-ins"). It is not part of the
// program: an ELM-type adapter on TCP 127.0.0.1:<port> (and, through socat, on a pseudo-terminal
// for the serial paths) with simulated ECUs behind it. Adapter commands arrive in the marker form
// the program sends ("#" + id, see AdapterRules), plain ELM327 commands as ProbeForm sends them,
// and diagnostic requests as hex. Start: mono stubs/Simulator/bin/Debug/net48/Simulator.exe PORT [PTY-PATH]
// In-process: var sim = new AdapterSimulator(0).Start(); ... sim.Port ...; sim.Stop();
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Simulator
{
	public sealed class AdapterSimulator
	{
		/// <summary>
		/// Line ends a command may end with: the markers the program appends (sessions' LineEnding and
		/// serial NewLine = GetString2(1000): V3HandshakeSession.cs:35, :54; DeviceLink2.cs:71;
		/// TCP writes add GetString2(168): DeviceLink2.cs:3605; SerialDevice2 NewLine = 168:
		/// SerialDevice2.cs:99; the serial monitor's NewLine for the other adapter types = S162284:
		/// Serial/Monitor/SerialMonitorForm.cs:120), and '\r' as ProbeForm sends (ProbeForm.cs:222-227, :810, :826).
		/// </summary>
		static readonly string[] MarkerLineEnds = { "#1000", "#168", "#162284" };
		/// <summary>A marker line end counts once no byte follows within this time (a longer id such as #10004 would).</summary>
		const int QuietMillis = 30;

		readonly TcpListener listener;
		readonly List<TcpClient> clients = new List<TcpClient>();
		Thread acceptThread;
		Process socat;
		volatile bool running;

		/// <summary>The simulated ECUs, one per <see cref="EcuTable.Ecus"/> entry; their state outlives connections.</summary>
		public readonly List<SimulatedEcu> Ecus;
		/// <summary>Each command and reply, for the console; null in tests.</summary>
		public Action<string> Log;

		public AdapterSimulator(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			Ecus = EcuTable.Ecus.Select(e => new SimulatedEcu(e)).ToList();
		}

		/// <summary>The port listened on (useful when constructed with 0).</summary>
		public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

		public AdapterSimulator Start()
		{
			listener.Start();
			running = true;
			acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "simulator-accept" };
			acceptThread.Start();
			return this;
		}

		public void Stop()
		{
			running = false;
			listener.Stop();
			lock (clients)
			{
				foreach (TcpClient c in clients)
				{
					c.Close();
				}
				clients.Clear();
			}
			try
			{
				if (socat != null && !socat.HasExited)
				{
					socat.Kill();
				}
			}
			// socat may end between HasExited and Kill (Win32Exception) or before (InvalidOperationException).
			catch (SystemException)
			{
			}
		}

		/// <summary>
		/// Serves the same dialogue on a pseudo-terminal at ptyPath for the serial paths: socat
		/// (Debian package) links the pty to this listener when the program opens the port
		/// (wait-slave, checked every 10 ms), ends when it closes it and is then started again, so
		/// that each opening meets the adapter as a port does: without wait-slave socat outlived the
		/// close, its pty kept what the adapter sent meanwhile for the next opening to read, and the
		/// connection's state went on (a monitor still running took the first byte of the next
		/// detection as the byte that stops it).
		/// </summary>
		public void ServePty(string ptyPath)
		{
			new Thread(() =>
			{
				while (running)
				{
					socat = Process.Start(new ProcessStartInfo("socat", "PTY,link=" + ptyPath + ",raw,echo=0,wait-slave,pty-interval=0.01 TCP:127.0.0.1:" + Port) { UseShellExecute = false });
					socat.WaitForExit();
					Thread.Sleep(200);
				}
			}) { IsBackground = true, Name = "simulator-pty" }.Start();
		}

		void AcceptLoop()
		{
			while (running)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				lock (clients)
				{
					clients.Add(client);
				}
				new Thread(() => Serve(client)) { IsBackground = true, Name = "simulator-conn" }.Start();
			}
		}

		void Serve(TcpClient client)
		{
			Socket socket = client.Client;
			object writeLock = new object();
			Action<byte[]> send = bytes =>
			{
				lock (writeLock)
				{
					try
					{
						socket.Send(bytes);
					}
					catch (Exception)
					{
					}
				}
			};
			AdapterRules rules = new AdapterRules(this, send);
			StringBuilder text = new StringBuilder();
			byte[] buffer = new byte[1024];
			char last = '\0';
			try
			{
				while (running)
				{
					if (!socket.Poll(QuietMillis * 1000, SelectMode.SelectRead))
					{
						// Quiet: a line that ends with a marker line end is complete.
						string s = text.ToString();
						string end = MarkerLineEnds.FirstOrDefault(s.EndsWith);
						if (end != null)
						{
							text.Clear();
							Reply(rules, send, s.Substring(0, s.Length - end.Length), true);
						}
						continue;
					}
					int n = socket.Receive(buffer);
					if (n == 0)
					{
						break;
					}
					// A command table upload (CommandTableAdapter.cs) is taken whole, before any line.
					int start = rules.Table.Take(buffer, n, text.Length == 0);
					if (start > 0 && !rules.Table.Pending)
					{
						string reply = rules.TableUploaded();
						Log?.Invoke("<< (command table)\n>> " + reply.Replace("\r", "\\r"));
						send(reply.Select(ch => (byte)ch).ToArray());
					}
					for (int i = start; i < n; i++)
					{
						char c = (char)buffer[i];
						rules.Streaming = false;
						if (rules.Monitoring)
						{
							// Any byte ends ATMA and is dropped, as on an ELM327.
							rules.StopMonitor();
							continue;
						}
						if (buffer[i] >= 0x80 && text.Length == 0)
						{
							// K-line cable echo test: 0xAA bytes come back unchanged (ProbeForm.cs:680-691, WriteEcho).
							send(new[] { buffer[i] });
							continue;
						}
						if (c == '\r' || c == '\n')
						{
							// '\r' ends a plain ELM line; a '\n' right after '\r' belongs to it.
							if (!(c == '\n' && last == '\r'))
							{
								string s = text.ToString();
								text.Clear();
								Reply(rules, send, s, s.StartsWith("#"));
							}
						}
						else
						{
							text.Append(c);
						}
						last = c;
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				rules.Monitoring = false;
				lock (clients)
				{
					clients.Remove(client);
				}
				client.Close();
			}
		}

		void Reply(AdapterRules rules, Action<byte[]> send, string line, bool markerForm)
		{
			string reply = rules.Answer(line, markerForm);
			Log?.Invoke("<< " + line + "\n>> " + (reply ?? "(nothing)").Replace("\r", "\\r"));
			if (reply != null)
			{
				send(reply.Select(ch => (byte)ch).ToArray());
			}
		}
	}

	public static class Program
	{
		/// <summary>Simulator.exe PORT [PTY-PATH [KLINE-PTY-PATH [UNIT]]]: listens on 127.0.0.1:PORT (and serves PTY-PATH through socat, and a raw K-line unit on KLINE-PTY-PATH, as the protocol 0 sample ECU UNIT) until killed.</summary>
		public static int Main(string[] args)
		{
			if (args.Length < 1 || !int.TryParse(args[0], out int port))
			{
				Console.Error.WriteLine("usage: Simulator.exe PORT [PTY-PATH [KLINE-PTY-PATH [UNIT]]]");
				return 2;
			}
			AdapterSimulator simulator = new AdapterSimulator(port) { Log = Console.WriteLine }.Start();
			Console.WriteLine("Adapter/ECU simulator on 127.0.0.1:" + simulator.Port);
			if (args.Length > 1)
			{
				simulator.ServePty(args[1]);
				Console.WriteLine("Pseudo-terminal: " + args[1]);
			}
			if (args.Length > 2)
			{
				// The raw K-line cable's unit (KLineCable.cs) on a pseudo-terminal of its own.
				KLineCable cable = new KLineCable(0) { Log = Console.WriteLine };
				if (args.Length > 3)
				{
					cable.Unit = KLineEcu.Ecus.Single(e => e.Name == args[3]);
				}
				cable.Start().ServePty(args[2]);
				Console.WriteLine("K-line cable pseudo-terminal: " + args[2] + " (" + cable.Unit.Name + ")");
			}
			foreach (SimulatedEcu ecu in simulator.Ecus)
			{
				Console.WriteLine("ECU " + ecu.Definition.Name + " at " + string.Join("/", ecu.Definition.Addresses));
			}
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
