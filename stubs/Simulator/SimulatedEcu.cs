using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Simulator
{
	/// <summary>The service set an ECU answers: UDS (ISO 14229) or KWP2000 (ISO 14230).</summary>
	public enum EcuKind { Uds, Kwp }

	/// <summary>
	/// One simulated ECU as data. The sample database issue fills <see cref="EcuTable.Ecus"/> to
	/// match its sample ECUs (same addresses/headers, same identification and value ids).
	/// </summary>
	public sealed class EcuDefinition
	{
		public string Name;
		public EcuKind Kind;
		/// <summary>True: ISO-TP over CAN, long replies come as ELM multi-frame lines (0LL, N: ...).</summary>
		public bool Can;
		/// <summary>
		/// Hex texts that select this ECU when an adapter command carries them as its suffix (the
		/// header/address commands, see AdapterRules). Upper case, e.g. a CAN request id "7E0".
		/// </summary>
		public string[] Addresses;
		/// <summary>Identification: UDS DID (22 xx xx) or KWP local id (1A xx) → data bytes.</summary>
		public Dictionary<int, byte[]> Identification = new Dictionary<int, byte[]>();
		/// <summary>Stored fault codes: UDS 3 bytes + status, KWP 2 bytes + status.</summary>
		public List<byte[]> FaultCodes = new List<byte[]>();
		/// <summary>Live values: UDS DID / KWP local id (21 xx) → bytes as a function of seconds since start.</summary>
		public Dictionary<int, Func<double, byte[]>> LiveValues = new Dictionary<int, Func<double, byte[]>>();
		/// <summary>Actuator ids: UDS I/O control DID (2F) or routine id (31), KWP local id (30).</summary>
		public HashSet<int> Actuators = new HashSet<int>();
		/// <summary>Adjustment/coding blocks: id → current bytes; written with 2E (UDS) / 3B (KWP), read back with 22 / 21.</summary>
		public Dictionary<int, byte[]> Coding = new Dictionary<int, byte[]>();
	}

	/// <summary>
	/// The ECUs the simulator answers for. Which protocol families and addresses the sessions use
	/// (from the code, src/):
	/// - ELM-type CAN families (m: App/Sessions/Extended, Connection/Handshake; o: Variant/Legacy):
	///   EcuHeader is six hex characters, request id = EcuHeader[0..3] (sent after marker 1416 and
	///   2436), response id = EcuHeader[3..6] (after 600) (App/Sessions/Extended/ExtendedSession.cs:127-132).
	///   Session start checks [n,50,03] (ExtendedSession.cs:141), the o family [n,50,92].
	/// - ELM-type i family (App/Sessions/Default, Programming, Connection/V3Handshake): 2312 +
	///   EcuHeader + hex(TesterAddress) and 244 + hex(TesterAddress) + EcuHeader
	///   (DefaultSession.cs:123-124), session start [n,50,03] (DefaultSession.cs:132).
	/// - g family (App/Sessions/Framed): 600 + EcuHeader (FramedSession.cs:123), session start [n,50,81] (KWP).
	/// - Scanners (Modem/ModemSession.cs, Modem/Protocol/ModemClientBase.cs): UDS 19 02 08 → 59,
	///   KWP 18 00 FF 00 → 58, 14 FF FF FF clear; 7F xx 12 → second request (ModemSession.cs:124-127), 7F xx 21 → retry (ModemSession.cs:881).
	/// - SerialDevice2 (Hardware/Modem/SerialDevice2.cs:116): 736 + hex(Address) (one byte).
	/// - Raw K-line cable families (Devices/Serial/SerialRelayBoard, SerialProtocolDriver,
	///   App/Device/DeviceSession, App/SerialDevice/SerialProtocolClient) talk bytes, not ELM: not here.
	/// The two entries below are placeholders until the sample database defines its ECUs.
	/// </summary>
	public static class EcuTable
	{
		public static List<EcuDefinition> Ecus = new List<EcuDefinition>
		{
			new EcuDefinition
			{
				Name = "Engine (UDS on CAN)",
				Kind = EcuKind.Uds,
				Can = true,
				Addresses = new[] { "7E0", "7E8" },
				Identification =
				{
					[0xF190] = Ascii("VF1SIMULATOR00001"),
					[0xF187] = Ascii("SIM-ECU-0001"),
					[0xF189] = Ascii("1.00"),
					[0xF18C] = Ascii("SN000042"),
				},
				FaultCodes =
				{
					new byte[] { 0x01, 0x17, 0x00, 0x08 },
					new byte[] { 0x03, 0x00, 0x00, 0x09 },
				},
				LiveValues =
				{
					// Engine speed (rpm * 4): 800..1600 rpm, period 10 s.
					[0xF40C] = t => Word((int)((1200 + 400 * Math.Sin(t * Math.PI / 5)) * 4)),
					// Coolant temperature (°C + 40): warms from 20 °C to 90 °C over 70 s.
					[0xF405] = t => new[] { (byte)(40 + Math.Min(90, 20 + t)) },
					// Battery voltage (mV): 13.8..14.2 V.
					[0xF442] = t => Word((int)(14000 + 200 * Math.Sin(t))),
				},
				Actuators = { 0x0100, 0xFF00 },
				Coding = { [0x0101] = new byte[] { 0x00, 0x12, 0x34, 0x56 } },
			},
			new EcuDefinition
			{
				Name = "Body (KWP2000 on K-line)",
				Kind = EcuKind.Kwp,
				Can = false,
				Addresses = new[] { "40" },
				Identification = { [0x80] = Ascii("SIM-BCM-0002"), [0x87] = Ascii("2.10") },
				FaultCodes = { new byte[] { 0x90, 0x01, 0x60 }, new byte[] { 0x91, 0x12, 0x20 } },
				LiveValues =
				{
					[0x01] = t => new[] { (byte)(120 + 10 * Math.Sin(t)) },
					[0x02] = t => new[] { (byte)((int)t % 256) },
					[0x03] = t => Word((int)(12500 + 300 * Math.Cos(t / 3))),
				},
				Actuators = { 0x10 },
				Coding = { [0x30] = new byte[] { 0x01, 0x00, 0x02 } },
			},
		};

		public static byte[] Ascii(string s) => System.Text.Encoding.ASCII.GetBytes(s);

		public static byte[] Word(int v) => new[] { (byte)(v >> 8), (byte)v };
	}

	/// <summary>
	/// A running ECU: keeps its own fault codes, codings and actuator writes, and answers one
	/// request (service byte first, no length byte) with its reply bytes.
	/// </summary>
	public sealed class SimulatedEcu
	{
		public readonly EcuDefinition Definition;
		public readonly List<byte[]> FaultCodes;
		public readonly Dictionary<int, byte[]> Coding;
		/// <summary>Actuator/routine requests acknowledged, in order (the whole request).</summary>
		public readonly List<byte[]> ActuatorLog = new List<byte[]>();
		public byte Session = 1;
		readonly Stopwatch clock = Stopwatch.StartNew();

		public SimulatedEcu(EcuDefinition definition)
		{
			Definition = definition;
			FaultCodes = definition.FaultCodes.Select(f => (byte[])f.Clone()).ToList();
			Coding = definition.Coding.ToDictionary(c => c.Key, c => (byte[])c.Value.Clone());
		}

		static byte[] Negative(byte sid, byte nrc) => new byte[] { 0x7F, sid, nrc };

		static byte[] Positive(byte[] request, int echoed, params byte[][] data)
		{
			List<byte> reply = new List<byte> { (byte)(request[0] + 0x40) };
			reply.AddRange(request.Skip(1).Take(echoed));
			foreach (byte[] d in data)
			{
				reply.AddRange(d);
			}
			return reply.ToArray();
		}

		public byte[] Handle(byte[] request)
		{
			lock (this)
			{
				if (request.Length == 0)
				{
					return null;
				}
				byte sid = request[0];
				bool uds = Definition.Kind == EcuKind.Uds;
				switch (sid)
				{
					case 0x10: // session start: 50 xx (UDS adds P2/P2* timing)
						if (request.Length < 2)
						{
							return Negative(sid, 0x13);
						}
						Session = request[1];
						return uds ? Positive(request, 1, new byte[] { 0x00, 0x32, 0x01, 0xF4 }) : Positive(request, 1);
					case 0x3E: // tester present
						return Positive(request, Math.Min(1, request.Length - 1));
					case 0x27: // security access: fixed seed, any key accepted
						if (request.Length < 2)
						{
							return Negative(sid, 0x13);
						}
						return request[1] % 2 == 1 ? Positive(request, 1, new byte[] { 0x12, 0x34 }) : Positive(request, 1);
					case 0x1A when !uds: // KWP identification by local id
						return ReadId(request, 1, Definition.Identification);
					case 0x21 when !uds: // KWP read data by local id (live values, codings)
						return ReadId(request, 1, null);
					case 0x22 when uds: // UDS read data by identifier (identification, live values, codings)
						return ReadId(request, 2, null);
					case 0x19 when uds: // UDS read DTC information
						if (request.Length >= 2 && request[1] == 0x01)
						{
							return Positive(request, 2, new byte[] { 0xFF, 0x01 }, TwoBytes(FaultCodes.Count));
						}
						if (request.Length >= 3 && request[1] == 0x02)
						{
							return Positive(request, 1, new byte[] { 0xFF }, FaultCodes.Where(f => (f[3] & request[2]) != 0 || request[2] == 0xFF).SelectMany(f => f).ToArray());
						}
						return Negative(sid, 0x12);
					case 0x18 when !uds: // KWP read DTCs by status: 58 n (code hi, code lo, status)*
						return Positive(request, 0, new[] { (byte)FaultCodes.Count }, FaultCodes.SelectMany(f => f).ToArray());
					case 0x14: // clear diagnostic information: really clears
						FaultCodes.Clear();
						return uds ? Positive(request, 0) : Positive(request, Math.Min(2, request.Length - 1));
					case 0x2F when uds: // I/O control by identifier
					case 0x31 when uds: // routine control
					case 0x30 when !uds: // KWP I/O control by local id
						{
							int idLen = sid == 0x30 ? 1 : sid == 0x31 ? 3 : 2;
							if (request.Length < idLen + 1)
							{
								return Negative(sid, 0x13);
							}
							int id = sid == 0x31 ? request[2] << 8 | request[3] : Id(request, idLen);
							if (!Definition.Actuators.Contains(id))
							{
								return Negative(sid, 0x31);
							}
							ActuatorLog.Add((byte[])request.Clone());
							return Positive(request, request.Length - 1);
						}
					case 0x2E when uds: // write data by identifier (adjustment/coding)
					case 0x3B when !uds: // KWP write data by local id
						{
							int idLen = uds ? 2 : 1;
							if (request.Length < idLen + 2)
							{
								return Negative(sid, 0x13);
							}
							int id = Id(request, idLen);
							if (!Coding.ContainsKey(id))
							{
								return Negative(sid, 0x31);
							}
							Coding[id] = request.Skip(1 + idLen).ToArray();
							return Positive(request, idLen);
						}
					default:
						return Negative(sid, 0x11);
				}
			}
		}

		static int Id(byte[] request, int idLen) => idLen == 1 ? request[1] : request[1] << 8 | request[2];

		static byte[] TwoBytes(int v) => new[] { (byte)(v >> 8), (byte)v };

		byte[] ReadId(byte[] request, int idLen, Dictionary<int, byte[]> only)
		{
			if (request.Length < idLen + 1)
			{
				return Negative(request[0], 0x13);
			}
			int id = Id(request, idLen);
			byte[] data;
			if (only != null)
			{
				only.TryGetValue(id, out data);
			}
			else if (!Definition.Identification.TryGetValue(id, out data) && !Coding.TryGetValue(id, out data) && Definition.LiveValues.TryGetValue(id, out Func<double, byte[]> live))
			{
				data = live(clock.Elapsed.TotalSeconds);
			}
			return data == null ? Negative(request[0], 0x31) : Positive(request, idLen, data);
		}
	}
}
