using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Net.Sockets;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Threading;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Devices;
using CommandEntry = Sessions2.CommandEntry;
using Reading = Protocol2.Reading;
using ListEntry = ScanForms.ListEntry;
using AppSettings = Preferences.AppSettings;
using FeatureFlags = Resources2.FeatureFlags;
using TraceLogger = App.Diagnostics2.TraceLogger;

namespace Core
{
    /// <summary>
    /// Base of the sessions that reach a control unit through an adapter: the ELM-type line over
    /// a serial port, TCP or Bluetooth LE, the scanners' candidate list, and the factory that
    /// picks the session class for a protocol. Everything else comes from DeviceProtocolBase.
    /// </summary>
    public abstract class SessionBase : Devices.DeviceProtocolBase
    {
        public string ProtocolID { get; set; }
        protected string HeaderId = "";
        protected string InitSequence = "";
        protected List<CommandEntry> ActuatorCommands;
        protected List<Reading> FaultCodes;
        protected List<ListEntry> EcuList;
        protected TcpClient TcpSocket = null;
        protected Windows.Devices.Bluetooth.BluetoothLEDevice BleDevice = null;
        protected Windows.Devices.Bluetooth.GenericAttributeProfile.GattDeviceService BleService = null;
        protected GattCharacteristic BleWriter = null;
        protected StringBuilder ReceiveBuffer = new StringBuilder();
        protected string LineEnding = "";
        protected byte[] ConfigBlock;
        protected string _sTrans = "";
        protected int _tStart;
        protected bool _bReady;
        protected bool WriteSucceeded;

        public event ScanEvents.ScanEventHandler EntryFound;

        protected SessionBase()
        {
        }

        /// <summary>
        /// The shape the main window creates the cable sessions and the module sessions with.
        /// </summary>
        protected SessionBase(byte address, List<CommandEntry> identification, List<CommandEntry> parameters)
        {
            this.Address = address;
            this.ReplyCommands = identification;
            this.Parameters = parameters;
        }

        /// <summary>
        /// Runs RunSession on its own thread. The thread is not a background thread, as the
        /// command threads of StartCommandThread are not.
        /// </summary>
        public void Start()
        {
            new Thread(this.RunSession).Start();
        }

