using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Simulator
{
	/// <summary>
	/// One simulated ECU as data: a sample ECU of data/make_sample.py (its "uds" items), on CAN.
	/// </summary>
	public sealed class EcuDefinition
	{
		public string Name;
		/// <summary>
		/// Hex texts that select this ECU when an adapter command carries them as its suffix (the
		/// header commands, see AdapterRules): the request and the response id of its header.
		/// </summary>
		public string[] Addresses;
		/// <summary>The first byte of each frame when the session frames its requests itself (FramedSession); 0 for none.</summary>
		public byte FrameAddress;
		/// <summary>Identification: DID (22 xx xx) → data bytes.</summary>
		public Dictionary<int, byte[]> Identification = new Dictionary<int, byte[]>();
		/// <summary>Stored fault codes: 3 bytes + status.</summary>
		public List<byte[]> FaultCodes = new List<byte[]>();
		/// <summary>Live values: DID → bytes as a function of seconds since start.</summary>
		public Dictionary<int, Func<double, byte[]>> LiveValues = new Dictionary<int, Func<double, byte[]>>();
		/// <summary>Actuator tests: I/O control DIDs (2F).</summary>
		public HashSet<int> Actuators = new HashSet<int>();
		/// <summary>Adjustment/coding: DID → current bytes; written with 2E, read back with 22.</summary>
		public Dictionary<int, byte[]> Coding = new Dictionary<int, byte[]>();
	}

	/// <summary>
	/// The sample ECUs (data/make_sample.py) whose session the factory creates over an ELM-type
	/// adapter on TCP (SessionBase.Create: protocol 20 with init 3936 -> ExtendedSession, 2308 with
	/// init 5072 -> VariantSession; MainForm.ExecuteCommand gives init 3936 for pin variant 6 and
	/// 5072 for variant 5). Both send 600 + header[3..6], 1416 + header[0..3] and 2436 +
	/// header[0..3] (App/Sessions/Extended/ExtendedSession.cs:127-132, Variant/VariantSession.cs:127-132),
	/// so each is keyed by the two halves of its header. SMP-DEF and SMP-FRM (protocol 20 with
	/// init 3756 -> DefaultSession, 16 with 3776 -> FramedSession; the window's inits for
	/// protocols 20 and 16 of pin 0) are keyed by their addresses. Items: the "uds" style of
	/// make_sample.py. The other sample ECUs get no session over TCP (see README, "Stand-ins").
	/// </summary>
	public static class EcuTable
	{
		public static List<EcuDefinition> Ecus = new List<EcuDefinition>
		{
			Uds("SMP-EXT Engine control (CAN)", "7E0", "7E8", "SMPEXT0001", new byte[] { 0x01, 0x00, 0x00, 0x08 }),
			Scanned(Uds("SMP-VAR ABS (CAN)", "7E1", "7E9", "SMPVAR0002", new byte[] { 0x50, 0x35, 0x00, 0x08 }), "28", "SMP02"),
			Scanned(new EcuDefinition { Name = "SMP-MRS Body (K-line scan)", Addresses = new string[0], FaultCodes = { new byte[] { 0x00, 0x12, 0x00, 0x08 } } }, "18", "SMP09"),
			// DefaultSession names its unit by address alone: 2312 + header + hex(address) and 244 +
			// hex(address) + header, the sample header being empty (App/Sessions/Default/DefaultSession.cs:123-124).
			Uds("SMP-DEF Engine control (K-line)", "11", "11", "SMPDEF0003", new byte[] { 0x01, 0x15, 0x00, 0x08 }),
			// FramedSession sends 600 + its header and puts the address first in each frame
			// (App/Sessions/Framed/FramedSession.cs:123, BlExSrvCall).
			Framed(Uds("SMP-FRM Transmission (framed)", "7E4", "7E4", "SMPFRM0004", new byte[] { 0x07, 0x00, 0x00, 0x08 }), 0x12),
			ModuleCar.Module("#127462-SYNC Module configuration", "7E2", "7EA"),
			ModuleCar.Module("#127445-PATCH Module patch", "7E3", "7EB"),
		};

		/// <summary>
		/// The K-line units the scan window reaches (src/ScanForms/ScanForm.cs ScanAll): its table gives
		/// them protocol 20 on bus 2316 with an address, and both the scanner (Modem/ModemSession.cs:106-107)
		/// and their own DefaultSession (App/Sessions/Default/DefaultSession.cs:123-124) send 2312 + bus +
		/// hex(address) and 244 + hex(address) + bus. The scan reads the identification of
		/// ScanForm's default list (22 F1 A5 as the ECU code in hex, F190-F195) and the faults.
		/// </summary>
		static EcuDefinition Scanned(EcuDefinition ecu, string address, string code)
		{
			ecu.Addresses = ecu.Addresses.Concat(new[] { KLineBus + address, address + KLineBus }).ToArray();
			ecu.Identification[0xF1A5] = Ascii(code);
			ecu.Identification[0xF190] = Ascii(ecu.Name.Substring(0, 7) + "-PART-01");
			ecu.Identification[0xF192] = Ascii("HW-" + address);
			ecu.Identification[0xF193] = new byte[] { 0x01 };
			ecu.Identification[0xF194] = Ascii("SW-" + address);
			ecu.Identification[0xF195] = new byte[] { 0x02, 0x10 };
			return ecu;
		}

		static EcuDefinition Framed(EcuDefinition ecu, byte address)
		{
			ecu.FrameAddress = address;
			return ecu;
		}

		/// <summary>The bus marker of the scan table's K-line units (ScanForm.cs:822-831).</summary>
		public const string KLineBus = "#2316";

		static EcuDefinition Uds(string name, string requestId, string responseId, string code, byte[] fault) => new EcuDefinition
		{
			Name = name,
			Addresses = new[] { requestId, responseId },
			// Part number (F187, the row with the ECU code) and software version (F189).
			Identification = { [0xF187] = Ascii(code), [0xF189] = Ascii("V1.00.00") },
			FaultCodes = { fault },
			LiveValues =
			{
				// Engine speed (rpm * 4): 800..1600 rpm, period 10 s.
				[0xF40C] = t => Word((int)((1200 + 400 * Math.Sin(t * Math.PI / 5)) * 4)),
				// Coolant temperature (°C + 40): warms from 20 °C to 90 °C over 70 s.
				[0xF405] = t => new[] { (byte)(40 + Math.Min(90, 20 + t)) },
				// Module voltage (mV): 13.8..14.2 V.
				[0xF442] = t => Word((int)(14000 + 200 * Math.Sin(t))),
			},
			Actuators = { 0x1001, 0x1002 },
			Coding = { [0x0110] = new byte[] { 0x00, 0x00 } },
		};

		public static byte[] Ascii(string s) => System.Text.Encoding.ASCII.GetBytes(s);

		public static byte[] Word(int v) => new[] { (byte)(v >> 8), (byte)v };
	}

	/// <summary>
	/// A running ECU: keeps its own fault codes, codings and actuator writes, and answers one
	/// request (service byte first, no length byte) with its reply bytes: positive = service +
	/// 0x40, negative = 7F service code. The requests are those of Core.FallbackStepBase (session start
	/// 10 xx, 19 02 08, 14 FF FF FF, 3E 00: src/Core/FallbackStepBase.cs:26-31, Core/ChecksumBase.cs:11)
	/// and of the sample items (22, 2F, 2E).
	/// </summary>
	public sealed class SimulatedEcu
	{
		public readonly EcuDefinition Definition;
		public readonly List<byte[]> FaultCodes;
		public readonly Dictionary<int, byte[]> Coding;
		/// <summary>Actuator requests acknowledged, in order (the whole request).</summary>
		public readonly List<byte[]> ActuatorLog = new List<byte[]>();
		/// <summary>Services answered 7F xx 22 (conditions not correct), e.g. a refused session start.</summary>
		public readonly HashSet<byte> Refused = new HashSet<byte>();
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
				byte sid = request[0];
				if (Refused.Contains(sid))
				{
					return Negative(sid, 0x22);
				}
				if (request.Length < (sid == 0x14 ? 1 : sid == 0x10 || sid == 0x3E ? 2 : 3))
				{
					return Negative(sid, 0x13);
				}
				switch (sid)
				{
					case 0x10: // session start: 50 xx and the P2/P2* timing; the sessions check 50 xx (ExtendedSession.cs:141, VariantSession.cs:141)
						return Positive(request, 1, new byte[] { 0x00, 0x32, 0x01, 0xF4 });
					case 0x3E: // tester present
						return Positive(request, 1);
					case 0x22: // identification, live values, codings
						return ReadId(request);
					case 0x19 when request[1] == 0x02: // 59 02 mask, then code, code, type, status per fault (FallbackStepBase.cs ReadRecords)
						return Positive(request, 1, new byte[] { 0xFF }, FaultCodes.Where(f => (f[3] & request[2]) != 0).SelectMany(f => f).ToArray());
					case 0x14: // clear: really clears; the session checks 54 (FallbackStepBase.cs Reset)
						FaultCodes.Clear();
						return Positive(request, 0);
					case 0x2F: // I/O control (actuator tests): any reply but 7F counts (FallbackStepBase.cs ProcessItem)
						if (!Definition.Actuators.Contains(Id(request)))
						{
							return Negative(sid, 0x31);
						}
						ActuatorLog.Add((byte[])request.Clone());
						return Positive(request, request.Length - 1);
					case 0x2E: // write data (adjustment/coding), remembered and read back with 22
						if (!Coding.ContainsKey(Id(request)) || request.Length < 4)
						{
							return Negative(sid, 0x31);
						}
						Coding[Id(request)] = request.Skip(3).ToArray();
						return Positive(request, 2);
					default:
						return Negative(sid, 0x11);
				}
			}
		}

		static int Id(byte[] request) => request[1] << 8 | request[2];

		byte[] ReadId(byte[] request)
		{
			int id = Id(request);
			if (!Definition.Identification.TryGetValue(id, out byte[] data) && !Coding.TryGetValue(id, out data) && Definition.LiveValues.TryGetValue(id, out Func<double, byte[]> live))
			{
				data = live(clock.Elapsed.TotalSeconds);
			}
			return data == null ? Negative(request[0], 0x31) : Positive(request, 2, data);
		}
	}
}
