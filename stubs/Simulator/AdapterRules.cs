using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Simulator
{
	/// <summary>
	/// The adapter side of one connection: turns each received command line into the reply text.
	/// Three kinds of line arrive:
	/// - adapter commands in marker form, "#" + id (+ hex suffix), as the program sends
	///   FeatureFlags.GetString2(id). Each rule below says what the code sends and what it then
	///   checks; the reply is that marker, never a guess at the hidden text;
	/// - plain ELM327 commands as src/DeviceProbe/ProbeForm.cs sends them as literals ("ATZ", ...),
	///   answered as an ELM327 does (public ELM327 command set);
	/// - diagnostic requests as hex, passed to the selected <see cref="SimulatedEcu"/>.
	/// </summary>
	public sealed class AdapterRules
	{
		/// <summary>Reply terminator: every reader reads until the text ends with it (DeviceLink2.cs:3568, :3619; SerialDevice2.cs:511; CommandSession.cs:457; PortChannel.cs:440).</summary>
		public const string Terminator = "#496";
		/// <summary>The success marker the code looks for in adapter replies (DeviceLink2.cs:3543; SerialDevice2.cs:499, :127; CommandSession.cs:519; PortChannel.cs:531).</summary>
		const string Ok = "#484";
		/// <summary>
		/// Line separator inside replies: the data parsers split reply lines on the literal chars
		/// '\r', '\n' and '>' (Modem/ModemSession.cs:804, :825; Modem/Protocol/ModemClientBase.cs:781 trims '\r', '\n', ' ').
		/// </summary>
		const string Cr = "\r";
		/// <summary>
		/// PortDetectionForm's serial reader ends a reply at the byte '>' (the ELM prompt), not at
		/// the terminator (PortDetectionForm.cs:1213-1227): the adapter's own replies carry it before
		/// the line end, and SendSerialCommand discards the rest (:115).
		/// </summary>
		const string Prompt = ">";

		/// <summary>
		/// Marker commands with a fixed reply (id → reply text before the terminator). Every other
		/// marker command gets <see cref="Ok"/>.
		/// </summary>
		static readonly Dictionary<int, string> FixedReplies = new Dictionary<int, string>
		{
			// First command after opening the link; the reply must contain 1012, else 1016 is
			// thrown (Connection/V3Handshake/V3HandshakeSession.cs:66-72, App/Sessions/Default/DefaultSession.cs:73-77,
			// App/Sessions/Extended/ExtendedSession.cs:73-80, App/Sessions/Variant/VariantSession.cs:73-80,
			// Scanning/DeviceLink2.cs:79-86). SerialDevice2 checks the same reply for 188
			// (Hardware/Modem/SerialDevice2.cs:104-110).
			[180] = "#1012" + Cr + "#188",
			// Adapter identification during detection: every check of it takes 4468 for a plain
			// adapter (DeviceLink2.cs:1078, :1478, :1625; DeviceDetection/PortDetectionForm.cs:299, :573).
			// It must not contain 1012, which would make it mode 4/5 (DeviceLink2.cs:1586).
			[4052] = "#4468",
			// Version query: without 4540 the adapter counts as the standard kind
			// (PortDetectionForm.cs:299-300; DeviceLink2.cs:1599). 448 is one of the markers the code
			// treats as a failed reply (ModemSession.cs:748, :789).
			[4536] = "#448",
			// A reply containing 448 makes a TCP adapter mode 9, the plain one (DeviceLink2.cs:1476-1492).
			[4520] = "#448",
			// Special mode B probe, must contain 4380 for a custom adapter (DeviceLink2.cs:418, :908);
			// the simulator is no such adapter.
			[4376] = "#448",
			// Port test: 484 or 448 counts as an answer (DeviceLink2.cs:283-286).
			[4336] = Ok,
			// CompressedSession's version query: its reply must contain 3760 (App/Sessions/Full/CompressedSession.cs:244, :390-392).
			[190808] = "#3760",
		};

		/// <summary>
		/// Marker commands followed by a hex address/header; the suffix selects the ECU whose
		/// address it contains. Reply: <see cref="Ok"/>.
		/// </summary>
		static readonly int[] AddressCommands =
		{
			2312, // + EcuHeader + hex(TesterAddress) (DefaultSession.cs:123, V3HandshakeSession.cs:114)
			244,  // + hex(TesterAddress) + EcuHeader (DefaultSession.cs:124, V3HandshakeSession.cs:115)
			600,  // + EcuHeader[3..6] / EcuHeader (App/Sessions/Extended/ExtendedSession.cs:127, App/Sessions/Framed/FramedSession.cs:123)
			1416, // + EcuHeader[0..3] (ExtendedSession.cs:128; Comms/CommandSession.cs:452)
			2436, // + EcuHeader[0..3] (ExtendedSession.cs:132)
			736,  // + hex(Address) (Hardware/Modem/SerialDevice2.cs:116)
			2324, // + hex(entry.Address) + entry.Header (Modem/ModemSession.cs:110, :115)
			2200, // + first byte of the request (Comms2/PortChannel.cs:434, :496)
		};

		readonly AdapterSimulator owner;
		readonly Action<byte[]> sendRaw;
		SimulatedEcu selected;
		// The last header command named a K-line address of the scan (see EcuTable.Scanned).
		bool onKLineBus;
		// ELM327 state for the literal commands (ProbeForm): echo is on after reset, linefeeds,
		// headers off, spaces on.
		bool echo = true, linefeeds, headers, spaces = true;
		// Pending ISO-TP request sent as frames by the sessions (ModemSession.cs:693-737).
		List<byte> pending;
		int pendingLength;

		public AdapterRules(AdapterSimulator owner, Action<byte[]> sendRaw)
		{
			this.owner = owner;
			this.sendRaw = sendRaw;
			selected = owner.Ecus.FirstOrDefault();
		}

		public SimulatedEcu Selected => selected;

		/// <summary>True while ATMA runs; any received byte stops it.</summary>
		public volatile bool Monitoring;

		/// <summary>
		/// Answers one command line. markerLineEnd: the line ended with a marker line end (#1000 or
		/// #168), so the reply takes the marker form; otherwise ELM form ('\r' line end, '>' prompt).
		/// </summary>
		public string Answer(string line, bool markerLineEnd)
		{
			string command = line.Trim(' ', '\t');
			if (markerLineEnd)
			{
				return AnswerMarker(command);
			}
			return AnswerElm(command);
		}

		string AnswerMarker(string command)
		{
			if (command.StartsWith("#"))
			{
				// Marker + hex suffix: the id is the longest address command the text starts with.
				// An all-digit suffix (e.g. header 740) cannot be told from a longer id, so this runs
				// for every marker; it selects only when the suffix holds an ECU's address.
				foreach (int addressId in AddressCommands.OrderByDescending(a => a.ToString().Length))
				{
					string marker = "#" + addressId;
					string suffix = command.Substring(Math.Min(marker.Length, command.Length));
					if (command.Length > marker.Length && command.StartsWith(marker) && (AllHex(suffix) || suffix.Replace(EcuTable.KLineBus, "").Length < suffix.Length && AllHex(suffix.Replace(EcuTable.KLineBus, ""))))
					{
						Select(suffix);
						onKLineBus = suffix.Contains(EcuTable.KLineBus);
						break;
					}
				}
				if (Table.Entries != null && (command == "#191328" || command.StartsWith(Prefix)))
				{
					return TableAdapterAnswer(command);
				}
				string digits = new string(command.Skip(1).TakeWhile(char.IsDigit).ToArray());
				// Exact marker: fixed reply, 1020, 4308 or the success marker.
				if (digits.Length == command.Length - 1 && int.TryParse(digits, out int id))
				{
					if (id == 1020)
					{
						// Mode 4 only: read until 1024 (or 448), switch to 250000 baud, read until
						// 1000, then an empty command (V3HandshakeSession.cs:74-92).
						return "#1024#1000";
					}
					if (id == 162521)
					{
						// The serial monitor's last command: after it the monitor only reads whatever
						// comes until it is stopped (Serial/Monitor/SerialMonitorForm.cs:177-189), as
						// ATMA streams the bus.
						StartMonitor("");
						return null;
					}
					if (id == 1420)
					{
						// Bus monitor of the scanners (Modem/ModemSession.cs:60-73, Modem/Protocol/ModemClientBase.cs:49-60):
						// lines ending with 1000 until the next command, more than two of them longer
						// than 3 characters without 444, 2300 or 2304.
						StartBusStream();
						return null;
					}
					if (id == 4308)
					{
						// Pass-through start: the code waits for byte 0x06 and then writes 03 03
						// (DeviceLink2.cs:90-106). The raw K-line after it is not simulated.
						return "\u0006";
					}
					return (FixedReplies.TryGetValue(id, out string fixedReply) ? fixedReply : Ok) + Prompt + Cr + Cr + Terminator;
				}
				return Ok + Prompt + Cr + Cr + Terminator;
			}
			if (command.Length == 0)
			{
				// An empty line (SendCommand("") after the mode-4 baud switch, V3HandshakeSession.cs:92;
				// PortDetectionForm's first command, :566).
				return Ok + Prompt + Cr + Cr + Terminator;
			}
			if (IsHex(command))
			{
				// No ECU at the selected header: no reply at all; the sessions read nothing until their
				// timeout and take the empty reply as no answer (Core/SessionBase.cs ReceiveAdapterResponse,
				// Core/FallbackStepBase.cs ReadReply).
				if (Table.Entries != null)
				{
					return KLineAnswer(ParseHex(command));
				}
				byte[] frame = ParseHex(command);
				if (selected != null && selected.Definition.FrameAddress != 0 && frame.Length == 8 && frame[0] == selected.Definition.FrameAddress && frame[1] < 0x10)
				{
					return FramedAnswer(selected, frame);
				}
				byte[] reply = Request(ParseHex(command));
				if (reply == null && onKLineBus)
				{
					// The scan's K-line addresses without a unit: the adapter's failed reply at once
					// (448, as above), so that a scan does not wait out every empty address.
					return "#448" + Cr + Cr + Terminator;
				}
				return reply == null ? null : FormatReply(reply, false) + Cr + Terminator;
			}
			if (consecutiveFrames != null && command == frameAddress + "#1036")
			{
				// FramedSession's flow control: hex(Address) + G1036 (FramedSession.cs BlExSrvCall, TargetAddress).
				string rest = consecutiveFrames;
				consecutiveFrames = null;
				return rest + Terminator;
			}
			// Anything else the code may send (e.g. an uploaded command table) is acknowledged.
			return Ok + Prompt + Cr + Cr + Terminator;
		}

		/// <summary>
		/// A hex request from a session. Requests of 9+ bytes come as ISO-TP frames: a first frame of
		/// 8 bytes marked 0x10/0x11 whose next byte is the length, then frames 0x21.. (ModemSession.cs:686-770);
		/// the first frame's reply must start with 452 (ModemSession.cs:748), the reply to the
		/// last frame is the ECU's answer.
		/// </summary>
		byte[] Request(byte[] bytes)
		{
			if (bytes.Length == 8 && (bytes[0] == 0x10 || bytes[0] == 0x11))
			{
				pendingLength = bytes[1] + (bytes[0] == 0x11 ? 256 : 0);
				pending = bytes.Skip(2).ToList();
				return FirstFrameAck;
			}
			if (pending != null && bytes.Length > 0 && (bytes[0] & 0xF0) == 0x20)
			{
				pending.AddRange(bytes.Skip(1));
				if (pending.Count < pendingLength)
				{
					return new byte[0];
				}
				byte[] whole = pending.Take(pendingLength).ToArray();
				pending = null;
				return selected?.Handle(whole);
			}
			pending = null;
			return selected?.Handle(bytes);
		}

		static readonly byte[] FirstFrameAck = new byte[0];

		// The consecutive frames of FramedSession's last reply, sent on its flow control.
		string consecutiveFrames, frameAddress;

		/// <summary>
		/// FramedSession frames a request itself: 8 bytes, the unit's address, the count byte, the
		/// request, zeros (FramedSession.cs BlExSrvCall). The reply frames start with the tester
		/// byte F1: a single frame F1 + count + bytes, or a first frame F1 1x count + 5 bytes whose
		/// consecutive frames F1 21.. (6 bytes each) follow the flow control; the code keeps what
		/// the count byte covers.
		/// </summary>
		string FramedAnswer(SimulatedEcu ecu, byte[] frame)
		{
			byte[] reply = ecu.Handle(frame.Skip(2).Take(frame[1]).ToArray());
			frameAddress = Hex(new[] { frame[0] });
			if (reply.Length <= 6)
			{
				return Hex(new byte[] { 0xF1, (byte)reply.Length }.Concat(reply)) + Cr + Terminator;
			}
			StringBuilder rest = new StringBuilder();
			for (int i = 5, seq = 1; i < reply.Length; i += 6, seq++)
			{
				rest.Append(Hex(new[] { (byte)0xF1, (byte)(0x20 | seq & 0x0F) }.Concat(reply.Skip(i).Take(6)))).Append(Cr);
			}
			consecutiveFrames = rest.ToString();
			return Hex(new byte[] { 0xF1, (byte)(0x10 | reply.Length >> 8), (byte)reply.Length }.Concat(reply.Take(5))) + Cr + Terminator;
		}

		/// <summary>
		/// Reply bytes as the sessions parse them with headers and echo off: one line of hex, or for
		/// more than 7 bytes (the simulated ECUs are on CAN) the ELM multi-frame form "0LL" then
		/// "N: ..." lines (ModemSession.cs:816-838; Core/FallbackStepBase.cs ReadReply).
		/// </summary>
		string FormatReply(byte[] reply, bool elm)
		{
			if (reply == FirstFrameAck && !elm)
			{
				return "#452" + Cr;
			}
			if (reply == null || reply.Length == 0)
			{
				return Cr;
			}
			if (elm && headers)
			{
				return FormatWithHeaders(reply);
			}
			if (reply.Length > 7)
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(reply.Length.ToString("X3")).Append(Cr);
				for (int i = 0, index = 0; i < reply.Length; index++)
				{
					int take = index == 0 ? 6 : 7;
					sb.Append((index % 16).ToString("X")).Append(':').Append(spaces ? " " : "").Append(Hex(reply.Skip(i).Take(take))).Append(Cr);
					i += take;
				}
				return sb.ToString();
			}
			return Hex(reply) + Cr;
		}

		/// <summary>ELM headers on (ATH1): CAN frames with the response id and PCI byte.</summary>
		string FormatWithHeaders(byte[] reply)
		{
			string id = selected.Definition.Addresses.Length > 1 ? selected.Definition.Addresses[1] : selected.Definition.Addresses[0];
			string sep = spaces ? " " : "";
			if (reply.Length <= 7)
			{
				return id + sep + Hex(new[] { (byte)reply.Length }.Concat(reply)) + Cr;
			}
			StringBuilder sb = new StringBuilder();
			sb.Append(id).Append(sep).Append(Hex(new[] { (byte)(0x10 | reply.Length >> 8), (byte)reply.Length }.Concat(reply.Take(6)))).Append(Cr);
			for (int i = 6, seq = 1; i < reply.Length; i += 7, seq++)
			{
				sb.Append(id).Append(sep).Append(Hex(new[] { (byte)(0x20 | seq & 0x0F) }.Concat(reply.Skip(i).Take(7)))).Append(Cr);
			}
			return sb.ToString();
		}

		void Select(string suffix)
		{
			string upper = suffix.ToUpperInvariant();
			selected = owner.Ecus
				.SelectMany(e => e.Definition.Addresses.Select(a => new { e, a }))
				.Where(x => upper.Contains(x.a))
				.OrderByDescending(x => x.a.Length)
				.Select(x => x.e)
				.FirstOrDefault();
		}

		// ---- the table adapter of CompressedSession (CommandTableAdapter.cs), once a table came ----

		/// <summary>The uploaded command table of this connection.</summary>
		public readonly CommandTable Table = new CommandTable();
		// The K-line ECU at the table's address; the init waits for its key; the key was right.
		KLineEcu kline;
		bool awaitingKey, linked;
		/// <summary>The default prefix of the link check commands (G3980, CompressedSession.cs:286).</summary>
		const string Prefix = "#3980";

		/// <summary>
		/// A whole table came: its first entry is S190045 + hex(Address) + S190088
		/// (CompressedSession.cs:76), which names the ECU; the upload must be answered with 484
		/// (CompressedSession.cs:198).
		/// </summary>
		public string TableUploaded()
		{
			string first = Table.Entries.FirstOrDefault() ?? "";
			kline = KLineEcu.Ecus.FirstOrDefault(e => first == "#190045" + e.Address.ToString("X2") + "#190088");
			awaitingKey = linked = false;
			return (Table.Entries.Count > 0 ? Ok : "#448") + Cr + Cr + Terminator;
		}

		/// <summary>
		/// S191328 runs the 5-baud init: the reply is the ECU's two key bytes as hex, of which the
		/// session sends the second inverted as its next line (CompressedSession.cs:315-345); no
		/// ECU at the address, no bytes. The link check commands (the 3980 prefix and a suffix)
		/// are echoed once the key was right; the session wants its prefix back
		/// (CompressedSession.cs:379-394), else 448, the adapter's failed reply.
		/// </summary>
		string TableAdapterAnswer(string command)
		{
			if (command == "#191328")
			{
				awaitingKey = kline != null;
				return (kline == null ? "" : Hex(kline.KeyBytes)) + Cr + Terminator;
			}
			return (linked ? command + Cr + Ok : "#448") + Cr + Cr + Terminator;
		}

		/// <summary>
		/// Hex lines after the table: first the key (a right one is answered with the ECU's address
		/// inverted), then requests to the ECU, plain or FF FF i for entry i of the table
		/// (CompressedSession.cs:100-119): its frame in hex with the checksum last and 164 after it
		/// (EncodeFrame, :44-62). No ECU or no link: an empty reply.
		/// </summary>
		string KLineAnswer(byte[] bytes)
		{
			if (awaitingKey)
			{
				awaitingKey = false;
				linked = bytes.Length == 1 && bytes[0] == kline.Key;
				return (linked ? Hex(new[] { (byte)~kline.Address }) : "") + Cr + Terminator;
			}
			if (bytes.Length == 3 && bytes[0] == 0xFF && bytes[1] == 0xFF && bytes[2] < Table.Entries.Count)
			{
				byte[] entry = ParseHex(Table.Entries[bytes[2]].Replace("#164", ""));
				bytes = entry.Take(entry.Length - 1).ToArray();
			}
			byte[] reply = linked ? kline.Handle(bytes) : null;
			return (reply == null ? "" : Hex(reply)) + Cr + Terminator;
		}

		// ---- plain ELM327 commands (ProbeForm.cs literals: ATZ, ATI, ATDP, ATRA, ATMA, ATE1, ATCFC0,
		// ATAL, ATSA3, ATCAF0, ATFCSH, ATFCSD, ATFCSM0, ATH1, ATCF, ATL0, ATS0, ATPPS, ATSI, ATZP,
		// ATZZ, AT@1; ProbeForm.cs:233-359, :567-575, :749-775); replies follow the public ELM327 command set, ending with the '>' prompt. ----

		string AnswerElm(string command)
		{
			string echoed = echo ? command + "\r" : "";
			string upper = command.Replace(" ", "").ToUpperInvariant();
			string body;
			if (upper.StartsWith("AT"))
			{
				body = AtCommand(upper.Substring(2));
				if (body == null)
				{
					return echoed + Eol("ELM327 v1.5") + Eol("") + ">";
				}
				if (upper == "ATMA")
				{
					return echoed + Monitor();
				}
			}
			else if (upper.Length == 0)
			{
				body = "?";
			}
			else if (IsHex(upper))
			{
				string reply = FormatReply(Request(ParseHex(upper)), true);
				return echoed + (reply == Cr ? Eol("NO DATA") : reply.Replace(Cr, Eol(""))) + Eol("") + ">";
			}
			else
			{
				body = "?";
			}
			return echoed + Eol(body) + Eol("") + ">";
		}

		string Eol(string text) => text + (linefeeds ? "\r\n" : "\r");

		/// <summary>Reply text of an AT command (without "AT"); null means a reset (ATZ, ATWS).</summary>
		string AtCommand(string at)
		{
			if (at == "Z" || at == "WS" || at == "D")
			{
				echo = true;
				linefeeds = false;
				headers = false;
				spaces = true;
				selected = owner.Ecus.FirstOrDefault();
				return at == "D" ? "OK" : null;
			}
			if (at == "I") return "ELM327 v1.5";
			if (at == "@1") return "OBDII to RS232 Interpreter";
			if (at == "@2") return "?";
			if (at == "DP") return "AUTO, ISO 15765-4 (CAN 11/500)";
			if (at == "DPN") return "A6";
			if (at == "RV") return "12.6V";
			if (at == "MA") return "";
			if (at == "PPS")
			{
				return "00:FF N  01:FF N  02:FF N  03:32 N\r04:01 N  05:FF N  06:F1 N  07:09 N";
			}
			if (at == "SI") return "BUS INIT: ...OK";
			if (at.Length == 2 && "ELSH".Contains(at[0]) && (at[1] == '0' || at[1] == '1'))
			{
				bool on = at[1] == '1';
				switch (at[0])
				{
					case 'E': echo = on; break;
					case 'L': linefeeds = on; break;
					case 'S': spaces = on; break;
					case 'H': headers = on; break;
				}
				return "OK";
			}
			if (at.StartsWith("SH") && AllHex(at.Substring(2)))
			{
				Select(at.Substring(2));
				return "OK";
			}
			string[] known = { "SP", "TP", "ST", "AT", "AL", "NL", "CAF", "CFC", "CF", "CM", "CRA", "RA", "SA", "FCSH", "FCSD", "FCSM", "PC", "M0", "M1", "BI", "KW", "IB", "IIA", "SW", "WM", "R0", "R1", "V0", "V1", "PB", "CSM", "DM1", "JE", "JS", "SR", "TA", "ZP", "ZZ" };
			if (known.Any(k => at.StartsWith(k)))
			{
				return "OK";
			}
			return "?";
		}

		/// <summary>
		/// ATMA: the compatibility check wants "OK" in its reply (ProbeForm.cs:324), the STN check
		/// reads bus frames until "STOPPED" (ProbeForm.cs ReadMonitor, ReadTcpMonitor): "OK", five
		/// frames of the selected ECU, then "STOPPED" and the prompt; the monitor ends by itself.
		/// </summary>
		string Monitor()
		{
			StringBuilder text = new StringBuilder(Eol("OK"));
			for (int n = 0; n < 5; n++)
			{
				byte[] frame = selected?.Handle(new byte[] { 0x3E, 0x00 }) ?? new byte[] { 0x7E, 0x00 };
				text.Append(Eol((headers ? "7E8" + (spaces ? " " : "") : "") + Hex(new[] { (byte)frame.Length }.Concat(frame))));
			}
			return text + Eol("STOPPED") + Eol("") + ">";
		}

		/// <summary>The serial monitor's stream after 162521: bus frames until any byte arrives, then "STOPPED" and the prompt, or until the connection ends.</summary>
		void StartMonitor(string echoed)
		{
			Monitoring = true;
			sendRaw(Encoding.ASCII.GetBytes(echoed));
			new System.Threading.Thread(() =>
			{
				while (Monitoring)
				{
					byte[] frame = selected?.Handle(new byte[] { 0x3E, 0x00 }) ?? new byte[] { 0x7E, 0x00 };
					string line = (headers ? "7E8" + (spaces ? " " : "") : "") + Hex(new[] { (byte)frame.Length }.Concat(frame));
					sendRaw(Encoding.ASCII.GetBytes(Eol(line)));
					System.Threading.Thread.Sleep(100);
				}
			}) { IsBackground = true }.Start();
		}

		/// <summary>True while the scanners' bus monitor (1420) streams; the next command stops it and is answered.</summary>
		public volatile bool Streaming;

		/// <summary>The scan bus: each K-line unit's frames (its tester-present reply) in turn.</summary>
		void StartBusStream()
		{
			Streaming = true;
			SimulatedEcu[] units = owner.Ecus.Where(e => e.Definition.Addresses.Any(a => a.Contains(EcuTable.KLineBus))).ToArray();
			new System.Threading.Thread(() =>
			{
				for (int n = 0; Streaming && units.Length > 0 && n < 600; n++)
				{
					sendRaw(Encoding.ASCII.GetBytes(Hex(units[n % units.Length].Handle(new byte[] { 0x3E, 0x00 })) + "#1000"));
					System.Threading.Thread.Sleep(100);
				}
			}) { IsBackground = true }.Start();
		}

		/// <summary>Ends ATMA (the byte that stops it is dropped, as an ELM327 does).</summary>
		public void StopMonitor()
		{
			Monitoring = false;
			System.Threading.Thread.Sleep(150);
			sendRaw(Encoding.ASCII.GetBytes("STOPPED" + Eol("") + Eol("") + ">"));
		}

		// ---- hex helpers (data format, not hidden text) ----

		static bool IsHex(string s)
		{
			string h = s.Replace(" ", "");
			return h.Length > 0 && h.Length % 2 == 0 && h.All(Uri.IsHexDigit);
		}

		static bool AllHex(string s) => s.Length > 0 && s.All(Uri.IsHexDigit);

		static byte[] ParseHex(string s)
		{
			string h = s.Replace(" ", "");
			byte[] bytes = new byte[h.Length / 2];
			for (int i = 0; i < bytes.Length; i++)
			{
				bytes[i] = byte.Parse(h.Substring(i * 2, 2), NumberStyles.HexNumber);
			}
			return bytes;
		}

		string Hex(IEnumerable<byte> bytes) => string.Join(spaces ? " " : "", bytes.Select(b => b.ToString("X2")));
	}
}
