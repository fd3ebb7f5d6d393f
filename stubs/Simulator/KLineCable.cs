// Stand-in part (DESIGN.md, "Stand-ins"): a control unit on a raw K-line cable (interface 1), at
// the byte level, on a pseudo-terminal of its own: the K-line sessions write and read the port
// byte by byte (src/App/SerialDevice/SerialProtocolClient.cs). Start: Simulator.exe PORT PTY KLINE-PTY
// [UNIT] (UNIT: the protocol 0 sample ECU it is, below; it listens on a free port of its own for
// the socat of KLINE-PTY). Rules from the code, cited at each one.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Simulator
{
	public sealed class KLineCable
	{
		readonly TcpListener listener;
		volatile bool running;
		Process socat;

		/// <summary>Each byte heard and sent, for the console; null in tests.</summary>
		public Action<string> Log;

		/// <summary>
		/// The unit's four key bytes after the sync byte 0x55; the fifth byte of its init frame is
		/// their sum with the sync byte, of which the session compares the low 7 bits
		/// (SerialProtocolClient.cs:246-270). A test may change them.
		/// </summary>
		public byte[] KeyBytes = { 0x01, 0x8A, 0x00, 0x10 };

		/// <summary>False: the unit does not answer the wake-up (a test of no init answer).</summary>
		public bool AnswersInit = true;

		/// <summary>
		/// Replies by request (the bytes on the wire, after the reply length the session keeps,
		/// SerialProtocolClient.cs:861-864), by the seconds since the unit started: the sample unit
		/// SMP-RAW (data/make_sample.py, "raw" items: 1A 91 part number, 1A 94 software version,
		/// 21 01 live values). A reply starts with the number of bytes after it, which the session's
		/// offsets skip (:958) as in its own reply { 6, 0x5A, 0x99, ... } (:1104).
		/// </summary>
		public readonly Dictionary<string, Func<double, byte[]>> Replies = new Dictionary<string, Func<double, byte[]>>
		{
			["1A91"] = t => new byte[] { 12, 0x5A, 0x91 }.Concat(EcuTable.Ascii("SMPRAW0010")).ToArray(),
			["1A94"] = t => new byte[] { 10, 0x5A, 0x94 }.Concat(EcuTable.Ascii("V1.00.00")).ToArray(),
			// Engine speed (rpm): 800..1600, period 10 s; coolant (°C + 40): 20 °C to 90 °C over
			// 70 s; battery (0.1 V): 13.6..14.0 V.
			["2101"] = t => new byte[] { 6, 0x61, 0x01 }.Concat(EcuTable.Word((int)(1200 + 400 * Math.Sin(t * Math.PI / 5)))).Concat(new[] { (byte)(40 + Math.Min(90, 20 + t)), (byte)(138 + 2 * Math.Sin(t)) }).ToArray(),
			// The keep-alive (SerialProtocolClient's constructor): at least 4 bytes, the first 0 (:1189-1193).
			["03FC00FF"] = t => new byte[] { 0x00, 0xFC, 0x00, 0xFF },
		};

		readonly Stopwatch clock = Stopwatch.StartNew();

		/// <summary>
		/// The protocol 0 unit App.Device.DeviceSession talks to on this cable (interface 1): the
		/// wake-up's address cannot be seen here (below), so it is the sample ECU the simulator was
		/// started as, SMP-ELM when none is named. It takes the requests Replies does not know, as
		/// sent (length byte first, no check byte for #2560 and #2548).
		/// </summary>
		public KLineEcu Unit = KLineEcu.Ecus.Single(e => e.Name == "SMP-ELM");

		/// <summary>
		/// The wake-up the session clocks out with the break line (address at 5 bit/s, 9 bits of
		/// 200 ms: SerialProtocolClient.cs:193-222) cannot be seen through a pseudo-terminal; the
		/// unit answers this long after the port was opened (socat's wait-slave connects then),
		/// after the session has dropped what came during its wake-up (:231) and while it waits
		/// for the sync byte.
		/// </summary>
		public int InitDelayMillis = 1900;

		/// <summary>A request is complete once no byte followed for this long (the session waits for each echo, :988-1013).</summary>
		const int QuietMillis = 30;

		public KLineCable(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
		}

		public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

		public KLineCable Start()
		{
			listener.Start();
			running = true;
			new Thread(AcceptLoop) { IsBackground = true, Name = "kline-accept" }.Start();
			return this;
		}

		public void Stop()
		{
			running = false;
			listener.Stop();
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
		/// Serves the unit on a pseudo-terminal at ptyPath: socat connects to this listener only
		/// when the program opens the port (wait-slave, checked every 10 ms) and ends when it
		/// closes it; it is then started again.
		/// </summary>
		public void ServePty(string ptyPath)
		{
			new Thread(() =>
			{
				while (running)
				{
					socat = Process.Start(new ProcessStartInfo("socat", "PTY,link=" + ptyPath + ",raw,echo=0,wait-slave,pty-interval=0.01 TCP:127.0.0.1:" + Port) { UseShellExecute = false });
					socat.WaitForExit();
					Thread.Sleep(100);
				}
			}) { IsBackground = true, Name = "kline-pty" }.Start();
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
				new Thread(() => Serve(client)) { IsBackground = true, Name = "kline-conn" }.Start();
			}
		}

		void Serve(TcpClient client)
		{
			Socket socket = client.Client;
			Stopwatch opened = Stopwatch.StartNew();
			bool initSent = false;
			List<byte> request = new List<byte>();
			byte[] buffer = new byte[256];
			try
			{
				while (running)
				{
					if (!initSent && opened.ElapsedMilliseconds >= InitDelayMillis)
					{
						initSent = true;
						if (AnswersInit)
						{
							// 55, the key bytes, and their sum (:246-270).
							byte[] frame = new byte[] { 0x55 }.Concat(KeyBytes).ToArray();
							Send(socket, frame.Concat(new[] { (byte)frame.Sum(b => b) }).ToArray());
						}
					}
					if (!socket.Poll(QuietMillis * 1000, SelectMode.SelectRead))
					{
						if (request.Count > 0)
						{
							// The line is quiet: the request is complete.
							string key = string.Concat(request.Select(b => b.ToString("X2")));
							byte[] bytes = request.ToArray();
							request.Clear();
							if (initSent && AnswersInit && (Replies.TryGetValue(key, out Func<double, byte[]> reply) ? reply(clock.Elapsed.TotalSeconds) : Unit.Handle(bytes, !Unit.StatusBytes)) is byte[] answer)
							{
								Send(socket, answer);
							}
						}
						continue;
					}
					int n = socket.Receive(buffer);
					if (n == 0)
					{
						break;
					}
					// Every byte on the K-line comes back to the cable: the session reads the echo of
					// each byte it writes (:988-1013), the detection of interface 1 the echo of 0
					// (Scanning/DeviceLink2.cs, slot value 1).
					Send(socket, buffer.Take(n).ToArray());
					request.AddRange(buffer.Take(n));
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				client.Close();
			}
		}

		void Send(Socket socket, byte[] bytes)
		{
			Log?.Invoke(">> " + string.Join(" ", bytes.Select(b => b.ToString("X2"))));
			socket.Send(bytes);
		}
	}
}
