// Stand-in for the Windows Runtime Bluetooth LE API, for running the program under Mono, which
// does not have it: Windows.Devices.Bluetooth, .Advertisement and .GenericAttributeProfile, with
// the WinRT interop pieces the program calls on them (IAsyncOperation and AsTask, IBuffer with
// AsBuffer and ToArray, TypedEventHandler). It holds only the members the program calls, in the
// real namespaces and shapes, written from the program's calls (src/Scanning/DeviceLink2.cs,
// src/DeviceProbe/ProbeForm.cs, and the sessions that hold a device and its service).
//
// Behind it is one Bluetooth adapter, WindowsBluetooth.StandIn.Adapter. While that is null the
// machine has no Bluetooth adapter: a watcher starts and stops and hears nothing,
// FromBluetoothAddressAsync completes with null, and GATT calls complete with
// GattCommunicationStatus.Unreachable, as the real API does when no device answers. A simulated
// adapter implements WindowsBluetooth.IBluetoothAdapter and is set there: SimulatorAdapter.cs,
// which the environment variable BLE_SIMULATOR_PORT gives the machine.

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace WindowsBluetooth
{
	/// <summary>
	/// A Bluetooth adapter behind the stand-in API.
	/// </summary>
	public interface IBluetoothAdapter
	{
		/// <summary>
		/// Starts a scan: each advertisement heard is reported through received(address, local
		/// name), from any thread, until the returned scan is disposed.
		/// </summary>
		IDisposable Scan(Action<ulong, string> received);

		/// <summary>
		/// Whether a device answers at the address.
		/// </summary>
		bool Connect(ulong address);

		/// <summary>
		/// The characteristic UUIDs of a service of the device at the address: none when the
		/// device lacks the service, null when it does not answer.
		/// </summary>
		Guid[] GetCharacteristics(ulong address, Guid service);

		/// <summary>
		/// Writes a value to a characteristic of the device at the address, false when it does not
		/// answer. The device answers through notify(characteristic, value), which raises
		/// ValueChanged on that characteristic of the same service once notifications are on.
		/// </summary>
		bool Write(ulong address, Guid characteristic, byte[] value, Action<Guid, byte[]> notify);

		/// <summary>
		/// Ends the connection to the device at the address (the program disposes the device).
		/// </summary>
		void Disconnect(ulong address);
	}

	public static class StandIn
	{
		/// <summary>
		/// The machine's Bluetooth adapter; null when it has none.
		/// </summary>
		public static IBluetoothAdapter Adapter = SimulatorAdapter.FromEnvironment();

		internal static IAsyncOperation<T> Done<T>(T result)
		{
			return new AsyncOperation<T>(Task.FromResult(result));
		}
	}

	internal sealed class AsyncOperation<T> : IAsyncOperation<T>
	{
		internal readonly Task<T> Task;

		internal AsyncOperation(Task<T> task)
		{
			Task = task;
		}
	}

	internal sealed class ByteBuffer : IBuffer
	{
		internal readonly byte[] Bytes;

		internal ByteBuffer(byte[] bytes)
		{
			Bytes = bytes;
		}
	}
}

namespace Windows.Foundation
{
	public interface IAsyncOperation<TResult>
	{
	}

	public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Storage.Streams
{
	public interface IBuffer
	{
	}
}

namespace System
{
	public static class WindowsRuntimeSystemExtensions
	{
		public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source)
		{
			return ((WindowsBluetooth.AsyncOperation<TResult>)source).Task;
		}
	}
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
	public static class WindowsRuntimeBufferExtensions
	{
		public static IBuffer AsBuffer(this byte[] source)
		{
			return new WindowsBluetooth.ByteBuffer(source);
		}

		public static byte[] ToArray(this IBuffer source)
		{
			return (byte[])((WindowsBluetooth.ByteBuffer)source).Bytes.Clone();
		}
	}
}

namespace Windows.Devices.Bluetooth
{
	using WindowsBluetooth;

	public enum BluetoothCacheMode
	{
		Uncached = 1
	}

	public sealed class BluetoothLEDevice : IDisposable
	{
		internal readonly ulong Address;

		private BluetoothLEDevice(ulong address)
		{
			Address = address;
		}

		public static IAsyncOperation<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress)
		{
			IBluetoothAdapter adapter = StandIn.Adapter;

			return StandIn.Done(adapter != null && adapter.Connect(bluetoothAddress) ? new BluetoothLEDevice(bluetoothAddress) : null);
		}

		public IAsyncOperation<GattDeviceServicesResult> GetGattServicesForUuidAsync(Guid serviceUuid, BluetoothCacheMode cacheMode)
		{
			Guid[] characteristics = StandIn.Adapter?.GetCharacteristics(Address, serviceUuid);

			List<GattDeviceService> services = new List<GattDeviceService>();

			if (characteristics != null && characteristics.Length > 0)
			{
				services.Add(new GattDeviceService(Address, serviceUuid));
			}

			return StandIn.Done(new GattDeviceServicesResult(characteristics == null ? GattCommunicationStatus.Unreachable : GattCommunicationStatus.Success, services));
		}

		public void Dispose()
		{
			StandIn.Adapter?.Disconnect(Address);
		}
	}
}

