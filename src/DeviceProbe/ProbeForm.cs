/*
 * Probes a diagnostic adaptor over a serial port, a TCP socket or a Bluetooth LE GATT link, and
 * shows a running transcript in a fixed dialog. The constructor picks one of three worker routines
 * by interface type and starts it on its own thread. Each worker opens its transport, sends AT
 * commands through SendRaw and reads replies through ReadResponse or ReadMonitor, which route by
 * interface type and by a "B?" port-name prefix. Workers append to logText and clear logDisplayed,
 * and a 200 ms timer copies the text to the text box. BLE replies reach the readers through
 * receivedBuffer, which also serves as their shared lock.
 */
using System;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using System.IO.Ports;
using System.Net.Sockets;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage.Streams;
using System.Text;
using Windows.Devices.Bluetooth.Advertisement;
using System.ComponentModel;
using App.Diagnostics2;
using App.Messages;
using EcuDiagnostics.Support;
using Localization;
using Preferences;
using Resources2;
using Scanning;

namespace DeviceProbe
{
    /// <summary>
    /// Dialog whose fields hold the connection parameters, whichever transport the worker opened,
    /// and the shared transcript state. The constructor starts exactly one worker thread per
    /// instance.
    /// </summary>
    public class ProbeForm : Form
    {
        /// <summary>
        /// Set by the serial branches and by RunSpeedTest, which replaces it when reopening at 1200
        /// baud. It is null on the TCP and BLE paths, which is why steps that can run on any
        /// transport check it for null.
        /// </summary>
        private SerialPort serialPort;

        /// <summary>
        /// Transcript built by the worker thread through string concatenation. It starts null,
        /// which concatenation treats as empty, and OnRefreshTimerTick copies it into the text box.
        /// </summary>
        private string logText;

        /// <summary>
        /// False means logText has changed since it was last shown. Writers clear it after each
        /// append, and the timer sets it before copying.
        /// </summary>
        private bool logDisplayed;

        /// <summary>
        /// Holds a serial port name, a "B?"-prefixed name that selects BLE, or an address for the
        /// TCP types. The TCP parsing skips the first two characters.
        /// </summary>
        private string portName;

        private int baudRate;

        /// <summary>
        /// Chooses the worker in the constructor and the TCP routing in SendRaw, ReadResponse and
        /// ReadMonitor (types 9, 10, 12 and 13). It also selects the extra per-type steps inside
        /// the workers.
        /// </summary>
        private int interfaceType;

        /// <summary>
        /// Opened for types 9, 10 and 12 in ProbeElmInterface and for type 13 in ProbeStnInterface.
        /// Each worker closes it in its finally block.
        /// </summary>
        protected TcpClient tcpClient;

        /// <summary>
        /// Set by the BLE branches. The finally blocks dispose it after the GATT service.
        /// </summary>
        protected BluetoothLEDevice bleDevice;

        /// <summary>
        /// The first service matching the configured UUID. ReadBleResponse and ReadBleMonitor throw
        /// "BLE read error" when it is null.
        /// </summary>
        protected GattDeviceService gattService;

        /// <summary>
        /// The characteristic whose ValueChanged notifications feed receivedBuffer.
        /// </summary>
        protected GattCharacteristic notifyCharacteristic;

        /// <summary>
        /// The characteristic that SendBle writes command bytes to.
        /// </summary>
        protected GattCharacteristic writeCharacteristic;

        /// <summary>
        /// ASCII text received over BLE and not yet consumed. It is also the lock object for every
        /// access in SendBle, the BLE readers and both ValueChanged handlers.
        /// </summary>
        protected StringBuilder receivedBuffer;

        private IContainer components;

        private TextBox outputTextBox;

        private Button okButton;

        /// <summary>
        /// Enabled with a 200 ms interval in InitializeComponent, so the display starts refreshing
        /// as soon as the form is built.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;

        /// <summary>
        /// Type 1 is the raw interface and gets the speed test; 7, 13 and 15 are the STN-type
        /// adaptors; every other type gets the ELM check.
        /// </summary>
        public ProbeForm(string portName, int baudRate, int interfaceType)
        {
            InitializeComponent();
            this.portName = portName;
            this.baudRate = baudRate;
            this.interfaceType = interfaceType;
            // Created before any worker starts, because SendBle, the BLE readers and the
            // notification handlers all lock on it.
            receivedBuffer = new StringBuilder();
            // Each worker runs on its own thread so the blocking serial, socket and GATT calls do
            // not freeze the dialog, and the constructor returns at once. Example: interfaceType
            // 13 goes to ProbeStnInterface and interfaceType 9 goes to ProbeElmInterface.
            if (interfaceType == 1)
            {
                new System.Threading.Thread(RunSpeedTest).Start();
            }
            else if (interfaceType == 7 || interfaceType == 13 || interfaceType == 15)
            {
                new System.Threading.Thread(ProbeStnInterface).Start();
            }
            else
            {
                new System.Threading.Thread(ProbeElmInterface).Start();
            }
        }