        /// <summary>
        /// The default for the sessions that do not tear down their own link: the teardown of
        /// CommandSession and PortChannel without their flag test. It closes TCP, then Bluetooth
        /// LE, then the serial port.
        /// </summary>
        public override void Disconnect(bool error, bool cancelled)
        {
            // A second call after teardown has begun does nothing.
            if (this.StopRequested)
            {
                return;
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(288) + (error ? FeatureFlags.GetString2(292) : ""), 1);
            if (TraceLogger.IsReady && !cancelled)
            {
                return;
            }
            this.StopRequested = true;
            this.IsConnected = false;
            Thread.Sleep(500);
            if (this.TcpSocket != null && this.TcpSocket.Connected)
            {
                try
                {
                    this.SendCommand(FeatureFlags.GetString2(1388));
                }
                catch (Exception)
                {
                }
                try
                {
                    this.TcpSocket.Close();
                    this.TcpSocket = null;
                }
                catch (Exception ex)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(1392) + ex.Message, 1);
                }
            }
            if (this.BleDevice != null)
            {
                if (this.BleService != null)
                {
                    try
                    {
                        this.SendCommand(FeatureFlags.GetString2(1388));
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        this.BleService.Session.Dispose();
                        this.BleService.Dispose();
                        this.BleService = null;
                        TraceLogger.AppendLog(FeatureFlags.GetString2(1396), 0);
                    }
                    catch (Exception ex)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(1400) + ex.Message, 1);
                    }
                }
                try
                {
                    this.BleDevice.Dispose();
                    this.BleDevice = null;
                    TraceLogger.AppendLog(FeatureFlags.GetString2(1404), 0);
                }
                catch (Exception ex)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(1408) + ex.Message, 1);
                }
            }
            if (this.Port != null && this.Port.IsOpen)
            {
                try
                {
                    this.Port.ReadTimeout = 100;
                    this.Port.WriteTimeout = 200;
                    if (AppSettings.PortIndex() == 4)
                    {
                        this.SendCommand(FeatureFlags.GetString2(1412));
                    }
                    else if (AppSettings.PortIndex() == 11)
                    {
                        this.SendCommand(FeatureFlags.GetString2(1000));
                        Thread.Sleep(50);
                        this.SendCommand(FeatureFlags.GetString2(180));
                    }
                    else
                    {
                        this.SendCommand(FeatureFlags.GetString2(1388));
                    }
                }
                catch (Exception)
                {
                }
                try
                {
                    this.Port.Close();
                    TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
                    this.Port = null;
                }
                catch (Exception ex)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(132) + ex.Message, 1);
                }
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);
            TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
            this.OnDisconnected(cancelled);
        }

        public virtual void ProcessResults(List<Reading> readings, List<CommandEntry> entries)
        {
        }

        /// <summary>
        /// Writes one line to whichever link is open: TCP ends it with LineEnding, and the serial
        /// port with its NewLine.
        /// </summary>
        protected void WriteLine(string text)
        {
            TraceLogger.AppendLog(FeatureFlags.GetString2(480) + text, 0);
            if (AppSettings.IsTaggedCode())
            {
                byte[] bytes = Encoding.ASCII.GetBytes(text + this.LineEnding);
                byte[] buffer = new byte[1];
                for (int i = 0; i < bytes.Length; i++)
                {
                    buffer[0] = bytes[i];
                    this.TcpSocket.Client.Send(buffer);
                }
            }
            else if (AppSettings.IsRawCode())
            {
                // As DeviceLink2.SendGatt: one write of the line and LineEnding; the reply comes
                // notified into ReceiveBuffer.
                this.ReceiveBuffer.Clear();
                this.BleWriter.WriteValueWithResultAsync(Encoding.ASCII.GetBytes(text + this.LineEnding).AsBuffer()).AsTask().GetAwaiter().GetResult();
            }
            else
            {
                for (int i = 0; i < text.Length; i++)
                {
                    this.Port.Write(text.Substring(i, 1));
                }
                this.Port.Write(this.Port.NewLine);
            }
        }

        /// <summary>
        /// Reads until the reply ends with the adapter's prompt (496). TCP and Bluetooth LE wait
        /// 3.5 s for the first character and 2.5 s after each one, as DeviceLink2 does; the serial
        /// port stops at its ReadTimeout.
        /// </summary>
        protected string ReceiveAdapterResponse()
        {
            string text = "";
            if (AppSettings.IsTaggedCode() || AppSettings.IsRawCode())
            {
                long limit = TraceLogger.ElapsedMillis() + 3500;
                while (!text.EndsWith(FeatureFlags.GetString2(496)) && limit > TraceLogger.ElapsedMillis())
                {
                    int next = this.ReadCharacter();
                    if (next != -1)
                    {
                        text += ((char)next).ToString();
                        limit = TraceLogger.ElapsedMillis() + 2500;
                    }
                    else
                    {
                        Thread.Sleep(5);
                    }
                }
            }
            else
            {
                while (!text.EndsWith(FeatureFlags.GetString2(496)))
                {
                    text += ((char)this.Port.ReadByte()).ToString();
                }
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(500) + text, 0);
            return text;
        }

        /// <summary>
        /// Reads one line (up to the 1000 text), as the monitors and scanners read the lines the
        /// adapter streams.
        /// </summary>
        protected string ReadLine()
        {
            if (!AppSettings.IsTaggedCode() && !AppSettings.IsRawCode())
            {
                return this.Port.ReadLine();
            }
            string text = "";
            long limit = TraceLogger.ElapsedMillis() + 3500;
            while (!text.EndsWith(FeatureFlags.GetString2(1000)) && limit > TraceLogger.ElapsedMillis())
            {
                int next = this.ReadCharacter();
                if (next != -1)
                {
                    text += ((char)next).ToString();
                    limit = TraceLogger.ElapsedMillis() + 2500;
                }
                else
                {
                    Thread.Sleep(5);
                }
            }
            return text;
        }

        /// <summary>
        /// Writes one command and returns the adapter's reply. A reply without 484 is only logged.
        /// </summary>
        protected string SendCommand(string command)
        {
            this.WriteLine(command);
            string text = this.ReceiveAdapterResponse();
            if (!text.Contains(FeatureFlags.GetString2(484)))
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(488) + command + FeatureFlags.GetString2(492), 0);
            }
            return text;
        }

        private int ReadCharacter()
        {
            if (AppSettings.IsTaggedCode())
            {
                return this.TcpSocket.Client.Available > 0 ? this.TcpSocket.GetStream().ReadByte() : -1;
            }
            if (this.ReceiveBuffer.Length == 0)
            {
                return -1;
            }
            // The Bluetooth notifications append to ReceiveBuffer on another thread.
            lock (this.ReceiveBuffer)
            {
                char next = this.ReceiveBuffer[0];
                this.ReceiveBuffer.Remove(0, 1);
                return next;
            }
        }

        /// <summary>
        /// Opens the Bluetooth LE adapter whose address DeviceLink2 saved (AppSettings.Code) as
        /// DeviceLink2.ConnectToTarget does: service SecondaryName, whose TertiaryName
        /// characteristic notifies the replies and whose QuaternaryName characteristic takes the
        /// commands.
        /// </summary>
        protected void OpenBluetooth()
        {
            this.BleDevice = BluetoothLEDevice.FromBluetoothAddressAsync(ulong.Parse(AppSettings.Code(), NumberStyles.HexNumber)).AsTask().GetAwaiter().GetResult();
            this.BleService = this.BleDevice.GetGattServicesForUuidAsync(Guid.Parse(AppSettings.SecondaryName), BluetoothCacheMode.Uncached).AsTask().GetAwaiter().GetResult().Services[0];
            foreach (GattCharacteristic characteristic in this.BleService.GetCharacteristicsAsync().AsTask().GetAwaiter().GetResult().Characteristics)
            {
                if (characteristic.Uuid == Guid.Parse(AppSettings.TertiaryName))
                {
                    characteristic.WriteClientCharacteristicConfigurationDescriptorWithResultAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify).AsTask().GetAwaiter().GetResult();
                    characteristic.ValueChanged += (sender, args) => { lock (this.ReceiveBuffer) { this.ReceiveBuffer.Append(Encoding.ASCII.GetString(args.CharacteristicValue.ToArray())); } };
                }
                if (characteristic.Uuid == Guid.Parse(AppSettings.QuaternaryName))
                {
                    this.BleWriter = characteristic;
                }
            }
            this.LineEnding = FeatureFlags.GetString2(1000);
        }

        /// <summary>
        /// Opens the adapter link as the handshake sessions do (TCP in tagged mode, else the
        /// saved serial port) and resets the adapter; the reply must carry 1012. Port stays null
        /// on TCP.
        /// </summary>
        protected void ResetAdapter()
        {
            if (AppSettings.IsTaggedCode())
            {
                this.TcpSocket = new TcpClient();
                this.TcpSocket.Connect(AppSettings.GetCodeKind(), AppSettings.GetCodeNumber());
                if (!this.TcpSocket.Connected)
                {
                    throw new Exception(FeatureFlags.GetString2(4088));
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(4092), 0);
                this.LineEnding = FeatureFlags.GetString2(1000);
            }
            else
            {
                this.Port = new SerialPort(AppSettings.PortName(), AppSettings.BaudRate(), Parity.None, 8, StopBits.One);
                this.Port.WriteBufferSize = 2;
                this.Port.WriteTimeout = 5000;
                // Not set: Mono's SerialPort throws NotImplementedException for ReceivedBytesThreshold, and no DataReceived handler uses it.
                this.Port.Handshake = Handshake.None;
                this.Port.NewLine = FeatureFlags.GetString2(1000);
                this.Port.Open();
                TraceLogger.AppendLog(FeatureFlags.GetString2(172), 1);
                this.Port.ReadTimeout = 3000;
            }
            this.WriteLine(FeatureFlags.GetString2(180));
            if (!this.ReceiveAdapterResponse().Contains(FeatureFlags.GetString2(1012)))
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(1016), 1);
                throw new Exception(FeatureFlags.GetString2(1016));
            }
        }

        /// <summary>
        /// Writes the framed command table (DeviceLink2.BuildFramedPacket) to the adapter as it is
        /// and returns the adapter's reply.
        /// </summary>
        protected string UploadCommandTable(List<byte> table)
        {
            byte[] bytes = table.ToArray();
            if (AppSettings.IsTaggedCode())
            {
                this.TcpSocket.Client.Send(bytes);
            }
            else
            {
                this.Port.Write(bytes, 0, bytes.Length);
            }
            return this.ReceiveAdapterResponse();
        }

        protected void OnEcuFound(ListEntry entry)
        {
            if (this.EntryFound != null)
            {
                this.EntryFound(this, new ScanEvents.ScanEventArgs(entry));
            }
        }

        public byte[] GetCodingData()
        {
            return this.ConfigBlock;
        }

        public void SetCodingData(byte[] data)
        {
            this.ConfigBlock = data;
        }

        public void SetEntries(List<ListEntry> entries)
        {
            this.EcuList = entries;
        }

        public List<Reading> GetFaults()
        {
            return this.FaultCodes;
        }

        /// <summary>
        /// Connects, reads the identification and disconnects, on the caller's thread.
        /// </summary>
        public void Identify()
        {
            // Every state but Live ends after the identification; only ReadFaults and ClearFaults
            // touch the faults.
            this.State = ConnectionState.Identify;
            this.RunSession();
        }

        public void IdentifyWithFaults()
        {
            this.State = ConnectionState.ReadFaults;
            this.RunSession();
        }

        /// <summary>
        /// Connects, clears the fault memory, reads it again into FaultCodes and disconnects, on
        /// the caller's thread. This is not the Reset slot, which works on a running session.
        /// </summary>
        public void ClearFaults()
        {
            this.State = ConnectionState.ClearFaults;
            this.RunSession();
        }

        /// <summary>
        /// The caller must handle null: it means no session class handles this protocol, init
        /// variant and adapter mode. Protocol and init variant are compared as the markers of
        /// their ids; an empty init variant, with which DeviceLink2.DetectDevice asks whether any
        /// class handles the protocol (DeviceLink2.cs:1985, :2031), matches every variant. The
        /// mapping (first match wins):
        /// flag 0 -> CompressedSession, ahead of every mode and name;
        /// 66156 (ECU scan; header 20/16/2308, ModemResetSequence compares it) -> ModemResetSequence;
        /// 66180 (ECU scan; header 2424/2432) -> null, no concrete ModemClientBase exists;
        /// raw cable (PortIndex 1): 0 -> App.Device.DeviceSession, 4 -> SerialProtocolClient
        /// (UNSURE: or SerialRelayBoard; the main window creates both itself);
        /// adapter (PortIndex 2 or 3): 0 -> CompressedSession, 8 and 4 -> null;
        /// 20 with init 3756 -> DefaultSession, or ModemInitializer in special mode B (it compares 3756);
        /// 16 with init 3776 -> FramedSession, or AlternateModemInitializer in special mode B (it
        /// compares 3776; both derive from Core.ArchiveStep);
        /// 20 with init 3936 -> ExtendedSession / ModemInitializerVariantC (UNSURE, by elimination);
        /// 2308 with init 5072 -> VariantSession / ModemInitializerVariantD (UNSURE, by elimination);
        /// anything else (protocol 12 included) -> null.
        /// </summary>
        public static SessionBase Create(string protocol, string header, byte address, List<CommandEntry> identification, List<CommandEntry> parameters, string initSequence, List<CommandEntry> actuators)
        {
            SessionBase session = null;
            if (FeatureFlags.IsEnabled(0))
            {
                session = new App.Sessions.Full.CompressedSession();
            }
            else if (protocol == FeatureFlags.GetString2(66156))
            {
                session = new App.Modem.Profile6.ModemResetSequence();
            }
            else if (AppSettings.PortIndex() == 1)
            {
                if (protocol == FeatureFlags.GetString2(0))
                {
                    session = new App.Device.DeviceSession(address, identification, parameters);
                }
                else if (protocol == FeatureFlags.GetString2(4))
                {
                    session = new App.SerialDevice.SerialProtocolClient(address, identification, parameters);
                }
            }
            else if ((AppSettings.PortIndex() == 2 || AppSettings.PortIndex() == 3) && protocol == FeatureFlags.GetString2(0))
            {
                session = new App.Sessions.Full.CompressedSession();
            }
            else if (protocol == FeatureFlags.GetString2(20) && (initSequence == FeatureFlags.GetString2(3756) || initSequence == ""))
            {
                session = AppSettings.IsSpecialModeB() ? (SessionBase)new App.Modem.Profile1.ModemInitializer() : new App.Sessions.Default.DefaultSession();
            }
            else if (protocol == FeatureFlags.GetString2(16) && (initSequence == FeatureFlags.GetString2(3776) || initSequence == ""))
            {
                session = AppSettings.IsSpecialModeB() ? (SessionBase)new App.Modem.Profile2.AlternateModemInitializer() : new App.Sessions.Framed.FramedSession();
            }
            else if (protocol == FeatureFlags.GetString2(20) && initSequence == FeatureFlags.GetString2(3936))
            {
                session = AppSettings.IsSpecialModeB() ? (SessionBase)new App.Modem.Profile4.ModemInitializerVariantC() : new App.Sessions.Extended.ExtendedSession();
            }
            else if (protocol == FeatureFlags.GetString2(2308) && (initSequence == FeatureFlags.GetString2(5072) || initSequence == ""))
            {
                session = AppSettings.IsSpecialModeB() ? (SessionBase)new App.Modem.Profile5.ModemInitializerVariantD() : new App.Sessions.Variant.VariantSession();
            }
            if (session == null)
            {
                return null;
            }
            session.HeaderId = header;
            session.Address = address;
            session.ReplyCommands = identification;
            session.Parameters = parameters;
            session.InitSequence = initSequence;
            session.ActuatorCommands = actuators;
            return session;
        }
    }
}
