// Stand-in Bluetooth LE adapter of this machine, behind the stand-in API of WindowsBluetooth.cs
// (DESIGN.md, "Stand-ins"). Within its reach is one OBD adapter that advertises and whose GATT
// services carry the dialogue of the adapter and car simulator (stubs/Simulator): while a central
// is connected the device holds a TCP connection to the simulator on 127.0.0.1 at the port given
// to it, passes each value written to a write characteristic on, and notifies what comes back on
// the notify characteristic of the same service. The environment variable BLE_SIMULATOR_PORT
// gives the machine this adapter (StandIn.Adapter); tests set StandIn.Adapter themselves.

using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace WindowsBluetooth
{
	public sealed class SimulatorAdapter : IBluetoothAdapter
	{
		public const string PortVariable = "BLE_SIMULATOR_PORT";

		/// <summary>
		/// The device's Bluetooth address (48 bits).
		/// </summary>
		public const ulong DeviceAddress = 0x1A2B3C4D5E6F;

		/// <summary>
		/// The advertised name: the marker of G67520, the prefix ProbeForm.cs:1263 and
		/// DeviceLink2.cs:771 look for; G80816, which DeviceLink2.cs:1355, :2080 and
		/// ProbeForm.cs:1246 look for, has the same marker (data/marker-forms.tsv).
		/// </summary>
		public const string DeviceName = "#67520";

		/// <summary>
		/// Each service's UUID, its notify characteristic's and its write characteristic's, as
		/// the program's settings name them (AppSettings.SecondaryName to SeptenaryName, each the
		/// UUID of its place in that list): SecondaryName, TertiaryName, QuaternaryName
		/// (DeviceLink2.cs:433-459, :2621-2642, ProbeForm.cs:537-555) and QuinaryName, SenaryName,
		/// SeptenaryName (DeviceLink2.cs:1093-1118, ProbeForm.cs:184-203).
		/// </summary>
		static readonly Guid[][] Services =
		{
			new[] { Uuid(1), Uuid(2), Uuid(3) },
			new[] { Uuid(4), Uuid(5), Uuid(6) },
		};

		readonly int port;

		readonly object gate = new object();

		/// <summary>
		/// The device's connection to the simulator while a central is connected.
		/// </summary>
		TcpClient link;

		Action<Guid, byte[]> notify;

		Guid notifyCharacteristic;

		public SimulatorAdapter(int port)
		{
			this.port = port;
		}

		/// <summary>
		/// The adapter BLE_SIMULATOR_PORT names; null (no adapter) when it is not set.
		/// </summary>
		public static SimulatorAdapter FromEnvironment()
		{
			string value = Environment.GetEnvironmentVariable(PortVariable);

			return string.IsNullOrEmpty(value) ? null : new SimulatorAdapter(int.Parse(value));
		}

		static Guid Uuid(int place)
		{
			return Guid.Parse("00000000-0000-0000-0000-" + place.ToString("D12"));
		}

		/// <summary>
		/// The device advertises every 100 ms.
		/// </summary>
		public IDisposable Scan(Action<ulong, string> received)
		{
			return new Timer(state => received(DeviceAddress, DeviceName), null, 100, 100);
		}

		/// <summary>
		/// Connects to the device, which then connects to the simulator; a device whose simulator
		/// does not answer cannot be connected.
		/// </summary>
		public bool Connect(ulong address)
		{
			lock (gate)
			{
				if (address != DeviceAddress)
				{
					return false;
				}

				if (link == null)
				{
					try
					{
						link = new TcpClient("127.0.0.1", port);
					}
					catch (SocketException)
					{
						return false;
					}

					new Thread(Forward) { IsBackground = true, Name = "ble-stand-in" }.Start(link);
				}

				return true;
			}
		}

		public Guid[] GetCharacteristics(ulong address, Guid service)
		{
			lock (gate)
			{
				if (address != DeviceAddress || link == null)
				{
					return null;
				}
			}

			Guid[] found = Services.FirstOrDefault(s => s[0] == service);

			return found == null ? new Guid[0] : new[] { found[1], found[2] };
		}

		public bool Write(ulong address, Guid characteristic, byte[] value, Action<Guid, byte[]> notify)
		{
			Guid[] service = Services.FirstOrDefault(s => s[2] == characteristic);

			lock (gate)
			{
				if (address != DeviceAddress || link == null || service == null)
				{
					return false;
				}

				this.notify = notify;

				notifyCharacteristic = service[1];

				try
				{
					link.GetStream().Write(value, 0, value.Length);
				}
				catch (IOException)
				{
					return false;
				}

				return true;
			}
		}

		public void Disconnect(ulong address)
		{
			lock (gate)
			{
				if (address == DeviceAddress && link != null)
				{
					link.Close();

					link = null;

					notify = null;
				}
			}
		}

		/// <summary>
		/// Notifies what the simulator sends, at most 20 bytes a notification (the default
		/// Bluetooth LE payload), until the connection ends.
		/// </summary>
		void Forward(object state)
		{
			TcpClient client = (TcpClient)state;

			byte[] buffer = new byte[20];

			try
			{
				int count;

				while ((count = client.GetStream().Read(buffer, 0, buffer.Length)) > 0)
				{
					Action<Guid, byte[]> target;

					Guid characteristic;

					lock (gate)
					{
						target = notify;

						characteristic = notifyCharacteristic;
					}

					target?.Invoke(characteristic, buffer.Take(count).ToArray());
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			catch (InvalidOperationException)
			{
			}

			lock (gate)
			{
				if (link == client)
				{
					link = null;
				}
			}
		}
	}
}