        /// <summary>
        /// Opens the transport, resets the adaptor with ATZ and applies the baud switch for types 4
        /// and 11. It then runs a fixed list of configuration commands and appends a verdict based
        /// on which replies contained OK. Any exception ends the probe with its message in the log,
        /// and the finally block closes whatever was opened.
        /// </summary>
        private void ProbeElmInterface()
        {
            // Type 5 waits 4 s here and then another 4 s in the shared type 4/5 step below, so it
            // sleeps 8 s in total before the transport opens.
            if (interfaceType == 5)
            {
                logText = logText + "(*) Open pass-thru during connection phase (for old v9 or v10 interfaces)" + Environment.NewLine;
                logDisplayed = false;
                System.Threading.Thread.Sleep(4000);
            }
            if (interfaceType == 4 || interfaceType == 5)
            {
                logText = logText + "(*) Update USB device to connect in CAN-BUS mode at 250000 baudrate" + Environment.NewLine;
                logDisplayed = false;
                // Runs before the try block, so this method's catch and finally do not cover it.
                DeviceLink2.ConnectSerial(true, portName, baudRate);
                System.Threading.Thread.Sleep(4000);
            }
            try
            {
                // Type 13 never reaches this method because the constructor sends it to
                // ProbeStnInterface. SendRaw and ReadResponse still route all four TCP types to
                // the socket.
                if (interfaceType == 9 || interfaceType == 10 || interfaceType == 12)
                {
                    logText = logText + "(*) Opening NET port : " + Environment.NewLine;
                    logDisplayed = false;
                    tcpClient = new TcpClient();
                    int colon = portName.IndexOf(':');
                    if (colon < 10 || colon > 18)
                    {
                        throw new Exception("Unauthorised IP adress, example: //1.2.3.4:56 or 1.2.3.4:56");
                    }
                    // Connect blocks until the socket connects or throws. The Connected check
                    // covers a return without a live connection.
                    tcpClient.Connect(portName.Substring(2, colon - 2), EcuScanUtilities.ToIntOrZero(portName.Substring(colon + 1)));
                    if (!tcpClient.Connected)
                    {
                        throw new Exception("TCP connect error");
                    }
                    TraceLogger.AppendLog("TCP connected", 0);
                    // Five 100 ms sleeps give the device 500 ms before the first command.
                    for (int i = 0; i < 5; i++)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
                else if (portName.StartsWith("B?"))
                {
                    // The scanner's handler runs on the watcher's callback thread and sets
                    // foundBLEDeviceID, while this thread polls that field.
                    BleNameFilterScanner scanner = new BleNameFilterScanner();
                    logText = logText + "(*) Connecting BLE dongle" + Environment.NewLine;
                    logDisplayed = false;
                    TraceLogger.AppendLog("Start BLE scan for device", 0);
                    scanner.foundBLEDeviceID = "";
                    Windows.Foundation.TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> handler = scanner.OnNameFilteredAdvertisement;
                    BluetoothLEAdvertisementWatcher watcher = new BluetoothLEAdvertisementWatcher();
                    // Active scanning requests scan responses, which can carry the local name the
                    // handler matches on.
                    watcher.ScanningMode = BluetoothLEScanningMode.Active;
                    watcher.Received += handler;
                    watcher.Start();
                    // Polls every 50 ms until a device matches or until the elapsed-milliseconds
                    // clock passes start plus 10000, about 10 s. The watcher is stopped in either
                    // case.
                    long deadline = TraceLogger.ElapsedMillis() + 10000;
                    while (scanner.foundBLEDeviceID == "" && deadline > TraceLogger.ElapsedMillis())
                    {
                        System.Threading.Thread.Sleep(50);
                    }
                    watcher.Stop();
                    if (scanner.foundBLEDeviceID == "")
                    {
                        throw new Exception("BLE dongle not found");
                    }
                    TraceLogger.AppendLog("BLE device found", 0);
                    // The scanner's address string is parsed as hexadecimal into the 64-bit
                    // Bluetooth address. GetResult blocks this worker thread until the WinRT call
                    // finishes.
                    bleDevice = BluetoothLEDevice.FromBluetoothAddressAsync(ulong.Parse(scanner.foundBLEDeviceID, NumberStyles.HexNumber)).AsTask<BluetoothLEDevice>().GetAwaiter()
                        .GetResult();
                    TraceLogger.AppendLog("Connected to BLE device", 0);
                    // Uncached makes the services be read from the device rather than from the
                    // system cache. The service UUID comes from AppSettings.QuinaryName; the STN
                    // probe uses a different setting.
                    GattDeviceServicesResult gattDeviceServicesResult = bleDevice.GetGattServicesForUuidAsync(Guid.Parse(AppSettings.QuinaryName), BluetoothCacheMode.Uncached).AsTask<GattDeviceServicesResult>().GetAwaiter()
                        .GetResult();
                    if (gattDeviceServicesResult.Status == GattCommunicationStatus.Success)
                    {
                        TraceLogger.AppendLog("Found service", 0);
                        // Only the first service returned is used.
                        gattService = gattDeviceServicesResult.Services[0];
                        GattCharacteristicsResult gattCharacteristicsResult = gattService.GetCharacteristicsAsync().AsTask<GattCharacteristicsResult>().GetAwaiter()
                            .GetResult();
                        if (gattCharacteristicsResult.Status == GattCommunicationStatus.Success)
                        {
                            // Each characteristic is compared against both UUIDs independently, so
                            // one characteristic could fill both roles if the two settings hold
                            // the same UUID.
                            foreach (GattCharacteristic characteristic in gattCharacteristicsResult.Characteristics)
                            {
                                if (characteristic.Uuid == Guid.Parse(AppSettings.SenaryName))
                                {
                                    notifyCharacteristic = characteristic;
                                }
                                if (characteristic.Uuid == Guid.Parse(AppSettings.SeptenaryName))
                                {
                                    writeCharacteristic = characteristic;
                                }
                            }
                        }
                        // A missing characteristic is only logged here. The check after this block
                        // throws when the write side is absent.
                        if (writeCharacteristic == null || notifyCharacteristic == null)
                        {
                            TraceLogger.AppendLog("Required characteristic not found", 0);
                        }
                        else
                        {
                            TraceLogger.AppendLog("RX and TX characteristic found", 0);
                        }
                        // Writing Notify to the client configuration descriptor asks the device to
                        // push values. The handler attached on the next line turns those values
                        // into text in receivedBuffer.
                        notifyCharacteristic.WriteClientCharacteristicConfigurationDescriptorWithResultAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify).AsTask<GattWriteResult>().GetAwaiter();
                        notifyCharacteristic.ValueChanged += OnElmValueChanged;
                        // The 500 ms settle wait polls TraceLogger.IsDirty every 100 ms and throws
                        // "CANCELLED" when it is set. The catch below then puts that message in
                        // the log.
                        for (int j = 0; j < 5; j++)
                        {
                            if (TraceLogger.IsDirty)
                            {
                                throw new Exception("CANCELLED");
                            }
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                    // Also reached when the service lookup did not succeed, since gattService then
                    // stays null.
                    if (bleDevice == null || gattService == null || writeCharacteristic == null)
                    {
                        throw new Exception("BLE connexion problem");
                    }
                }
                else
                {
                    logText = logText + "(*) Connecting USB port : " + Environment.NewLine;
                    logDisplayed = false;
                    serialPort = new SerialPort(portName, baudRate, Parity.None, 8, StopBits.One);
                    serialPort.WriteBufferSize = 2;
                    // With a 2 s WriteTimeout, a stalled write throws and ends the probe through
                    // the catch. SendRaw writes one character per call, so the tiny write buffer
                    // is enough.
                    serialPort.WriteTimeout = 2000;
                    // Not set: Mono's SerialPort throws NotImplementedException for ReceivedBytesThreshold, and no DataReceived handler uses it.
                    serialPort.Handshake = Handshake.None;
                    // Both branches set a lone carriage return (character 13), which SendRaw
                    // appends after each command.
                    if (interfaceType == 4 || interfaceType == 5)
                    {
                        serialPort.NewLine = ((char)13).ToString();
                    }
                    else
                    {
                        serialPort.NewLine = "\r";
                    }
                    serialPort.Open();
                    // ReadTimeout is set after Open. Any ReadByte that waits longer than 2 s
                    // throws TimeoutException and ends the probe.
                    serialPort.ReadTimeout = 2000;
                }
                // ATZ is sent and its reply logged on every transport, because ExecuteCommand
                // routes by type and port name.
                ExecuteCommand("ATZ", true);
                // Type 4 only. After ATPPS the reply is read at the old rate, the port switches to
                // 250000 baud, the next line is read at the new rate, and an empty command reads
                // up to the prompt.
                if (interfaceType == 4)
                {
                    serialPort.ReadTimeout = 100;
                    SendRaw("ATPPS");
                    string reply;
                    // Reads single bytes until the reply holds '>' or '?' or reaches 20
                    // characters. A byte that does not arrive within 100 ms throws.
                    for (reply = ((char)serialPort.ReadByte()).ToString() ?? ""; !reply.Contains(">") && !reply.Contains("?") && reply.Length < 20; reply += ((char)serialPort.ReadByte()).ToString())
                    {
                    }
                    serialPort.BaudRate = 250000;
                    serialPort.ReadTimeout = 100;
                    // This read follows the baud change and stops at the first carriage return or
                    // at 20 characters.
                    for (reply = ((char)serialPort.ReadByte()).ToString() ?? ""; !reply.Contains("\r") && reply.Length < 20; reply += ((char)serialPort.ReadByte()).ToString())
                    {
                    }
                    // An empty command sends only the newline. Its reply up to '>' is read but not
                    // logged.
                    ExecuteCommand("", false);
                }
                // Type 11 follows the same pattern as type 4, using ATSI and a switch to 230400
                // baud.
                if (interfaceType == 11)
                {
                    logText = logText + "(*) Update USB device to connect in CAN-BUS mode at 250000 baudrate" + Environment.NewLine + Environment.NewLine;
                    logDisplayed = false;
                    serialPort.ReadTimeout = 100;
                    SendRaw("ATSI");
                    string reply;
                    for (reply = ((char)serialPort.ReadByte()).ToString() ?? ""; !reply.Contains(">") && !reply.Contains("?") && reply.Length < 20; reply += ((char)serialPort.ReadByte()).ToString())
                    {
                    }
                    serialPort.BaudRate = 230400;
                    serialPort.ReadTimeout = 100;
                    for (reply = ((char)serialPort.ReadByte()).ToString() ?? ""; !reply.Contains("\r") && reply.Length < 20; reply += ((char)serialPort.ReadByte()).ToString())
                    {
                    }
                    ExecuteCommand("", false);
                }
                if (serialPort != null)
                {
                    // From here each serial byte may take up to 1 s. The null check lets the TCP
                    // and BLE paths skip this.
                    serialPort.ReadTimeout = 1000;
                }
                // setupOk means every logged setup command below answered with text containing "OK".
                // formatOk means ATL0 and ATS0 did too. hasTrc means the ATDP reply contains " TRC "
                // as a separate word.
                bool setupOk = true;
                bool formatOk = true;
                bool hasTrc = false;
                if (ExecuteCommand("ATDP", true).Contains(" TRC "))
                {
                    hasTrc = true;
                }
                // Each setup command below is logged and counts only by whether its whole reply
                // contains OK. The list always runs to the end, so one failure does not stop the
                // later commands.
                if (!ExecuteCommand("ATRA 18DAF2A3", true).Contains("OK"))
                {
                    setupOk = false;
                }
                if (!ExecuteCommand("ATMA", true).Contains("OK"))
                {
                    setupOk = false;
                }
                if (!ExecuteCommand("ATE1", true).Contains("OK"))
                {
                    setupOk = false;
                }
                if (!ExecuteCommand("ATCFC0", true).Contains("OK"))
                {
                    setupOk = false;
                }
                if (!ExecuteCommand("ATAL", true).Contains("OK"))
                {
                    setupOk = false;
                }
                if (!ExecuteCommand("ATSA3", true).Contains("OK"))
                {
                    setupOk = false;
                }
                if (!ExecuteCommand("ATCAF0", true).Contains("OK"))
                {
                    setupOk = false;
                }
                if (!ExecuteCommand("ATFCSH18DA17F1", true).Contains("OK"))
                {
                    setupOk = false;
                }
                if (!ExecuteCommand("ATFCSD300000", true).Contains("OK"))
                {
                    setupOk = false;
                }
                if (!ExecuteCommand("ATFCSM0", true).Contains("OK"))
                {
                    setupOk = false;
                }
                if (!ExecuteCommand("ATH1", true).Contains("OK"))
                {
                    setupOk = false;
                }
                if (!ExecuteCommand("ATCF18DA", true).Contains("OK"))
                {
                    setupOk = false;
                }
                // ATL0 and ATS0 are sent with logging off, so only their effect on formatOk shows
                // in the transcript.
                if (!ExecuteCommand("ATL0", false).Contains("OK"))
                {
                    formatOk = false;
                }
                if (!ExecuteCommand("ATS0", false).Contains("OK"))
                {
                    formatOk = false;
                }
                // The closing ATZ uses a 100 ms serial timeout and swallows any exception. A reset
                // that never answers therefore cannot replace the verdict with an error message.
                try
                {
                    if (serialPort != null)
                    {
                        serialPort.ReadTimeout = 100;
                    }
                    ExecuteCommand("ATZ", false);
                }
                catch (Exception)
                {
                }
                // hasTrc takes precedence: no verdict line is added. Otherwise both flags give the
                // J2534 text, setupOk alone gives the ELM text, and anything else, including formatOk
                // alone, gives the non-ELM text.
                if (hasTrc)
                {
                    // This branch changes logText only when it is still null, turning it into an
                    // empty string.
                    if (logText == null)
                    {
                        logText = "";
                    }
                }
                else if (setupOk && formatOk)
                {
                    logText = logText + LocalizedTextLoader.GetTextTableValue("(+) J2534 interface is fully compatible with DalmeLia") + Environment.NewLine;
                }
                else if (setupOk)
                {
                    logText = logText + LocalizedTextLoader.GetTextTableValue("(+) ELM interface is fully compatible with DalmeLia") + Environment.NewLine;
                }
                else
                {
                    logText = logText + LocalizedTextLoader.GetTextTableValue("(*) Non ELM interface detected") + Environment.NewLine;
                }
                // Clearing the flag makes the next timer tick show the verdict.
                logDisplayed = false;
            }
            catch (Exception ex)
            {
                // The message is appended so the transcript ends with the cause. Examples are "BLE
                // dongle not found" after a 10 s scan with no match, or the text of a serial read
                // timeout.
                try
                {
                    logText = logText + ex.Message + Environment.NewLine;
                    logDisplayed = false;
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // Each resource is closed in its own try, so a failure closing one does not stop
                // the others. Close errors are only logged.
                if (tcpClient != null && tcpClient.Connected)
                {
                    try
                    {
                        tcpClient.Close();
                    }
                    catch (Exception ex)
                    {
                        TraceLogger.AppendLog("TCP disconnect error: " + ex.Message, 1);
                    }
                }
                if (serialPort != null && serialPort.IsOpen)
                {
                    try
                    {
                        serialPort.Close();
                        TraceLogger.AppendLog("USB serial port disconnected", 1);
                    }
                    catch (Exception ex)
                    {
                        TraceLogger.AppendLog("USB serial port disconnect error: " + ex.Message, 1);
                    }
                }
                if (bleDevice != null)
                {
                    if (gattService != null)
                    {
                        try
                        {
                            // The service's session is disposed before the service, and the
                            // service before the device.
                            gattService.Session.Dispose();
                            gattService.Dispose();
                            TraceLogger.AppendLog("BLE service disconnected", 0);
                        }
                        catch (Exception ex)
                        {
                            TraceLogger.AppendLog("BLE service disconnect error: " + ex.Message, 1);
                        }
                    }
                    try
                    {
                        bleDevice.Dispose();
                        TraceLogger.AppendLog("BLE device disconnected", 0);
                    }
                    catch (Exception ex)
                    {
                        TraceLogger.AppendLog("BLE device disconnect error: " + ex.Message, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the transport for STN-type adaptors and resets them with ATZ. It then sends ATMA,
        /// streams the monitor output into the log and classifies the adaptor by names found in
        /// that output. Error handling and cleanup match ProbeElmInterface.
        /// </summary>
        private void ProbeStnInterface()
        {
            try
            {
                // Only type 13 opens TCP here. Types 7 and 15 use BLE or serial depending on the
                // port name.
                if (interfaceType == 13)
                {
                    tcpClient = new TcpClient();
                    // Uses the same address rule as the ELM probe: the colon must be at index 10
                    // to 18, and the host starts at index 2.
                    int colon = portName.IndexOf(':');
                    if (colon < 10 || colon > 18)
                    {
                        throw new Exception("Unauthorised IP adress, example: //1.2.3.4:56 or 1.2.3.4:56");
                    }
                    // BeginConnect with a 2 s wait on its handle bounds the connect time. Either a
                    // timeout or an unconnected socket throws "TCP connect error".
                    bool completed = tcpClient.BeginConnect(portName.Substring(2, colon - 2), EcuScanUtilities.ToIntOrZero(portName.Substring(colon + 1)), null, null).AsyncWaitHandle.WaitOne(2000);
                    if (!completed || !tcpClient.Connected)
                    {
                        throw new Exception("TCP connect error");
                    }
                    TraceLogger.AppendLog("TCP connected", 0);
                    for (int i = 0; i < 5; i++)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
                else if (portName.StartsWith("B?"))
                {
                    BleSimpleScanner scanner = new BleSimpleScanner();
                    TraceLogger.AppendLog("Start BLE scan for device", 0);
                    scanner.foundBLEDeviceID = "";
                    Windows.Foundation.TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> handler = scanner.OnAdvertisementReceived;
                    BluetoothLEAdvertisementWatcher watcher = new BluetoothLEAdvertisementWatcher();
                    watcher.ScanningMode = BluetoothLEScanningMode.Active;
                    watcher.Received += handler;
                    watcher.Start();
                    // Same 10 s, 50 ms polling scan as in the ELM probe, using the single-prefix
                    // scanner.
                    long deadline = TraceLogger.ElapsedMillis() + 10000;
                    while (scanner.foundBLEDeviceID == "" && deadline > TraceLogger.ElapsedMillis())
                    {
                        System.Threading.Thread.Sleep(50);
                    }
                    watcher.Stop();
                    if (scanner.foundBLEDeviceID == "")
                    {
                        throw new Exception("BLE dongle not found");
                    }
                    TraceLogger.AppendLog("BLE device found", 0);
                    bleDevice = BluetoothLEDevice.FromBluetoothAddressAsync(ulong.Parse(scanner.foundBLEDeviceID, NumberStyles.HexNumber)).AsTask<BluetoothLEDevice>().GetAwaiter()
                        .GetResult();
                    TraceLogger.AppendLog("Connected to BLE device", 0);
                    // The service comes from AppSettings.SecondaryName, and the notify and write
                    // characteristics from TertiaryName and QuaternaryName. The ELM probe uses
                    // QuinaryName, SenaryName and SeptenaryName instead.
                    GattDeviceServicesResult gattDeviceServicesResult = bleDevice.GetGattServicesForUuidAsync(Guid.Parse(AppSettings.SecondaryName), BluetoothCacheMode.Uncached).AsTask<GattDeviceServicesResult>().GetAwaiter()
                        .GetResult();
                    if (gattDeviceServicesResult.Status == GattCommunicationStatus.Success)
                    {
                        TraceLogger.AppendLog("Found service", 0);
                        gattService = gattDeviceServicesResult.Services[0];
                        GattCharacteristicsResult gattCharacteristicsResult = gattService.GetCharacteristicsAsync().AsTask<GattCharacteristicsResult>().GetAwaiter()
                            .GetResult();
                        if (gattCharacteristicsResult.Status == GattCommunicationStatus.Success)
                        {
                            foreach (GattCharacteristic characteristic in gattCharacteristicsResult.Characteristics)
                            {
                                if (characteristic.Uuid == Guid.Parse(AppSettings.TertiaryName))
                                {
                                    notifyCharacteristic = characteristic;
                                }
                                if (characteristic.Uuid == Guid.Parse(AppSettings.QuaternaryName))
                                {
                                    writeCharacteristic = characteristic;
                                }
                            }
                        }
                        if (writeCharacteristic == null || notifyCharacteristic == null)
                        {
                            TraceLogger.AppendLog("Required characteristic not found", 0);
                        }
                        else
                        {
                            TraceLogger.AppendLog("RX and TX characteristic found", 0);
                        }
                        notifyCharacteristic.WriteClientCharacteristicConfigurationDescriptorWithResultAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify).AsTask<GattWriteResult>().GetAwaiter();
                        // OnStnValueChanged appends to the same receivedBuffer as the ELM handler.
                        notifyCharacteristic.ValueChanged += OnStnValueChanged;
                        for (int j = 0; j < 5; j++)
                        {
                            if (TraceLogger.IsDirty)
                            {
                                throw new Exception("CANCELLED");
                            }
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                    if (bleDevice == null || gattService == null || writeCharacteristic == null)
                    {
                        throw new Exception("BLE connexion problem");
                    }
                }
                else
                {
                    // Write and read timeouts are 1 s here, against 2 s in the ELM probe.
                    serialPort = new SerialPort(portName, baudRate, Parity.None, 8, StopBits.One);
                    serialPort.WriteBufferSize = 2;
                    serialPort.WriteTimeout = 1000;
                    // Not set: Mono's SerialPort throws NotImplementedException for ReceivedBytesThreshold, and no DataReceived handler uses it.
                    serialPort.Handshake = Handshake.None;
                    serialPort.NewLine = "\r";
                    serialPort.Open();
                    serialPort.ReadTimeout = 1000;
                }
                // The ATZ reply is read but not logged.
                ExecuteCommand("ATZ", false);
                if (serialPort != null)
                {
                    serialPort.ReadTimeout = 1000;
                }
                string output = "";
                // ATMA is sent without ExecuteCommand because its output is a stream of lines
                // rather than one reply ending at '>'. ReadMonitor logs each line as it arrives.
                SendRaw("ATMA");
                output = ReadMonitor();
                // Output without the tested name gets the generic identification line. Output with
                // it gets a separator, plus an extra J2534 line when one of the listed model names
                // appears.
                if (!output.Contains("OBDLink"))
                {
                    logText = logText + Environment.NewLine + Environment.NewLine + "(*) STNxx Adaptor detected, device identification : ";
                }
                else
                {
                    logText = logText + Environment.NewLine + Environment.NewLine + "(*)  ";
                    if (output.Contains("OBDLink LX") || output.Contains("OBDLink HX") || output.Contains("OBDLink SX") || output.Contains("OBDLink CX") || output.Contains("OBDLink MX+") || output.Contains("OBDLink MX+") || output.Contains("OBDLink EX") || output.Contains("OBDLink MX") || output.Contains("OBDLink SJEYC-N"))
                    {
                        logText = logText + Environment.NewLine + "(*) J2534 Adaptor detected" + Environment.NewLine;
                    }
                }
                logDisplayed = false;
            }
            catch (Exception ex)
            {
                try
                {
                    logText = logText + ex.Message + Environment.NewLine;
                    logDisplayed = false;
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                if (tcpClient != null && tcpClient.Connected)
                {
                    try
                    {
                        tcpClient.Close();
                    }
                    catch (Exception ex)
                    {
                        TraceLogger.AppendLog("TCP disconnect error: " + ex.Message, 1);
                    }
                }
                if (serialPort != null && serialPort.IsOpen)
                {
                    try
                    {
                        serialPort.Close();
                        TraceLogger.AppendLog("USB serial port disconnected", 1);
                    }
                    catch (Exception ex)
                    {
                        TraceLogger.AppendLog("USB serial port disconnect error: " + ex.Message, 1);
                    }
                }
                if (bleDevice != null)
                {
                    if (gattService != null)
                    {
                        try
                        {
                            gattService.Session.Dispose();
                            gattService.Dispose();
                            TraceLogger.AppendLog("BLE service disconnected", 0);
                        }
                        catch (Exception ex)
                        {
                            TraceLogger.AppendLog("BLE service disconnect error: " + ex.Message, 1);
                        }
                    }
                    try
                    {
                        bleDevice.Dispose();
                        TraceLogger.AppendLog("BLE device disconnected", 0);
                    }
                    catch (Exception ex)
                    {
                        TraceLogger.AppendLog("BLE device disconnect error: " + ex.Message, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Measures serial timing on a raw interface. It takes per-byte echo latency at the
        /// configured baud, times a 1 s sleep, then times three reads on the port reopened at 1200
        /// baud. Each figure is appended to the log as it is taken.
        /// </summary>
        private void RunSpeedTest()
        {
            try
            {
                serialPort = new SerialPort(portName, baudRate, Parity.None, 8, StopBits.One);
                serialPort.WriteBufferSize = 2;
                serialPort.WriteTimeout = 2000;
                // Not set: Mono's SerialPort throws NotImplementedException for ReceivedBytesThreshold, and no DataReceived handler uses it.
                serialPort.Handshake = Handshake.None;
                serialPort.Open();
                serialPort.ReadTimeout = 100;
                logText = logText + "Fast interface detection identification : " + Environment.NewLine;
                logText += Environment.NewLine;
                logText = logText + "PC performance during this test:  " + Environment.NewLine;
                logDisplayed = false;
                // Two untimed echoes come first, so the timed loop does not include the first
                // exchange.
                WriteEcho(170);
                WriteEcho(170);
                // minLatency starts at 1000 and maxLatency at 0, so the first sample sets both
                // unless it is 1000 ms or more. Example: samples of 3, 1 and 5 give a minimum of 1
                // and a maximum of 5.
                int minLatency = 1000;
                int maxLatency = 0;
                for (int i = 0; i < 200; i++)
                {
                    int start = TraceLogger.ElapsedMillis();
                    WriteEcho(170);
                    // Each sample spans one write and its one-byte echo. With ReadTimeout at 100,
                    // a missing echo throws and ends the test.
                    int latency = TraceLogger.ElapsedMillis() - start;
                    if (latency < minLatency)
                    {
                        minLatency = latency;
                    }
                    if (latency > maxLatency)
                    {
                        maxLatency = latency;
                    }
                }
                logText = logText + "   Minimum interface latency " + minLatency.ToString() + Environment.NewLine;
                logText = logText + "   Maximum interface latency " + maxLatency.ToString() + Environment.NewLine;
                logText += Environment.NewLine;
                logText += Environment.NewLine;
                logDisplayed = false;
                logText = logText + "Buffer speed test : read 4096 bytes" + Environment.NewLine;
                logText = logText + "   Lower speed buffer test at 115200 baud : " + Environment.NewLine;
                logText += Environment.NewLine;
                logDisplayed = false;
                // Stopwatch.IsHighResolution is only reported here; the timings in this method use
                // TraceLogger.ElapsedMillis.
                if (Stopwatch.IsHighResolution)
                {
                    logText = logText + "   High resolution performance counter available on this PC" + Environment.NewLine;
                }
                else
                {
                    logText = logText + "   *High resolution performance counter is not available on this PC" + Environment.NewLine;
                }
                logText += Environment.NewLine;
                logDisplayed = false;
                int startTime = 0;
                int elapsed = 0;
                logText = logText + "* Low speed flush test - reference receive [4K]  buffer time (250ms max): " + Environment.NewLine;
                logDisplayed = false;
                // The figure reported for this step is the time around a 1000 ms sleep. It
                // therefore shows the sleep length plus any scheduling delay, for example 1000 to
                // 1015.
                System.Threading.Thread.Sleep(50);
                startTime = TraceLogger.ElapsedMillis();
                System.Threading.Thread.Sleep(1000);
                elapsed = TraceLogger.ElapsedMillis() - startTime;
                logText = logText + "      " + elapsed.ToString() + " ms" + Environment.NewLine;
                logText += Environment.NewLine;
                logDisplayed = false;
                // The port is closed and reopened at 1200 baud, and all three timed reads below
                // use this port.
                serialPort.Close();
                logText = logText + "* SERIAL 1200 BAUD : Sync600. On lower baud rates, missing bytes will occur at the hardware level." + Environment.NewLine;
                logDisplayed = false;
                serialPort = new SerialPort(portName, 1200, Parity.None, 8, StopBits.One);
                serialPort.WriteBufferSize = 2;
                serialPort.WriteTimeout = 2000;
                // Not set: Mono's SerialPort throws NotImplementedException for ReceivedBytesThreshold, and no DataReceived handler uses it.
                serialPort.Handshake = Handshake.None;
                serialPort.Open();
                // At 1200 baud with 8 data bits, no parity and one stop bit, a byte takes 10 bit
                // times, about 8.3 ms. The 250 ms ReadTimeout therefore allows a long gap between
                // bytes.
                serialPort.ReadTimeout = 250;
                startTime = TraceLogger.ElapsedMillis();
                serialPort.Write("ATZP");
                // 30 bytes of 10 bits each make 300 bits, which is 250 ms at 1200 baud. The logged
                // value subtracts 2 from the measured span. A byte that does not arrive within 250
                // ms throws and skips the remaining steps.
                for (int j = 0; j < 30; j++)
                {
                    serialPort.ReadByte();
                }
                elapsed = TraceLogger.ElapsedMillis() - startTime - 2;
                logText = logText + "      " + elapsed.ToString() + " ms" + Environment.NewLine;
                logText += Environment.NewLine;
                logDisplayed = false;
                logText = logText + "* SERIAL 9600 BAUD : Sync1200 " + Environment.NewLine;
                logDisplayed = false;
                startTime = TraceLogger.ElapsedMillis();
                serialPort.Write("ATZZ");
                // 90 bytes at the same rate take about 750 ms of line time.
                for (int k = 0; k < 90; k++)
                {
                    serialPort.ReadByte();
                }
                elapsed = TraceLogger.ElapsedMillis() - startTime - 2;
                logText = logText + "      " + elapsed.ToString() + " ms" + Environment.NewLine;
                logText += Environment.NewLine;
                logDisplayed = false;
                logText = logText + "* SERIAL 115200 BAUD : Ted1300 " + Environment.NewLine;
                logDisplayed = false;
                startTime = TraceLogger.ElapsedMillis();
                serialPort.Write("AT@1");
                // 12 bytes take about 100 ms at 1200 baud.
                for (int l = 0; l < 12; l++)
                {
                    serialPort.ReadByte();
                }
                elapsed = TraceLogger.ElapsedMillis() - startTime - 2;
                logText = logText + "      " + elapsed.ToString() + " ms" + Environment.NewLine;
                logText += Environment.NewLine;
                logDisplayed = false;
            }
            catch (Exception ex)
            {
                logText = logText + ex.Message + Environment.NewLine;
                logDisplayed = false;
            }
            finally
            {
                // serialPort may be null if the first SerialPort constructor threw. Any exception
                // from Close is dropped.
                try
                {
                    serialPort.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Sends the command plus a carriage return over the socket, one byte per Send call.
        /// ReadTcpResponse or ReadTcpMonitor reads the reply.
        /// </summary>
        private void SendTcp(string command)
        {
            TraceLogger.AppendLog("Send request..." + command, 0);
            byte[] bytes = Encoding.ASCII.GetBytes(command + "\r");
            byte[] buffer = new byte[1];
            for (int i = 0; i < bytes.Length; i++)
            {
                buffer[0] = bytes[i];
                tcpClient.Client.Send(buffer);
            }
        }

        /// <summary>
        /// Clears any unread BLE text before writing, so the next BLE read sees only data arriving
        /// after this command. The command and its carriage return go in one characteristic write,
        /// and GetResult blocks until that write completes.
        /// </summary>
        private void SendBle(string command)
        {
            TraceLogger.AppendLog("Send request..." + command, 0);
            byte[] bytes = Encoding.ASCII.GetBytes(command + "\r");
            lock (receivedBuffer)
            {
                if (receivedBuffer.Length > 0)
                {
                    TraceLogger.AppendLog("Clearing " + receivedBuffer.ToString() + " remainin bytes in ASCII decoded buffer", 0);
                }
                receivedBuffer.Clear();
            }
            writeCharacteristic.WriteValueWithResultAsync(bytes.AsBuffer()).AsTask<GattWriteResult>().GetAwaiter()
                .GetResult();
        }

        /// <summary>
        /// Writes one byte and reads one back. A different byte only logs an error, while no byte
        /// within ReadTimeout throws TimeoutException to the caller.
        /// </summary>
        private void WriteEcho(byte value)
        {
            serialPort.Write(new byte[1] { value }, 0, 1);
            byte echo = (byte)serialPort.ReadByte();
            if (value != echo)
            {
                logText = logText + "INTERFACE ERROR. Echo not received" + Environment.NewLine;
                logDisplayed = false;
            }
        }

        /// <summary>
        /// Routes by type before port name, so a TCP type with a "B?" port still uses TCP. On
        /// serial the command goes out one character per Write call, followed by NewLine.
        /// </summary>
        private void SendRaw(string command)
        {
            if (interfaceType == 9 || interfaceType == 10 || interfaceType == 12 || interfaceType == 13)
            {
                SendTcp(command);
            }
            else
            {
                if (portName.StartsWith("B?"))
                {
                    SendBle(command);
                    return;
                }
                for (int i = 0; i < command.Length; i++)
                {
                    serialPort.Write(command.Substring(i, 1));
                }
                serialPort.Write(serialPort.NewLine);
            }
        }

        /// <summary>
        /// Sends one command and reads the reply up to the prompt, appending command and reply when
        /// logResponse is set. Example: ExecuteCommand("ATE1", true) logs "Response for[ATE1] :"
        /// and then the reply indented by three spaces.
        /// </summary>
        private string ExecuteCommand(string command, bool logResponse)
        {
            SendRaw(command);
            if (logResponse)
            {
                logText = logText + "Response for[" + command + "] :" + Environment.NewLine;
            }
            logDisplayed = false;
            string result = ReadResponse();
            if (logResponse)
            {
                logText = logText + "   " + result + Environment.NewLine + Environment.NewLine;
            }
            logDisplayed = false;
            return result;
        }

        /// <summary>
        /// Serial reads stop at '&gt;' (62), a zero byte or 1500 characters. Zero bytes are dropped
        /// and the '&gt;' is kept. value starts at 32 only so the loop runs at least once.
        /// </summary>
        private string ReadResponse()
        {
            if (interfaceType == 9 || interfaceType == 10 || interfaceType == 12 || interfaceType == 13)
            {
                return ReadTcpResponse();
            }
            if (portName.StartsWith("B?"))
            {
                return ReadBleResponse();
            }
            string result = "";
            byte value = 32;
            while (value != 62 && value != 0 && result.Length < 1500)
            {
                value = (byte)serialPort.ReadByte();
                if (value != 0)
                {
                    result += ((char)value).ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Collects monitor output line by line. Each completed line, ending in a carriage return,
        /// joins result and is appended to logText with the ATMA echo removed. On serial, any read
        /// exception, including a timeout, ends collection and drops a partial last line.
        /// </summary>
        private string ReadMonitor()
        {
            if (interfaceType == 9 || interfaceType == 10 || interfaceType == 12 || interfaceType == 13)
            {
                return ReadTcpMonitor();
            }
            if (portName.StartsWith("B?"))
            {
                return ReadBleMonitor();
            }
            string result = "";
            string line = "";
            while (!result.EndsWith("STOPPED") && result.Length < 8000)
            {
                try
                {
                    line += ((char)serialPort.ReadByte()).ToString();
                }
                catch (Exception)
                {
                    break;
                }
                if (line.EndsWith("\r"))
                {
                    result += line;
                    logText += line.Replace("ATMA", "");
                    line = "";
                    logDisplayed = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Waits up to 2500 ms for the first byte and up to 2000 ms after each later one, polling
        /// Available every 5 ms. A ReadByte result of -1 is skipped.
        /// </summary>
        private string ReadTcpMonitor()
        {
            string result = "";
            string line = "";
            int value = 0;
            long deadline = TraceLogger.ElapsedMillis() + 2500;
            while (!result.EndsWith("STOPPED") && result.Length < 8000 && deadline > TraceLogger.ElapsedMillis())
            {
                if (tcpClient.Client.Available > 0)
                {
                    value = tcpClient.GetStream().ReadByte();
                    if (value != -1)
                    {
                        line += ((char)value).ToString();
                    }
                    deadline = TraceLogger.ElapsedMillis() + 2000;
                }
                else
                {
                    System.Threading.Thread.Sleep(5);
                }
                if (line.EndsWith("\r"))
                {
                    result += line;
                    logText += line.Replace("ATMA", "");
                    line = "";
                    logDisplayed = false;
                }
            }
            TraceLogger.AppendLog("Read value..." + result, 0);
            return result;
        }

        /// <summary>
        /// Uses the same timing as ReadTcpMonitor but stops once the text ends with '&gt;', keeping
        /// the prompt. A silent device yields whatever arrived before the deadline, which can be an
        /// empty string.
        /// </summary>
        private string ReadTcpResponse()
        {
            string result = "";
            int value = 0;
            long deadline = TraceLogger.ElapsedMillis() + 2500;
            while (!result.EndsWith(">") && deadline > TraceLogger.ElapsedMillis())
            {
                if (tcpClient.Client.Available > 0)
                {
                    value = tcpClient.GetStream().ReadByte();
                    if (value != -1)
                    {
                        result += ((char)value).ToString();
                    }
                    deadline = TraceLogger.ElapsedMillis() + 2000;
                }
                else
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            TraceLogger.AppendLog("Read value..." + result, 0);
            return result;
        }

        /// <summary>
        /// Consumes receivedBuffer one character at a time. It allows 3500 ms for the first
        /// character and 2500 ms after each one, and stops at a trailing '&gt;' or 6000 characters.
        /// </summary>
        private string ReadBleResponse()
        {
            string result = "";
            if (gattService == null)
            {
                throw new Exception("BLE read error");
            }
            long deadline = TraceLogger.ElapsedMillis() + 3500;
            while (!result.EndsWith(">") && deadline > TraceLogger.ElapsedMillis() && result.Length < 6000)
            {
                if (receivedBuffer.Length > 0)
                {
                    // The lock is shared with the ValueChanged handlers, so an append and a
                    // removal never interleave.
                    lock (receivedBuffer)
                    {
                        result += receivedBuffer[0].ToString();
                        receivedBuffer.Remove(0, 1);
                    }
                    deadline = TraceLogger.ElapsedMillis() + 2500;
                }
                else
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            TraceLogger.AppendLog("Read value..." + result, 0);
            return result;
        }

        /// <summary>
        /// BLE form of ReadMonitor, with the same line handling and the 3500 and 2500 ms deadlines,
        /// capped at 8000 characters.
        /// </summary>
        private string ReadBleMonitor()
        {
            string result = "";
            string line = "";
            if (gattService == null)
            {
                throw new Exception("BLE read error");
            }
            long deadline = TraceLogger.ElapsedMillis() + 3500;
            while (!result.EndsWith("STOPPED") && deadline > TraceLogger.ElapsedMillis() && result.Length < 8000)
            {
                if (receivedBuffer.Length > 0)
                {
                    lock (receivedBuffer)
                    {
                        line += receivedBuffer[0].ToString();
                        receivedBuffer.Remove(0, 1);
                    }
                    deadline = TraceLogger.ElapsedMillis() + 2500;
                }
                else
                {
                    System.Threading.Thread.Sleep(5);
                }
                if (line.EndsWith("\r"))
                {
                    result += line;
                    logText += line.Replace("ATMA", "");
                    line = "";
                    logDisplayed = false;
                }
            }
            TraceLogger.AppendLog("Read value..." + result, 0);
            return result;
        }

        /// <summary>
        /// Runs on the UI thread every 200 ms. The flag is set before copying, so a write that
        /// lands during the copy clears it again and shows on the next tick. The caret moves to the
        /// end so the newest text stays visible.
        /// </summary>
        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            if (!logDisplayed)
            {
                logDisplayed = true;
                outputTextBox.Text = logText;
                outputTextBox.SelectionStart = outputTextBox.Text.Length;
                outputTextBox.ScrollToCaret();
            }
        }

        /// <summary>
        /// Left empty; the button's DialogResult.OK is what closes a modally shown dialog.
        /// </summary>
        private void OnOkButtonClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer container, which owns refreshTimer. The transports are closed by
        /// the workers, not here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed dialog: a multiline scrolling text box, the OK button and the 200 ms
        /// refresh timer, which is enabled here and owned by components. The control box is hidden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            outputTextBox = new TextBox();
            okButton = new Button();
            refreshTimer = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            outputTextBox.BorderStyle = BorderStyle.FixedSingle;
            outputTextBox.Location = new Point(14, 15);
            outputTextBox.Margin = new Padding(3, 4, 3, 4);
            outputTextBox.Multiline = true;
            outputTextBox.Name = "textBox1";
            outputTextBox.ScrollBars = ScrollBars.Vertical;
            outputTextBox.Size = new Size(692, 471);
            outputTextBox.TabIndex = 0;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(602, 508);
            okButton.Margin = new Padding(3, 4, 3, 4);
            okButton.Name = "okButton";
            okButton.Size = new Size(104, 34);
            okButton.TabIndex = 2;
            okButton.Tag = "OK";
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += OnOkButtonClick;
            refreshTimer.Enabled = true;
            refreshTimer.Interval = 200;
            refreshTimer.Tick += OnRefreshTimerTick;
            base.AutoScaleDimensions = new SizeF(9f, 20f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoSize = true;
            base.ClientSize = new Size(718, 555);
            ControlBox = false;
            base.Controls.Add(okButton);
            base.Controls.Add(outputTextBox);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Margin = new Padding(3, 4, 3, 4);
            base.Name = "AboutBox1";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "DalmeLia Connexion interface";
            ResumeLayout(performLayout: false);
            PerformLayout();
        }

        /// <summary>
        /// Runs on a WinRT callback thread for each notification. It decodes the value as ASCII and
        /// appends it under the buffer lock for the BLE readers.
        /// </summary>
        private void OnElmValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            lock (receivedBuffer)
            {
                receivedBuffer.Append(Encoding.ASCII.GetString(args.CharacteristicValue.ToArray()));
            }
        }

        /// <summary>
        /// Same as OnElmValueChanged; ProbeStnInterface attaches this one.
        /// </summary>
        private void OnStnValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            lock (receivedBuffer)
            {
                receivedBuffer.Append(Encoding.ASCII.GetString(args.CharacteristicValue.ToArray()));
            }
        }

        /// <summary>
        /// Holds the address from a matching advertisement. The watcher callback writes it and
        /// ProbeElmInterface polls it.
        /// </summary>
        private sealed class BleNameFilterScanner
        {
            public string foundBLEDeviceID;

            /// <summary>
            /// Logs every advertisement's local name and records the sender when the name starts
            /// with either of two prefixes from FeatureFlags.GetString2. A later match overwrites
            /// an earlier one until the watcher stops. The address is formatted with a format
            /// string from the same source and upper-cased, and ProbeElmInterface parses it as
            /// hexadecimal.
            /// </summary>
            internal void OnNameFilteredAdvertisement(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementReceivedEventArgs args)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(80812) + args.Advertisement.LocalName, 0);
                if (args.Advertisement.LocalName.StartsWith(FeatureFlags.GetString2(80816)) || args.Advertisement.LocalName.StartsWith(FeatureFlags.GetString2(80820)))
                {
                    foundBLEDeviceID = args.BluetoothAddress.ToString(FeatureFlags.GetString2(66636)).ToUpper();
                }
            }
        }

        /// <summary>
        /// Like BleNameFilterScanner, but used by ProbeStnInterface and matching a single name
        /// prefix.
        /// </summary>
        private sealed class BleSimpleScanner
        {
            public string foundBLEDeviceID;

            internal void OnAdvertisementReceived(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementReceivedEventArgs args)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(80812) + args.Advertisement.LocalName, 0);
                if (args.Advertisement.LocalName.StartsWith(FeatureFlags.GetString2(67520)))
                {
                    foundBLEDeviceID = args.BluetoothAddress.ToString(FeatureFlags.GetString2(66636)).ToUpper();
                }
            }
        }
    }
}
