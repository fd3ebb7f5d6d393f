// Stand-in part (DESIGN.md, "Stand-ins"): the adapter of the serial modes 2 and 3 as CompressedSession
// (src/App/Sessions/Full/CompressedSession.cs) drives it, with the protocol 0 sample ECUs behind it
// on a K-line. It takes the command table the session uploads, the 5-baud init with its key byte,
// and the requests, plain or as references into the table. Rules from the code, cited at each one.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Simulator
{
	/// <summary>
	/// The uploaded table as DeviceLink2.BuildFramedPacket (src/Scanning/DeviceLink2.cs:3334-3396) makes
	/// it: a 64-byte key in the clear, then 1984 bytes RC4-encrypted with it: checksum byte (sum of
	/// the others), 205, 2, 0, the entries as ASCII each ended by a zero byte, zero padding.
	/// </summary>
	public sealed class CommandTable
	{
		const int KeyLength = 64, PacketLength = 2048;
		List<byte> packet;

		/// <summary>
		/// Takes the bytes of a chunk that belong to an upload: one starts at a line start with a
		/// key whose first decrypted bytes are the packet header. Returns how many bytes it took;
		/// Entries is set once the whole packet has come.
		/// </summary>
		public int Take(byte[] buffer, int n, bool lineStart)
		{
			if (packet == null)
			{
				if (!lineStart || n < KeyLength + 4 || !Header(buffer.Take(KeyLength + 4).ToArray()))
				{
					return 0;
				}
				packet = new List<byte>();
				Entries = null;
			}
			int take = Math.Min(n, PacketLength - packet.Count);
			packet.AddRange(buffer.Take(take));
			if (packet.Count == PacketLength)
			{
				Entries = Decode(packet.ToArray());
				packet = null;
			}
			return take;
		}

		/// <summary>The entries of the last whole upload (the fixed ten first, CompressedSession.cs:76-86).</summary>
		public List<string> Entries;

		/// <summary>True while an upload has begun and not all of it has come.</summary>
		public bool Pending => packet != null;

		static byte[] Decrypt(byte[] bytes)
		{
			byte[] key = bytes.Take(KeyLength).ToArray();
			byte[] data = bytes.Skip(KeyLength).ToArray();
			// RC4 as EcuScanUtilities.ApplyRc4Cipher.
			byte[] s = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
			for (int i = 0, j = 0; i < 256; i++)
			{
				j = (j + s[i] + key[i % key.Length]) & 255;
				byte t = s[i]; s[i] = s[j]; s[j] = t;
			}
			for (int k = 0, x = 0, y = 0; k < data.Length; k++)
			{
				x = (x + 1) & 255;
				y = (y + s[x]) & 255;
				byte t = s[x]; s[x] = s[y]; s[y] = t;
				data[k] ^= s[(s[x] + s[y]) & 255];
			}
			return data;
		}

		static bool Header(byte[] bytes)
		{
			byte[] data = Decrypt(bytes);
			return data[1] == 205 && data[2] == 2 && data[3] == 0;
		}

		static List<string> Decode(byte[] bytes)
		{
			byte[] data = Decrypt(bytes);
			byte sum = 0;
			for (int i = 1; i < data.Length; i++)
			{
				sum += data[i];
			}
			List<string> entries = new List<string>();
			if (sum != data[0])
			{
				return entries;
			}
			for (int i = 4; i < data.Length && data[i] != 0;)
			{
				int end = Array.IndexOf(data, (byte)0, i);
				entries.Add(Encoding.ASCII.GetString(data, i, end - i));
				i = end + 1;
			}
			return entries;
		}
	}

	/// <summary>
	/// A protocol 0 sample ECU (data/make_sample.py: SMP-ELM and SMP-MIN with module id #2560, SMP-ELS
	/// and SMP-ELC with #2548) on the K-line, behind the table adapter or on the raw cable
	/// (KLineCable.Unit). It answers the adapter's 5-baud init with its two key bytes and takes the
	/// inverted second one as the key (CompressedSession.cs:315-345). A request is [length,
	/// service, parameter...] (the items' frames, the length byte first), or one the sessions set
	/// for these module ids from markers, HexToBytes of each (App/Protocol/DeviceSession.cs:164-176,
	/// App/Device/DeviceSession.cs:556-562): keep-alive G2564, fault read G2568, clear G2572, and
	/// the cable's two setup requests G4228, G4232. A reply is a block [n, title, data..., 03] and
	/// a check byte, the sum of the block without its trailer 03; n counts the block
	/// (App/Device/DeviceSession.cs ReadResponse, skipLastChecksumByte). The sessions drop the trailer
	/// and check (Transmit, App/Protocol/DeviceSession.cs:1012-1026; Exchange) and read an item's data
	/// from its offset + 1 (ExtractField), so with the items' offset 2 the data starts after the
	/// parameter. A block whose title is not 09 (acknowledge) is followed by keep-alives that fetch
	/// the rest, each answered with an acknowledge (Transmit :1037-1065; Exchange).
	/// </summary>
	public sealed class KLineEcu
	{
		public string Name;
		public byte Address;
		public byte[] KeyBytes;
		/// <summary>Request (service, parameter) → data, as a function of seconds since start.</summary>
		public Dictionary<int, Func<double, byte[]>> Replies = new Dictionary<int, Func<double, byte[]>>();
		/// <summary>
		/// The fault read's title and data: #2560 reads channels (title AF, App/Protocol/DeviceSession.cs
		/// ParseIndexedInputs, App/Device/DeviceSession.cs ReadBitChannels: group i's stored bits at data
		/// byte 2, 5, .. 29, code i and the bit's number); #2548 status bytes (ParseStatusBytes: data
		/// byte k nonzero gives code 0k). A clear zeroes the data.
		/// </summary>
		public byte[] Faults;
		readonly Stopwatch clock = Stopwatch.StartNew();

		public static readonly List<KLineEcu> Ecus = new List<KLineEcu>
		{
			Obd("SMP-ELM", 0x13, "SMPELM0005", 3, 0),
			Kwp("SMP-ELS", 0x15, "SMPELS0006", 2),
			Kwp("SMP-ELC", 0x16, "SMPELC0007", 4),
			Obd("SMP-MIN", 0x17, "SMPMIN0008", 1, 6),
		};

		// The "obd" items: 09 02 (VIN, the ECU code row), 09 0A, 01 0C, 01 05, 01 0D; one stored
		// fault, code group and bit + 1 (58 data bytes: the reads take bytes up to 2 + 57).
		static KLineEcu Obd(string name, byte address, string code, int group, int bit)
		{
			byte[] faults = new byte[59];
			faults[0] = 0xAF;
			faults[1 + 2 + 3 * group] = (byte)(1 << bit);
			return new KLineEcu
			{
				Name = name,
				Address = address,
				KeyBytes = new byte[] { 0x08, 0x08 },
				Key = 0xF7,
				Faults = faults,
				Replies =
				{
					[0x0902] = t => EcuTable.Ascii(code),
					[0x090A] = t => EcuTable.Ascii(name),
					[0x010C] = t => EcuTable.Word((int)((1200 + 400 * Math.Sin(t * Math.PI / 5)) * 4)),
					[0x0105] = t => new[] { (byte)(40 + Math.Min(90, 20 + t)) },
					[0x010D] = t => new byte[] { 0 },
				},
			};
		}

		// The "kwp" items: 1A 91 (part number, the ECU code row), 1A 94, 21 01 (speed, temperature,
		// voltage); eight status bytes, one stored fault.
		static KLineEcu Kwp(string name, byte address, string code, int fault) => new KLineEcu
		{
			Name = name,
			Address = address,
			KeyBytes = new byte[] { 0x01, 0x8A },
			Key = 0x75,
			StatusBytes = true,
			Faults = new byte[] { 0xFC, 0, 0, 0, 0, 0, 0, 0, 0 }.Select((b, i) => i == fault ? (byte)1 : b).ToArray(),
			Replies =
			{
				[0x1A91] = t => EcuTable.Ascii(code),
				[0x1A94] = t => EcuTable.Ascii("V1.00.00"),
				[0x2101] = t => EcuTable.Word((int)(1200 + 400 * Math.Sin(t * Math.PI / 5))).Concat(new[] { (byte)(40 + Math.Min(90, 20 + t)), (byte)(138 + Math.Sin(t) * 2) }).ToArray(),
			},
		};

		/// <summary>The key the ECU takes: the second key byte inverted (a test may make it want another).</summary>
		public byte Key;

		/// <summary>
		/// A #2548 ECU (faults as status bytes). On the raw cable App.Device.DeviceSession keeps each
		/// block whole, reads one block per request for #2548 (Exchange :1556-1559) and takes every
		/// byte after the title as a status (ReadSwitchStates), so there it sends its blocks
		/// without the trailer 03 (Handle's trailer).
		/// </summary>
		public bool StatusBytes;

		/// <summary>The reply block and check byte to a request, or null when it knows none.</summary>
		public byte[] Handle(byte[] request, bool trailer = true)
		{
			string hex = string.Concat(request.Select(b => b.ToString("X2")));
			if (hex == "2572")
			{
				Faults = Faults.Select((b, i) => i == 0 ? b : (byte)0).ToArray();
			}
			// The key alone: the cable's session writes it after the init frame and reads a block in
			// answer (App/Device/DeviceSession.cs:456-486; never for #2560).
			if (hex == "2564" || hex == "2572" || hex == "4228" || hex == "4232" || request.Length == 1 && request[0] == Key)
			{
				return Frame(new byte[] { 0x09 }, trailer);
			}
			if (hex == "2568")
			{
				return Frame(Faults, trailer);
			}
			if (request.Length < 3 || !Replies.TryGetValue(request[1] << 8 | request[2], out Func<double, byte[]> data))
			{
				return null;
			}
			return Frame(new[] { (byte)(request[1] + 0x40), request[2] }.Concat(data(clock.Elapsed.TotalSeconds)).ToArray(), trailer);
		}

		// The check leaves out the block's last byte, the trailer or else the last data byte
		// (skipLastChecksumByte).
		static byte[] Frame(byte[] body, bool trailer)
		{
			byte[] block = new[] { (byte)(body.Length + (trailer ? 2 : 1)) }.Concat(body).Concat(trailer ? new byte[] { 0x03 } : new byte[0]).ToArray();
			return block.Concat(new[] { (byte)block.Take(block.Length - 1).Sum(b => b) }).ToArray();
		}
	}
}
