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
	/// A protocol 0 sample ECU (data/make_sample.py: SMP-ELM, SMP-ELS, SMP-ELC, SMP-MIN) on the
	/// K-line behind the table adapter. It answers the adapter's 5-baud init with its two key bytes
	/// and takes the inverted second one as the key (CompressedSession.cs:315-345). A request is
	/// [length, service, parameter...] (the items' frames, the length byte first); the reply is
	/// [length, service + 0x40, parameter, data..., checksum]: App/Protocol/DeviceSession.cs drops the
	/// last byte (Transmit, :1016-1030) and reads an item's data from its offset + 1
	/// (ExtractField, :1098), so with the items' offset 2 the data starts after the parameter.
	/// A reply of 6 bytes or more is a block the session asks the rest of with its keep-alive
	/// request until a block with 09 (acknowledge) as its second byte (:1037-1065).
	/// </summary>
	public sealed class KLineEcu
	{
		public string Name;
		public byte Address;
		public byte[] KeyBytes;
		/// <summary>Request (service, parameter) → data, as a function of seconds since start.</summary>
		public Dictionary<int, Func<double, byte[]>> Replies = new Dictionary<int, Func<double, byte[]>>();
		readonly Stopwatch clock = Stopwatch.StartNew();

		public static readonly List<KLineEcu> Ecus = new List<KLineEcu>
		{
			Obd("SMP-ELM", 0x13, "SMPELM0005"),
			Kwp("SMP-ELS", 0x15, "SMPELS0006"),
			Kwp("SMP-ELC", 0x16, "SMPELC0007"),
			Obd("SMP-MIN", 0x17, "SMPMIN0008"),
		};

		// The "obd" items: 09 02 (VIN, the ECU code row), 09 0A, 01 0C, 01 05, 01 0D.
		static KLineEcu Obd(string name, byte address, string code) => new KLineEcu
		{
			Name = name,
			Address = address,
			KeyBytes = new byte[] { 0x08, 0x08 },
			Key = 0xF7,
			Replies =
			{
				[0x0902] = t => EcuTable.Ascii(code),
				[0x090A] = t => EcuTable.Ascii(name),
				[0x010C] = t => EcuTable.Word((int)((1200 + 400 * Math.Sin(t * Math.PI / 5)) * 4)),
				[0x0105] = t => new[] { (byte)(40 + Math.Min(90, 20 + t)) },
				[0x010D] = t => new byte[] { 0 },
			},
		};

		// The "kwp" items: 1A 91 (part number, the ECU code row), 1A 94, 21 01 (speed, temperature, voltage).
		static KLineEcu Kwp(string name, byte address, string code) => new KLineEcu
		{
			Name = name,
			Address = address,
			KeyBytes = new byte[] { 0x01, 0x8A },
			Key = 0x75,
			Replies =
			{
				[0x1A91] = t => EcuTable.Ascii(code),
				[0x1A94] = t => EcuTable.Ascii("V1.00.00"),
				[0x2101] = t => EcuTable.Word((int)(1200 + 400 * Math.Sin(t * Math.PI / 5))).Concat(new[] { (byte)(40 + Math.Min(90, 20 + t)), (byte)(138 + Math.Sin(t) * 2) }).ToArray(),
			},
		};

		/// <summary>The key the ECU takes: the second key byte inverted (a test may make it want another).</summary>
		public byte Key;

		/// <summary>The reply block to a request (length byte first, no checksum), or null when it knows none.</summary>
		public byte[] Handle(byte[] request)
		{
			if (request.Length == 2 && request[1] == 0x09)
			{
				return Frame(new byte[] { 0x09 });
			}
			if (request.Length < 3 || !Replies.TryGetValue(request[1] << 8 | request[2], out Func<double, byte[]> data))
			{
				return null;
			}
			return Frame(new[] { (byte)(request[1] + 0x40), request[2] }.Concat(data(clock.Elapsed.TotalSeconds)).ToArray());
		}

		static byte[] Frame(byte[] body)
		{
			byte[] frame = new[] { (byte)body.Length }.Concat(body).ToArray();
			return frame.Concat(new[] { (byte)frame.Sum(b => b) }).ToArray();
		}
	}
}