namespace Windows.Devices.Bluetooth.Advertisement
{
	using WindowsBluetooth;

	public enum BluetoothLEScanningMode
	{
		Active = 1
	}

	public sealed class BluetoothLEAdvertisement
	{
		public string LocalName { get; set; } = "";
	}

	public sealed class BluetoothLEAdvertisementReceivedEventArgs
	{
		internal BluetoothLEAdvertisementReceivedEventArgs(ulong address, string localName)
		{
			BluetoothAddress = address;

			Advertisement = new BluetoothLEAdvertisement { LocalName = localName };
		}

		public BluetoothLEAdvertisement Advertisement { get; }

		public ulong BluetoothAddress { get; }
	}

	public sealed class BluetoothLEAdvertisementWatcher
	{
		private IDisposable scan;

		public BluetoothLEScanningMode ScanningMode { get; set; }

		public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;

		public void Start()
		{
			scan = StandIn.Adapter?.Scan((address, localName) => Received?.Invoke(this, new BluetoothLEAdvertisementReceivedEventArgs(address, localName)));
		}

		public void Stop()
		{
			scan?.Dispose();

			scan = null;
		}
	}
}

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
	using WindowsBluetooth;

	public enum GattCommunicationStatus
	{
		Success = 0,
		Unreachable = 1
	}

	public enum GattClientCharacteristicConfigurationDescriptorValue
	{
		Notify = 1
	}

	public sealed class GattDeviceServicesResult
	{
		internal GattDeviceServicesResult(GattCommunicationStatus status, IReadOnlyList<GattDeviceService> services)
		{
			Status = status;

			Services = services;
		}

		public GattCommunicationStatus Status { get; }

		public IReadOnlyList<GattDeviceService> Services { get; }
	}

	public sealed class GattCharacteristicsResult
	{
		internal GattCharacteristicsResult(GattCommunicationStatus status, IReadOnlyList<GattCharacteristic> characteristics)
		{
			Status = status;

			Characteristics = characteristics;
		}

		public GattCommunicationStatus Status { get; }

		public IReadOnlyList<GattCharacteristic> Characteristics { get; }
	}

	public sealed class GattWriteResult
	{
		internal GattWriteResult(bool written)
		{
			Status = written ? GattCommunicationStatus.Success : GattCommunicationStatus.Unreachable;
		}

		public GattCommunicationStatus Status { get; }
	}

	public sealed class GattSession : IDisposable
	{
		internal GattSession()
		{
		}

		public void Dispose()
		{
		}
	}

	public sealed class GattDeviceService : IDisposable
	{
		internal readonly ulong Address;

		private readonly Guid uuid;

		private List<GattCharacteristic> characteristics = new List<GattCharacteristic>();

		internal GattDeviceService(ulong address, Guid uuid)
		{
			Address = address;

			this.uuid = uuid;
		}

		public GattSession Session { get; } = new GattSession();

		public IAsyncOperation<GattCharacteristicsResult> GetCharacteristicsAsync()
		{
			Guid[] uuids = StandIn.Adapter?.GetCharacteristics(Address, uuid);

			characteristics = new List<GattCharacteristic>();

			foreach (Guid characteristic in uuids ?? new Guid[0])
			{
				characteristics.Add(new GattCharacteristic(this, characteristic));
			}

			return StandIn.Done(new GattCharacteristicsResult(uuids == null ? GattCommunicationStatus.Unreachable : GattCommunicationStatus.Success, characteristics));
		}

		internal void Notify(Guid characteristic, byte[] value)
		{
			foreach (GattCharacteristic gattCharacteristic in characteristics.ToArray())
			{
				if (gattCharacteristic.Uuid == characteristic)
				{
					gattCharacteristic.Notify(value);
				}
			}
		}

		public void Dispose()
		{
		}
	}

	public sealed class GattCharacteristic
	{
		private readonly GattDeviceService service;

		private bool notifying;

		internal GattCharacteristic(GattDeviceService service, Guid uuid)
		{
			this.service = service;

			Uuid = uuid;
		}

		public Guid Uuid { get; }

		public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

		public IAsyncOperation<GattWriteResult> WriteClientCharacteristicConfigurationDescriptorWithResultAsync(GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
		{
			IBluetoothAdapter adapter = StandIn.Adapter;

			notifying = adapter != null && adapter.Connect(service.Address);

			return StandIn.Done(new GattWriteResult(notifying));
		}

		public IAsyncOperation<GattWriteResult> WriteValueWithResultAsync(IBuffer value)
		{
			IBluetoothAdapter adapter = StandIn.Adapter;

			return StandIn.Done(new GattWriteResult(adapter != null && adapter.Write(service.Address, Uuid, ((ByteBuffer)value).Bytes, service.Notify)));
		}

		internal void Notify(byte[] value)
		{
			if (notifying)
			{
				ValueChanged?.Invoke(this, new GattValueChangedEventArgs(new ByteBuffer(value)));
			}
		}
	}

	public sealed class GattValueChangedEventArgs
	{
		internal GattValueChangedEventArgs(IBuffer characteristicValue)
		{
			CharacteristicValue = characteristicValue;
		}

		public IBuffer CharacteristicValue { get; }
	}
}
