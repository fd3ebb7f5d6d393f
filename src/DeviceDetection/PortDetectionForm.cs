/*
 * Scans the machine for diagnostic adapters and shows the progress in a dialog. The constructor
 * starts DetectDevices on a worker thread. The worker gathers serial port names from a WMI query
 * and from matching files in the working directory, tries a network adapter on TCP port 35000,
 * then opens each serial port at several baud rates and classifies the replies to text commands.
 * The worker and the UI share state only through fields: the worker appends to logText and updates
 * progressValue, statusText, finished and the result lists, and refreshTimer_Tick copies these
 * into the controls every 300 ms. Closing the form sets cancelRequested and waits up to about two
 * seconds for the worker to set finished; afterwards a caller reads resultKinds, resultPorts and
 * resultBaudRates, where one index describes one detected device.
 */
using Preferences;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EcuDiagnostics.Support;
using Localization;
using App.Messages;
using App.Diagnostics2;
using Resources2;

namespace DeviceDetection
{
    public class PortDetectionForm : Form
    {
        /// <summary>
        /// Reassigned to a new port object for every open attempt; only the worker thread uses it,
        /// and the finally block of each attempt closes it if it is open.
        /// </summary>
        private System.IO.Ports.SerialPort serialPort;
        /// <summary>
        /// Used only by the TCP probe in DetectDevices; SendTcpCommand and ReadTcpResponse expect
        /// it to be connected already.
        /// </summary>
        protected TcpClient tcpClient;
        /// <summary>
        /// Whole text shown in logTextBox. The worker appends to it, and the timer copies it into
        /// the text box whenever logDisplayed is false.
        /// </summary>
        private string logText;
        /// <summary>
        /// Dirty flag for logText: every writer sets it false and refreshTimer_Tick sets it true
        /// after copying, so a tick copies the text at most once no matter how many lines were
        /// added.
        /// </summary>
        private bool logDisplayed;
        /// <summary>
        /// Counts finished probe steps. The worker sets it to 9999 at the end, and the timer shows
        /// anything above the bar's Maximum as Maximum.
        /// </summary>
        private int progressValue;
        /// <summary>
        /// Planned step count: 100 at start, then ports × rates + 2 in DetectDevices, for example 3
        /// ports give 3 × 4 + 2 = 14.
        /// </summary>
        private int progressMaximum;
        /// <summary>
        /// Set by FormClosing. The worker checks it at fixed points and inside its waits, then sets
        /// finished and returns.
        /// </summary>
        private bool cancelRequested;
        /// <summary>
        /// Set by the worker when it returns early or completes; it enables the OK button and ends
        /// the closing wait in FormClosing.
        /// </summary>
        private bool finished;
        /// <summary>
        /// Text the timer puts in statusLabel unless a cancel is pending.
        /// </summary>
        private string statusText;
        /// <summary>
        /// Kind code for each detected device, also used as the index into AppSettings.Options for
        /// the name shown in the log. The same index in resultPorts and resultBaudRates belongs to
        /// the same device.
        /// </summary>
        public List<int> resultKinds;
        /// <summary>
        /// Port name for each entry of resultKinds; TCP results store a fixed StringTable text here
        /// instead of a serial port name.
        /// </summary>
        public List<string> resultPorts;
        /// <summary>
        /// Baud rate for each entry. It is 9600 for TCP and echo-probe results, otherwise the last
        /// rate at which the port gave a recognised reply.
        /// </summary>
        public List<int> resultBaudRates;
        /// <summary>
        /// The probe loop reads the index n, not only the rate: n == 0 gets 1000 ms timeouts and n
        /// == 3 triggers the echo probe. Reordering the array changes behaviour, not just the order
        /// of tries.
        /// </summary>
        private int[] baudRates;
        /// <summary>
        /// Raw port names from WMI and the directory scan. Entries are blanked to "" once copied
        /// into comPorts, so they cannot match a second number.
        /// </summary>
        private List<string> portCandidates;
        /// <summary>
        /// Parallel to portCandidates: the full caption or file name each candidate came from.
        /// </summary>
        private List<string> portDescriptions;
        /// <summary>
        /// Port names kept by the numbering pass, added from the highest number down. The probe
        /// loop walks it backwards, so ports are tried from the lowest number up.
        /// </summary>
        private List<string> comPorts;
        /// <summary>
        /// Parallel to comPorts. Its lowercased text decides isDti and it is shown in the status
        /// text while that port is probed.
        /// </summary>
        private List<string> comDescriptions;
        /// <summary>
        /// Designer container that owns refreshTimer, so Dispose releases the timer through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TextBox logTextBox;
        /// <summary>
        /// Ticks every 300 ms on the UI thread. It is the only path by which worker state reaches
        /// the controls.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;
        private ProgressBar progressBar;
        private Label statusLabel;
        private Button cancelButton;
        /// <summary>
        /// Enabled by the timer once detection has finished or at least one result exists.
        /// </summary>
        private Button okButton;
        /// <summary>
        /// The rates are those DeviceLink2 tries (115200, 38400, 9600), and index 3 is its byte
        /// echo check at 38400.
        /// </summary>
        public PortDetectionForm()
        {
            // InitializeComponent runs first, so the controls and the timer exist before the
            // worker starts writing the shared fields.
            this.InitializeComponent();
            // All lists are created before the thread starts at the end of the constructor,
            // because the worker adds to them as soon as it runs.
            this.resultKinds = new List<int>();
            this.resultPorts = new List<string>();
            this.resultBaudRates = new List<int>();
            this.baudRates = new int[] { 115200, 38400, 9600, 38400 };
            this.portCandidates = new List<string>();
            this.portDescriptions = new List<string>();
            this.comPorts = new List<string>();
            this.comDescriptions = new List<string>();
            // A new Thread defaults to IsBackground false, so while the worker is still blocked on
            // a port it keeps the process alive after the form has closed, until it returns.
            new Thread(new ThreadStart(this.DetectDevices)).Start();
        }
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which sets cancelRequested and waits for the worker. The
            // button's DialogResult is also set to Cancel in InitializeComponent.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
        private void SendCommandAndLog(string command)
        {
            // Sends one command over the serial port and appends the command and the reply to the
            // visible log, each with a localized label; the reply is followed by a blank line. A
            // timeout in ReadSerialResponse propagates to the caller before the reply line is
            // written.
            this.SendSerialCommand(command);
            this.logText = this.logText + StringTable.GetString(107346) + command + Environment.NewLine;
            string response = this.ReadSerialResponse();
            this.logText = this.logText + StringTable.GetString(107368) + response + Environment.NewLine + Environment.NewLine;
            this.logDisplayed = false;
        }
        private void SendTcpCommand(string command)
        {
            // Logs the command, then encodes it as ASCII with the same GetString2(1000) terminator
            // the serial code uses as NewLine. Encoding.ASCII turns characters outside ASCII into
            // '?'.
            TraceLogger.AppendLog(StringTable.GetString(107329) + command, 0);
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(command + FeatureFlags.GetString2(1000));
            byte[] buffer = new byte[1];
            for (int i = 0; i < bytes.Length; i++)
            {
                buffer[0] = bytes[i];
                // Each byte goes out in its own Send call, like the one-character writes in
                // SendSerialCommand.
                this.tcpClient.Client.Send(buffer);
            }
        }
        private void SendSerialCommand(string command)
        {
            // Input left over from an earlier exchange is discarded first, so the next
            // ReadSerialResponse sees only the reply to this command. Mono's ReadExisting waits
            // ReadTimeout and throws when nothing is buffered, so the buffer is discarded instead.
            this.serialPort.DiscardInBuffer();
            // Writes one character per Write call, then the NewLine terminator. An empty command
            // therefore sends only the terminator; the probe sends one first and drops its reply.
            for (int i = 0; i < command.Length; i++)
            {
                this.serialPort.Write(command.Substring(i, 1));
            }
            this.serialPort.Write(this.serialPort.NewLine);
            // The log entry is written only after all writes succeed; a WriteTimeout exception
            // skips it and goes to the caller's catch.
            TraceLogger.AppendLog(StringTable.GetString(107297) + command, 0);
        }
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            // Runs on the UI thread and is the only place that moves worker state into the
            // controls. The whole body is gated on FeatureFlags.IsEnabled(1856).
            if (FeatureFlags.IsEnabled(1856))
            {
                // Copies the log only after a writer has cleared logDisplayed, then moves the
                // caret to the end so the newest lines scroll into view.
                if (!this.logDisplayed)
                {
                    this.logDisplayed = true;
                    this.logTextBox.Text = this.logText;
                    this.logTextBox.SelectionStart = this.logTextBox.Text.Length;
                    this.logTextBox.ScrollToCaret();
                }
                // Takes progressMaximum only while the bar's Maximum is exactly 1, so this branch
                // changes it at most once.
                if (this.progressBar.Maximum == 1 && this.progressMaximum > 1)
                {
                    this.progressBar.Maximum = this.progressMaximum;
                }
                // Clamps the value to the bar's range. Example: Maximum 14 and progressValue 9999
                // give Value 14, a full bar.
                if (this.progressValue <= this.progressBar.Maximum)
                {
                    this.progressBar.Value = this.progressValue;
                }
                else
                {
                    this.progressBar.Value = this.progressBar.Maximum;
                }
                // While a cancel is pending and the worker has not returned, a fixed localized
                // string replaces statusText. Otherwise the label is reassigned only when its text
                // differs.
                if (this.cancelRequested && !this.finished)
                {
                    this.statusLabel.Text = StringTable.GetString(107267);
                }
                else if (this.statusLabel.Text != this.statusText)
                {
                    this.statusLabel.Text = this.statusText;
                }
                // OK becomes available as soon as one device is found, even while detection goes
                // on, or when detection ends with nothing found.
                if (this.finished || this.resultKinds.Count > 0)
                {
                    if (!this.okButton.Enabled)
                    {
                        this.okButton.Enabled = true;
                    }
                }
            }
        }
        private void DetectDevices()
        {
            // Worker-thread body: enumerate ports, probe the TCP adapter, then probe each serial
            // port at each rate and record hits in the result lists. It runs only when
            // FeatureFlags.IsEnabled(1860) is true; otherwise it returns without setting finished,
            // and FormClosing then waits the full two seconds.
            if (FeatureFlags.IsEnabled(1860))
            {
                try
                {
                    TraceLogger.AppendLog(StringTable.GetString(105719), 0);
                    this.AppendLine(StringTable.GetString(105752));
                    this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66092)));
                    this.AppendLine("");
                    // Provisional maximum until the number of ports is known after the numbering
                    // pass.
                    this.progressMaximum = 100;
                    this.progressValue = 0;
                    // Errors from the WMI query are swallowed, so the directory scan and the TCP
                    // probe still run when it fails.
                    try
                    {
                        ManagementObjectCollection managementObjectCollection;
                        // The searcher is disposed right after Get. The returned collection is
                        // kept, enumerated, and disposed separately after the loop.
                        using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(StringTable.GetString(105762)))
                        {
                            managementObjectCollection = managementObjectSearcher.Get();
                        }
                        foreach (ManagementBaseObject managementBaseObject in managementObjectCollection)
                        {
                            string caption = (string)managementBaseObject.GetPropertyValue(StringTable.GetString(105795));
                            // Keeps the caption from the last occurrence of a StringTable marker
                            // and strips two GetString2 strings. If the marker is absent,
                            // LastIndexOf returns -1, Substring throws, and the empty catch ends
                            // the enumeration of the remaining devices.
                            string candidate = caption.Substring(caption.LastIndexOf(StringTable.GetString(105809))).Replace(FeatureFlags.GetString2(4740), string.Empty).Replace(FeatureFlags.GetString2(4588), string.Empty);
                            TraceLogger.AppendLog(StringTable.GetString(105824) + caption + FeatureFlags.GetString2(66096) + (string)managementBaseObject.GetPropertyValue(StringTable.GetString(105836)), 0);
                            // Tries numbers from 500 down so the longest number wins: text
                            // containing the GetString2(4744) prefix plus 12 becomes prefix + 12,
                            // not prefix + 1, because 12 is tried first. Text with no number from
                            // 1 to 500 stays unchanged and never matches the numbering pass.
                            for (int i = 500; i > 0; i--)
                            {
                                if (candidate.Contains(FeatureFlags.GetString2(4744) + i.ToString()))
                                {
                                    candidate = FeatureFlags.GetString2(4744) + i.ToString();
                                    break;
                                }
                            }
                            // Both lists grow together, so index j links a normalised name to the
                            // caption it came from.
                            this.portCandidates.Add(candidate);
                            this.portDescriptions.Add(caption);
                        }
                        managementObjectCollection.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                    // Mono has no WMI (the query above throws): the ports this code names,
                    // GetString2(4744) + number, are the files of that name in the working
                    // directory (the simulator's pseudo-terminal, README).
                    foreach (string file in Directory.GetFiles(".", FeatureFlags.GetString2(4744) + "*"))
                    {
                        // Directory matches are added after the WMI entries, so when both give the
                        // same number the numbering pass keeps the WMI entry and its caption.
                        this.portCandidates.Add(Path.GetFileName(file));
                        this.portDescriptions.Add(Path.GetFileName(file));
                    }
                    // A cancel point. Each one sets finished before returning, so FormClosing can
                    // stop waiting.
                    if (this.cancelRequested)
                    {
                        this.finished = true;
                        return;
                    }
                    // Builds comPorts from 500 down. For each number only the first candidate that
                    // starts with prefix + number is taken, then blanked, so a port found twice is
                    // added once. The descending order also stops prefix + 1 from claiming a
                    // candidate for prefix + 12, because that one is already blank when 1 is
                    // tried.
                    for (int i = 500; i > 0; i--)
                    {
                        for (int j = 0; j < this.portCandidates.Count; j++)
                        {
                            if (this.portCandidates[j].StartsWith(FeatureFlags.GetString2(4744) + i.ToString()))
                            {
                                this.comPorts.Add(FeatureFlags.GetString2(4744) + i.ToString());
                                this.comDescriptions.Add(this.portDescriptions[j]);
                                this.portCandidates[j] = "";
                                break;
                            }
                        }
                    }
                    // Example: 3 ports give 3 × 4 + 2 = 14 steps. The worker's increments reach 1
                    // + 12 = 13 before it sets 9999 at the end.
                    this.progressMaximum = this.comPorts.Count * this.baudRates.Length + 2;
                    if (this.cancelRequested)
                    {
                        this.finished = true;
                        return;
                    }
                    // Probes a network adapter at a fixed host on TCP port 35000. Any failure
                    // here, including no listener, ends in the empty catch, and detection moves on
                    // to the serial ports.
                    try
                    {
                        TraceLogger.AppendLog(StringTable.GetString(105849), 0);
                        this.statusText = string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66100)), StringTable.GetString(105884));
                        this.tcpClient = new TcpClient();
                        // Waits at most 2000 ms for the asynchronous connect. The wait handle is
                        // also signalled when the connect fails, so Connected is checked too;
                        // either failure throws into the catch.
                        if (!this.tcpClient.BeginConnect(FeatureFlags.GetString2(4508), 35000, null, null).AsyncWaitHandle.WaitOne(2000) || !this.tcpClient.Connected)
                        {
                            throw new Exception(StringTable.GetString(105906));
                        }
                        TraceLogger.AppendLog(StringTable.GetString(105942), 0);
                        string response;
                        // Five 100 ms sleeps give a 500 ms pause after connecting, before the
                        // first command.
                        for (int i = 0; i < 5; i++)
                        {
                            Thread.Sleep(100);
                        }
                        // The same two-command identification as the serial probe: the first reply
                        // and the version reply choose between the standard branch, the version
                        // branch, or no result.
                        this.SendTcpCommand(FeatureFlags.GetString2(4052));
                        response = this.ReadTcpResponse();
                        this.SendTcpCommand(FeatureFlags.GetString2(4536));
                        string versionResponse = this.ReadTcpResponse();
                        // Standard means the first reply contains one of two marker texts, the
                        // version reply lacks the version marker, and the first reply lacks an
                        // excluding text. A version reply containing GetString2(4540) therefore
                        // always goes to the second branch.
                        bool isStandardAdapter = (response.Contains(StringTable.GetString(105963)) || response.Contains(FeatureFlags.GetString2(4468)))
                            && !versionResponse.Contains(FeatureFlags.GetString2(4540)) && !response.Contains(StringTable.GetString(106003));
                        if (isStandardAdapter)
                        {
                            TraceLogger.AppendLog(StringTable.GetString(106026), 0);
                            bool initFailed = false;
                            this.SendTcpCommand(FeatureFlags.GetString2(180));
                            response = this.ReadTcpResponse();
                            // Only the middle command is timed: elapsed is the span in ms, from
                            // TraceLogger.ElapsedMillis, across its send and its reply.
                            int startTime = TraceLogger.ElapsedMillis();
                            this.SendTcpCommand(StringTable.GetString(106028));
                            response = this.ReadTcpResponse();
                            int endTime = TraceLogger.ElapsedMillis();
                            // A reply to either init command that lacks the GetString2(484) text
                            // sets initFailed. The device is still recorded, with an extra warning
                            // line.
                            if (!response.Contains(FeatureFlags.GetString2(484)))
                            {
                                initFailed = true;
                            }
                            this.SendTcpCommand(StringTable.GetString(106031));
                            response = this.ReadTcpResponse();
                            if (!response.Contains(FeatureFlags.GetString2(484)))
                            {
                                initFailed = true;
                            }
                            int elapsed = endTime - startTime;
                            TraceLogger.AppendLog(StringTable.GetString(106067) + elapsed.ToString() + FeatureFlags.GetString2(66104), 0);
                            // TCP hits are stored as kind 9 with a fixed port text and 9600,
                            // without the TraceLogger.IsSuspended check the serial results use.
                            this.resultKinds.Add(9);
                            this.resultPorts.Add(StringTable.GetString(106098));
                            this.resultBaudRates.Add(9600);
                            this.AppendLine(string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66108)), AppSettings.Options[9], StringTable.GetString(106101), FeatureFlags.GetString2(2152)));
                            if (initFailed)
                            {
                                this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66112)));
                            }
                            // More than 20 ms for the timed command adds a warning line. Example:
                            // 12 ms adds nothing; 35 ms adds the line.
                            if (elapsed > 20)
                            {
                                this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66116)));
                            }
                        }
                        else if (versionResponse.Contains(FeatureFlags.GetString2(4540)))
                        {
                            TraceLogger.AppendLog(StringTable.GetString(106129), 0);
                            this.SendTcpCommand(StringTable.GetString(106176));
                            response = this.ReadTcpResponse();
                            int startTime = TraceLogger.ElapsedMillis();
                            this.SendTcpCommand(StringTable.GetString(106215));
                            response = this.ReadTcpResponse();
                            int endTime = TraceLogger.ElapsedMillis();
                            this.SendTcpCommand(StringTable.GetString(106232));
                            response = this.ReadTcpResponse();
                            int elapsed = endTime - startTime;
                            TraceLogger.AppendLog(StringTable.GetString(106244) + elapsed.ToString() + FeatureFlags.GetString2(66104), 0);
                            // The version branch records kind 12; its name in the log gets the
                            // product id appended.
                            this.resultKinds.Add(12);
                            this.resultPorts.Add(StringTable.GetString(106249));
                            this.resultBaudRates.Add(9600);
                            // The product id is the version reply with the echoed version command,
                            // the GetString2(496) text that ends a TCP reply, and the line
                            // terminator removed.
                            string productId = versionResponse.Replace(FeatureFlags.GetString2(4536), "").Replace(FeatureFlags.GetString2(496), "").Replace(FeatureFlags.GetString2(1000), "");
                            this.AppendLine(string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66108)), AppSettings.Options[12] + FeatureFlags.GetString2(780) + productId, StringTable.GetString(106283), FeatureFlags.GetString2(2152)));
                            if (elapsed > 20)
                            {
                                this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66116)));
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // Only a connected client is closed here, and the catch stops a close
                        // error from escaping the finally.
                        if (this.tcpClient != null && this.tcpClient.Connected)
                        {
                            try
                            {
                                this.tcpClient.Close();
                            }
                            catch (Exception ex)
                            {
                                TraceLogger.AppendLog(StringTable.GetString(106316) + ex.Message, 1);
                            }
                        }
                    }
                    if (this.cancelRequested)
                    {
                        this.finished = true;
                        return;
                    }
                    // The single step for the TCP probe, counted whether or not an adapter
                    // answered.
                    this.progressValue++;
                    string port = "";
                    string description = "";
                    // Walks comPorts backwards, so ports are probed from the lowest number up. All
                    // flags below are per port and start fresh for each one.
                    for (int i = this.comPorts.Count - 1; i >= 0; i--)
                    {
                        port = this.comPorts[i];
                        description = this.comDescriptions[i];
                        // When the lowercased description contains this StringTable text, the
                        // first recognised reply on the port sets contemporaryInit, which makes
                        // every later rate skip the port.
                        bool isDti = description.ToLower().Contains(StringTable.GetString(106361));
                        TraceLogger.AppendLog(StringTable.GetString(106401) + port + FeatureFlags.GetString2(66120) + description + StringTable.GetString(106439), 0);
                        this.statusText = string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66100)), description);
                        bool portOpened = false;
                        bool foundInitPort = false;
                        bool foundSgbdPort = false;
                        bool foundCarPort = false;
                        // contemporaryInit becomes true when the same kind answers at a second
                        // rate, or at the first answer on an isDti port. Once it is true, later
                        // rates on the port are skipped.
                        bool contemporaryInit = false;
                        bool initFailed = false;
                        bool initiated = false;
                        bool extendedProtocol = false;
                        int detectedBaud = 0;
                        int initTime = 0;
                        string prodId = "";
                        // Tries the rates in array order. detectedBaud ends as the last rate that
                        // gave a recognised reply.
                        for (int n = 0; n < this.baudRates.Length; n++)
                        {
                            int baud = this.baudRates[n];
                            // Counted for every rate, skipped ones included, so each port adds
                            // exactly 4 steps.
                            this.progressValue++;
                            if (this.cancelRequested)
                            {
                                this.finished = true;
                                return;
                            }
                            // While TraceLogger.IsSuspended is true, only the 115200 entry is
                            // tried.
                            if (!TraceLogger.IsSuspended || baud == 115200)
                            {
                                // portOpened stays true after a failed Open or a successful echo
                                // probe, and that skips every remaining rate on this port.
                                if (!portOpened)
                                {
                                    // The echo probe at index 3 runs only when nothing answered at
                                    // the earlier rates.
                                    if (n != 3 || !(foundInitPort || foundSgbdPort || foundCarPort))
                                    {
                                        Thread.Sleep(50);
                                        // Reopening a port that already answered: skip it when
                                        // contemporaryInit is set; otherwise pause 40 × 100 ms = 4
                                        // s, checking for cancel at each step, before trying this
                                        // rate.
                                        if (foundInitPort || foundSgbdPort || foundCarPort)
                                        {
                                            if (contemporaryInit)
                                            {
                                                continue;
                                            }
                                            for (int j = 0; j < 40; j++)
                                            {
                                                if (this.cancelRequested)
                                                {
                                                    this.finished = true;
                                                    return;
                                                }
                                                Thread.Sleep(100);
                                            }
                                        }
                                        try
                                        {
                                            TraceLogger.AppendLog(StringTable.GetString(106458) + baud.ToString() + StringTable.GetString(106474), 0);
                                            // A fresh port object for each attempt: 8 data bits,
                                            // no parity, one stop bit, at the current rate.
                                            this.serialPort = new System.IO.Ports.SerialPort(port, baud, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);
                                            this.serialPort.WriteBufferSize = 2;
                                            // The first rate gets a 1000 ms write timeout and
                                            // later rates 500 ms. The read timeout in the command
                                            // branch follows the same rule.
                                            this.serialPort.WriteTimeout = ((n == 0) ? 1000 : 500);
                                            // Not set: Mono's SerialPort throws NotImplementedException for ReceivedBytesThreshold, and no DataReceived handler uses it.
                                            this.serialPort.Handshake = System.IO.Ports.Handshake.None;
                                            this.serialPort.NewLine = FeatureFlags.GetString2(1000);
                                            // Set before Open and cleared after it: if Open
                                            // throws, portOpened stays true and the remaining
                                            // rates for this port are skipped.
                                            portOpened = true;
                                            this.serialPort.Open();
                                            portOpened = false;
                                            TraceLogger.AppendLog(StringTable.GetString(106523), 0);
                                            // Echo probe, reached only at index 3 (38400) when
                                            // there was no earlier hit.
                                            if (n == 3 && !foundInitPort && !foundSgbdPort && !foundCarPort)
                                            {
                                                try
                                                {
                                                    // A 50 ms read timeout makes a missing echo throw
                                                    // quickly into the catch that logs the failure.
                                                    this.serialPort.ReadTimeout = 50;
                                                    int probeStart = TraceLogger.ElapsedMillis();
                                                    // Sends byte 0 and then byte 165, and expects each
                                                    // back unchanged. The time for both, halved, is
                                                    // reported as the per-byte round trip.
                                                    this.serialPort.Write(new byte[1], 0, 1);
                                                    byte firstEcho = (byte)this.serialPort.ReadByte();
                                                    this.serialPort.Write(new byte[]
                                                    {
                                                        165
                                                    }, 0, 1);
                                                    byte secondEcho = (byte)this.serialPort.ReadByte();
                                                    int probeEnd = TraceLogger.ElapsedMillis();
                                                    byte breakReply = 55;
                                                    // Raises break and RTS, then lowers both before the
                                                    // single read that follows.
                                                    this.serialPort.BreakState = true;
                                                    this.serialPort.RtsEnable = true;
                                                    for (int k = 1; k < 10; k++)
                                                    {
                                                        breakReply += 1;
                                                    }
                                                    this.serialPort.BreakState = false;
                                                    this.serialPort.RtsEnable = false;
                                                    breakReply = 55;
                                                    // A timeout on this read is swallowed, so the
                                                    // sentinel check below decides the outcome.
                                                    try
                                                    {
                                                        breakReply = (byte)this.serialPort.ReadByte();
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                    TraceLogger.AppendLog(StringTable.GetString(106531) + EcuScanUtilities.ByteToHex(breakReply), 0);
                                                    this.serialPort.BreakState = false;
                                                    this.serialPort.RtsEnable = false;
                                                    // The byte 55 is a sentinel: if the read after the
                                                    // break pulse times out, breakReply keeps 55 and the probe
                                                    // fails. A genuine reply byte of 55 is also treated
                                                    // as failure. All three conditions must hold: echo
                                                    // 0, echo 165, then any byte other than 55.
                                                    if (firstEcho != 0 || secondEcho != 165 || breakReply == 55)
                                                    {
                                                        throw new Exception(StringTable.GetString(106554));
                                                    }
                                                    // Example: both echoes back within 40 ms give 20 ms
                                                    // per byte, above 15, so a warning line follows.
                                                    TraceLogger.AppendLog(StringTable.GetString(106570) + ((probeEnd - probeStart) / 2).ToString() + FeatureFlags.GetString2(66104), 0);
                                                    this.AppendLine(string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66124)), port));
                                                    if ((probeEnd - probeStart) / 2 > 15)
                                                    {
                                                        this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66116)));
                                                    }
                                                    // Recorded as kind 1 at 9600 although the port was
                                                    // opened at 38400, and only when
                                                    // TraceLogger.IsSuspended is false.
                                                    if (!TraceLogger.IsSuspended)
                                                    {
                                                        this.resultKinds.Add(1);
                                                        this.resultPorts.Add(port);
                                                        this.resultBaudRates.Add(9600);
                                                    }
                                                    // Blocks further rates for this port. The continue
                                                    // still runs the finally block, which closes the
                                                    // port.
                                                    portOpened = true;
                                                    continue;
                                                }
                                                catch (Exception ex)
                                                {
                                                    // On failure the message and a failure line are
                                                    // logged and the port is closed by the finally; no
                                                    // result is stored.
                                                    TraceLogger.AppendLog(ex.Message, 0);
                                                    TraceLogger.AppendLog(StringTable.GetString(106606), 0);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    // The command exchange used at every rate except the
                                                    // echo probe. Any read or write timeout is caught
                                                    // below and counts as no answer at this rate.
                                                    this.serialPort.NewLine = FeatureFlags.GetString2(1000);
                                                    this.serialPort.ReadTimeout = ((n == 0) ? 1000 : 500);
                                                    // The terminator-only command and its dropped reply
                                                    // come first, followed by a 50 ms pause before the
                                                    // identification commands.
                                                    this.SendSerialCommand("");
                                                    this.ReadSerialResponse();
                                                    Thread.Sleep(50);
                                                    this.SendSerialCommand(FeatureFlags.GetString2(4052));
                                                    string response = this.ReadSerialResponse();
                                                    this.SendSerialCommand(FeatureFlags.GetString2(4536));
                                                    string versionResponse = this.ReadSerialResponse();
                                                    bool isStandardAdapter = (response.Contains(StringTable.GetString(106615)) || response.Contains(FeatureFlags.GetString2(4468)))
                                                        && !versionResponse.Contains(FeatureFlags.GetString2(4540)) && !response.Contains(StringTable.GetString(106645));
                                                    if (isStandardAdapter)
                                                    {
                                                        TraceLogger.AppendLog(StringTable.GetString(106676), 0);
                                                        // A second standard answer on the same port, or any
                                                        // answer on an isDti port, sets contemporaryInit.
                                                        if (foundInitPort)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        if (isDti)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        // The init commands run only for the first standard
                                                        // answer on a port, with ReadTimeout raised to 2000
                                                        // ms. A repeat at another rate only sets
                                                        // contemporaryInit.
                                                        if (!foundInitPort)
                                                        {
                                                            this.serialPort.ReadTimeout = 2000;
                                                            this.SendSerialCommand(FeatureFlags.GetString2(180));
                                                            response = this.ReadSerialResponse();
                                                            int startTime = TraceLogger.ElapsedMillis();
                                                            this.SendSerialCommand(StringTable.GetString(106692));
                                                            response = this.ReadSerialResponse();
                                                            int endTime = TraceLogger.ElapsedMillis();
                                                            if (!response.Contains(FeatureFlags.GetString2(484)))
                                                            {
                                                                initFailed = true;
                                                            }
                                                            this.SendSerialCommand(StringTable.GetString(106732));
                                                            response = this.ReadSerialResponse();
                                                            if (!response.Contains(FeatureFlags.GetString2(484)))
                                                            {
                                                                initFailed = true;
                                                            }
                                                            // initTime is the span in ms of the middle command;
                                                            // it is compared with 20 when the result is
                                                            // reported.
                                                            initTime = endTime - startTime;
                                                            TraceLogger.AppendLog(StringTable.GetString(106775) + initTime.ToString() + FeatureFlags.GetString2(66104), 0);
                                                        }
                                                        foundInitPort = true;
                                                        detectedBaud = baud;
                                                    }
                                                    else if (versionResponse.Contains(FeatureFlags.GetString2(4540)))
                                                    {
                                                        // Version branch: one more command, and whether its
                                                        // reply holds a StringTable marker sets
                                                        // extendedProtocol.
                                                        this.SendSerialCommand(FeatureFlags.GetString2(4520));
                                                        response = this.ReadSerialResponse();
                                                        extendedProtocol = response.Contains(StringTable.GetString(106821));
                                                        if (extendedProtocol)
                                                        {
                                                            TraceLogger.AppendLog(StringTable.GetString(106848), 0);
                                                        }
                                                        else
                                                        {
                                                            TraceLogger.AppendLog(StringTable.GetString(106866), 0);
                                                        }
                                                        // initiated forces kind 7 in the result, and
                                                        // extendedProtocol then overrides that with 15.
                                                        initiated = true;
                                                        if (foundInitPort)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        if (isDti)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        // The product id is stripped the same way as in the
                                                        // TCP probe and is shown only when the kind is 7.
                                                        prodId = versionResponse.Replace(FeatureFlags.GetString2(4536), "").Replace(FeatureFlags.GetString2(496), "").Replace(FeatureFlags.GetString2(1000), "");
                                                        this.SendSerialCommand(StringTable.GetString(106912));
                                                        response = this.ReadSerialResponse();
                                                        int startTime = TraceLogger.ElapsedMillis();
                                                        this.SendSerialCommand(StringTable.GetString(106921));
                                                        response = this.ReadSerialResponse();
                                                        int endTime = TraceLogger.ElapsedMillis();
                                                        this.SendSerialCommand(StringTable.GetString(106962));
                                                        response = this.ReadSerialResponse();
                                                        initTime = endTime - startTime;
                                                        TraceLogger.AppendLog(StringTable.GetString(107009) + initTime.ToString() + FeatureFlags.GetString2(66104), 0);
                                                        foundInitPort = true;
                                                        detectedBaud = baud;
                                                    }
                                                    else if (response.Contains(StringTable.GetString(107057)))
                                                    {
                                                        TraceLogger.AppendLog(StringTable.GetString(107101), 0);
                                                        if (foundSgbdPort)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        if (isDti)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        foundSgbdPort = true;
                                                        detectedBaud = baud;
                                                    }
                                                    else if (response.Contains(StringTable.GetString(107129)))
                                                    {
                                                        TraceLogger.AppendLog(StringTable.GetString(107137), 0);
                                                        if (foundCarPort)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        if (isDti)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        foundCarPort = true;
                                                        detectedBaud = baud;
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Errors in the exchange are logged with a label,
                                                    // and the loop goes on with the next rate.
                                                    TraceLogger.AppendLog(StringTable.GetString(107147) + ex.Message, 0);
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Reached when the port cannot be created or opened.
                                            // portOpened is still true then, so the remaining
                                            // rates on this port are skipped.
                                            TraceLogger.AppendLog(StringTable.GetString(107174) + ex.Message, 0);
                                        }
                                        finally
                                        {
                                            // Closes the port after every attempt, including after
                                            // a continue. A close error is logged and not
                                            // rethrown.
                                            if (this.serialPort != null && this.serialPort.IsOpen)
                                            {
                                                try
                                                {
                                                    this.serialPort.Close();
                                                    TraceLogger.AppendLog(StringTable.GetString(107190), 0);
                                                }
                                                catch (Exception ex)
                                                {
                                                    TraceLogger.AppendLog(StringTable.GetString(107238) + ex.Message, 0);
                                                }
                                                TraceLogger.AppendLog(FeatureFlags.GetString2(44), 0);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Kind: 2, or 4 when foundSgbdPort (which wins if both flags are set),
                        // plus 1 when contemporaryInit; initiated then replaces it with 7 and
                        // extendedProtocol with 15. Example: standard answers at 115200 and again
                        // at 38400 give 2 + 1 = 3.
                        if (foundInitPort || foundSgbdPort)
                        {
                            int deviceType = foundSgbdPort ? 4 : 2;
                            if (contemporaryInit)
                            {
                                deviceType++;
                            }
                            if (initiated)
                            {
                                deviceType = 7;
                            }
                            if (extendedProtocol)
                            {
                                deviceType = 15;
                            }
                            // Only kind 7 adds the product id to the name. Kind 15 also comes from
                            // the version branch but shows the plain name.
                            if (deviceType == 7)
                            {
                                this.AppendLine(string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66108)), AppSettings.Options[deviceType] + FeatureFlags.GetString2(780) + prodId, port, detectedBaud));
                            }
                            else
                            {
                                this.AppendLine(string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66108)), AppSettings.Options[deviceType], port, detectedBaud));
                            }
                            // Init warnings apply only to the standard branch: a failed init
                            // reply, and a timed command over 20 ms.
                            if (foundInitPort && !initiated)
                            {
                                if (initFailed)
                                {
                                    this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66112)));
                                }
                                if (initTime > 20)
                                {
                                    this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66116)));
                                }
                            }
                            this.AppendLine("");
                            // Serial init and Sgbd results are stored only when
                            // TraceLogger.IsSuspended is false.
                            if (!TraceLogger.IsSuspended)
                            {
                                this.resultKinds.Add(deviceType);
                                this.resultPorts.Add(port);
                                this.resultBaudRates.Add(detectedBaud);
                            }
                        }
                        else if (foundCarPort)
                        {
                            // A car-port hit is stored as kind 6 only when neither of the other
                            // two flags is set, and without the TraceLogger.IsSuspended check.
                            this.AppendLine(string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66108)), AppSettings.Options[6], port, detectedBaud));
                            this.AppendLine("");
                            this.resultKinds.Add(6);
                            this.resultPorts.Add(port);
                            this.resultBaudRates.Add(detectedBaud);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any error outside the inner handlers ends probing. Its message goes straight
                    // into the log, and the completion lines below still run.
                    this.logText = this.logText + ex.Message + Environment.NewLine;
                    this.logDisplayed = false;
                }
                // Completion: the final log line and status, progress forced past Maximum (the
                // timer shows a full bar), then finished, which enables OK and releases the
                // closing wait.
                this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)));
                this.statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380));
                this.progressValue = 9999;
                this.finished = true;
            }
        }
        private void okButton_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which sets cancelRequested. When finished is already set,
            // the closing wait ends at its first check after the 20 ms sleep.
            this.DialogResult = DialogResult.OK;
            Close();
        }
        private void PortDetectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on the UI thread for every way the form closes. It stops the timer, so no
            // further tick updates the controls.
            this.cancelRequested = true;
            if (this.cancelRequested)
            {
                this.refreshTimer.Enabled = false;
            }
            // Then blocks the UI thread for at most 20 ms + 20 × 100 ms, about 2 s, polling
            // finished. The close goes on after that whether or not the worker has returned; a
            // worker blocked in a serial read sees cancelRequested only at its next check.
            Thread.Sleep(20);
            for (int i = 20; i > 0; i--)
            {
                if (this.finished)
                {
                    break;
                }
                Thread.Sleep(100);
            }
        }
        private void DetectDevicesLegacy()
        {
            // A serial-only variant of DetectDevices that runs when FeatureFlags.IsEnabled(1868)
            // is false. It has the same WMI enumeration and numbering, but no directory scan, no
            // TCP probe and no cancel check before probing. Its identification looks only at the
            // first reply, adds an advanced and an alternate adapter case, and reports the two
            // init replies separately.
            if (!FeatureFlags.IsEnabled(1868))
            {
                try
                {
                    this.AppendLine(StringTable.GetString(104615));
                    this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66092)));
                    this.AppendLine("");
                    // WMI errors are swallowed here as well. With no directory scan, a failed
                    // query leaves comPorts empty and the method goes straight to completion.
                    try
                    {
                        ManagementObjectCollection managementObjectCollection;
                        using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(StringTable.GetString(104664)))
                        {
                            managementObjectCollection = managementObjectSearcher.Get();
                        }
                        foreach (ManagementBaseObject managementBaseObject in managementObjectCollection)
                        {
                            string caption = (string)managementBaseObject.GetPropertyValue(StringTable.GetString(104683));
                            string candidate = caption.Substring(caption.LastIndexOf(StringTable.GetString(104718))).Replace(FeatureFlags.GetString2(4740), string.Empty).Replace(FeatureFlags.GetString2(4588), string.Empty);
                            TraceLogger.AppendLog(StringTable.GetString(104742) + caption + FeatureFlags.GetString2(66096) + (string)managementBaseObject.GetPropertyValue(StringTable.GetString(104785)), 0);
                            for (int i = 500; i > 0; i--)
                            {
                                if (candidate.Contains(FeatureFlags.GetString2(4744) + i.ToString()))
                                {
                                    candidate = FeatureFlags.GetString2(4744) + i.ToString();
                                    break;
                                }
                            }
                            this.portCandidates.Add(candidate);
                            this.portDescriptions.Add(caption);
                        }
                        managementObjectCollection.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                    // Unlike DetectDevices, each kept port is also logged with its description.
                    TraceLogger.AppendLog(StringTable.GetString(104806), 0);
                    for (int i = 500; i > 0; i--)
                    {
                        for (int j = 0; j < this.portCandidates.Count; j++)
                        {
                            if (this.portCandidates[j].StartsWith(FeatureFlags.GetString2(4744) + i.ToString()))
                            {
                                this.comPorts.Add(FeatureFlags.GetString2(4744) + i.ToString());
                                this.comDescriptions.Add(this.portDescriptions[j]);
                                this.portCandidates[j] = "";
                                TraceLogger.AppendLog(StringTable.GetString(104821) + this.portDescriptions[j], 0);
                                break;
                            }
                        }
                    }
                    // Example: 3 ports give 3 × 4 + 1 = 13. The loop adds exactly 12, so the bar
                    // stops one short of Maximum until the final 9999.
                    this.progressMaximum = this.comPorts.Count * this.baudRates.Length + 1;
                    string port = "";
                    string description = "";
                    for (int i = this.comPorts.Count - 1; i >= 0; i--)
                    {
                        port = this.comPorts[i];
                        description = this.comDescriptions[i];
                        bool isDti = description.ToLower().Contains(StringTable.GetString(104858));
                        TraceLogger.AppendLog(StringTable.GetString(104899) + port + FeatureFlags.GetString2(66120) + description + StringTable.GetString(104922), 0);
                        this.statusText = string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66100)), description);
                        bool portOpened = false;
                        bool foundInitPort = false;
                        bool foundSgbdPort = false;
                        bool foundCarPort = false;
                        bool contemporaryInit = false;
                        // Both init checks start as passed, and each is cleared only by its own
                        // reply; the result message later reports which ones held.
                        bool firstInitOk = true;
                        bool secondInitOk = true;
                        bool alternateAdapter = false;
                        bool advancedAdapter = false;
                        int detectedBaud = 0;
                        int initTime = 0;
                        // The same rate loop and skipping rules as DetectDevices.
                        for (int n = 0; n < this.baudRates.Length; n++)
                        {
                            int baud = this.baudRates[n];
                            this.progressValue++;
                            if (this.cancelRequested)
                            {
                                this.finished = true;
                                return;
                            }
                            if (!TraceLogger.IsSuspended || baud == 115200)
                            {
                                if (!portOpened)
                                {
                                    if (n != 3 || !(foundInitPort || foundSgbdPort || foundCarPort))
                                    {
                                        // On a port that already answered, the pause is an extra
                                        // 100 ms plus 50 × 100 ms = 5 s, with a cancel check at
                                        // each step.
                                        Thread.Sleep(100);
                                        if (foundInitPort || foundSgbdPort || foundCarPort)
                                        {
                                            if (contemporaryInit)
                                            {
                                                continue;
                                            }
                                            for (int j = 0; j < 50; j++)
                                            {
                                                if (this.cancelRequested)
                                                {
                                                    this.finished = true;
                                                    return;
                                                }
                                                Thread.Sleep(100);
                                            }
                                        }
                                        try
                                        {
                                            TraceLogger.AppendLog(StringTable.GetString(104967) + baud.ToString() + StringTable.GetString(105013), 0);
                                            this.serialPort = new System.IO.Ports.SerialPort(port, baud, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);
                                            this.serialPort.WriteBufferSize = 2;
                                            // The write timeout is 1000 ms at every rate here.
                                            this.serialPort.WriteTimeout = 1000;
                                            // Not set: Mono's SerialPort throws NotImplementedException for ReceivedBytesThreshold, and no DataReceived handler uses it.
                                            this.serialPort.Handshake = System.IO.Ports.Handshake.None;
                                            // NewLine starts from a StringTable text and is
                                            // replaced in the command branch before any command is
                                            // sent.
                                            this.serialPort.NewLine = StringTable.GetString(105048);
                                            portOpened = true;
                                            this.serialPort.Open();
                                            portOpened = false;
                                            TraceLogger.AppendLog(StringTable.GetString(105062), 0);
                                            // The same echo probe as DetectDevices: bytes 0 and
                                            // 165 must echo back, and the byte read after the
                                            // break pulse must not be 55.
                                            if (n == 3 && !foundInitPort && !foundSgbdPort && !foundCarPort)
                                            {
                                                try
                                                {
                                                    this.serialPort.ReadTimeout = 50;
                                                    int probeStart = TraceLogger.ElapsedMillis();
                                                    this.serialPort.Write(new byte[1], 0, 1);
                                                    byte firstEcho = (byte)this.serialPort.ReadByte();
                                                    this.serialPort.Write(new byte[]
                                                    {
                                                        165
                                                    }, 0, 1);
                                                    byte secondEcho = (byte)this.serialPort.ReadByte();
                                                    int probeEnd = TraceLogger.ElapsedMillis();
                                                    byte breakReply = 55;
                                                    this.serialPort.BreakState = true;
                                                    this.serialPort.RtsEnable = true;
                                                    for (int k = 1; k < 10; k++)
                                                    {
                                                        breakReply += 1;
                                                    }
                                                    this.serialPort.BreakState = false;
                                                    this.serialPort.RtsEnable = false;
                                                    breakReply = 55;
                                                    try
                                                    {
                                                        breakReply = (byte)this.serialPort.ReadByte();
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                    TraceLogger.AppendLog(StringTable.GetString(105102) + EcuScanUtilities.ByteToHex(breakReply), 0);
                                                    this.serialPort.BreakState = false;
                                                    this.serialPort.RtsEnable = false;
                                                    if (firstEcho != 0 || secondEcho != 165 || breakReply == 55)
                                                    {
                                                        throw new Exception(StringTable.GetString(105151));
                                                    }
                                                    TraceLogger.AppendLog(StringTable.GetString(105197) + ((probeEnd - probeStart) / 2).ToString() + FeatureFlags.GetString2(66104), 0);
                                                    this.AppendLine(string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66124)), port));
                                                    if ((probeEnd - probeStart) / 2 > 15)
                                                    {
                                                        this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66116)));
                                                    }
                                                    // Stored as kind 1 at 9600 only when
                                                    // TraceLogger.IsSuspended is false.
                                                    if (!TraceLogger.IsSuspended)
                                                    {
                                                        this.resultKinds.Add(1);
                                                        this.resultPorts.Add(port);
                                                        this.resultBaudRates.Add(9600);
                                                    }
                                                    portOpened = true;
                                                    continue;
                                                }
                                                catch (Exception ex)
                                                {
                                                    TraceLogger.AppendLog(ex.Message, 0);
                                                    TraceLogger.AppendLog(StringTable.GetString(105239), 0);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    this.serialPort.NewLine = FeatureFlags.GetString2(1000);
                                                    // The read timeout is 1000 ms at every rate, and the
                                                    // init commands below keep it.
                                                    this.serialPort.ReadTimeout = 1000;
                                                    this.SendSerialCommand("");
                                                    this.ReadSerialResponse();
                                                    Thread.Sleep(50);
                                                    this.SendSerialCommand(FeatureFlags.GetString2(4052));
                                                    string response = this.ReadSerialResponse();
                                                    // Only the first reply is checked. Four branches
                                                    // mark a standard init adapter, an alternate init
                                                    // adapter, the Sgbd kind and the car kind.
                                                    if (response.Contains(StringTable.GetString(105283)))
                                                    {
                                                        TraceLogger.AppendLog(StringTable.GetString(105328), 0);
                                                        if (foundInitPort)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        if (isDti)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        if (!foundInitPort)
                                                        {
                                                            this.SendSerialCommand(FeatureFlags.GetString2(180));
                                                            response = this.ReadSerialResponse();
                                                            // An extra command runs before the timed one; a
                                                            // marker in its reply sets advancedAdapter, which
                                                            // later forces kind 7 and suppresses the init
                                                            // messages.
                                                            this.SendSerialCommand(StringTable.GetString(105356));
                                                            response = this.ReadSerialResponse();
                                                            if (response.Contains(StringTable.GetString(105359)))
                                                            {
                                                                advancedAdapter = true;
                                                            }
                                                            int startTime = TraceLogger.ElapsedMillis();
                                                            this.SendSerialCommand(StringTable.GetString(105388));
                                                            response = this.ReadSerialResponse();
                                                            int endTime = TraceLogger.ElapsedMillis();
                                                            // The first and second init replies are judged
                                                            // separately, so the report can tell which one
                                                            // lacked the GetString2(484) text.
                                                            if (!response.Contains(FeatureFlags.GetString2(484)))
                                                            {
                                                                firstInitOk = false;
                                                            }
                                                            this.SendSerialCommand(StringTable.GetString(105406));
                                                            response = this.ReadSerialResponse();
                                                            if (!response.Contains(FeatureFlags.GetString2(484)))
                                                            {
                                                                secondInitOk = false;
                                                            }
                                                            initTime = endTime - startTime;
                                                            TraceLogger.AppendLog(StringTable.GetString(105419) + initTime.ToString() + FeatureFlags.GetString2(66104), 0);
                                                        }
                                                        foundInitPort = true;
                                                        detectedBaud = baud;
                                                    }
                                                    else if (response.Contains(StringTable.GetString(105457)))
                                                    {
                                                        TraceLogger.AppendLog(StringTable.GetString(105493), 0);
                                                        // An alternate adapter also counts as an init port,
                                                        // but it skips the init commands, so its two init
                                                        // flags stay true.
                                                        alternateAdapter = true;
                                                        if (foundInitPort)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        if (isDti)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        foundInitPort = true;
                                                        detectedBaud = baud;
                                                    }
                                                    else if (response.Contains(StringTable.GetString(105525)))
                                                    {
                                                        TraceLogger.AppendLog(StringTable.GetString(105567), 0);
                                                        if (foundSgbdPort)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        if (isDti)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        foundSgbdPort = true;
                                                        detectedBaud = baud;
                                                    }
                                                    else if (response.Contains(StringTable.GetString(105568)))
                                                    {
                                                        TraceLogger.AppendLog(StringTable.GetString(105602), 0);
                                                        if (foundCarPort)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        if (isDti)
                                                        {
                                                            contemporaryInit = true;
                                                        }
                                                        foundCarPort = true;
                                                        detectedBaud = baud;
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    TraceLogger.AppendLog(StringTable.GetString(105628) + ex.Message, 0);
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            TraceLogger.AppendLog(StringTable.GetString(105659) + ex.Message, 0);
                                        }
                                        finally
                                        {
                                            if (this.serialPort != null && this.serialPort.IsOpen)
                                            {
                                                try
                                                {
                                                    this.serialPort.Close();
                                                    TraceLogger.AppendLog(StringTable.GetString(105695), 0);
                                                }
                                                catch (Exception ex)
                                                {
                                                    TraceLogger.AppendLog(StringTable.GetString(105702) + ex.Message, 0);
                                                }
                                                TraceLogger.AppendLog(FeatureFlags.GetString2(44), 0);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (foundInitPort || foundSgbdPort)
                        {
                            // Kind: 2 or 4, plus 1 for contemporaryInit; advancedAdapter replaces
                            // it with 7, then alternateAdapter without contemporaryInit replaces
                            // it with 8. Example: an alternate adapter seen at one rate gives 8,
                            // and seen at two rates gives 2 + 1 = 3.
                            int deviceType = foundSgbdPort ? 4 : 2;
                            if (contemporaryInit)
                            {
                                deviceType++;
                            }
                            if (advancedAdapter)
                            {
                                deviceType = 7;
                            }
                            if (alternateAdapter && !contemporaryInit)
                            {
                                deviceType = 8;
                            }
                            this.AppendLine(string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66108)), AppSettings.Options[deviceType], port, detectedBaud));
                            // Messages: both inits passed, only the first passed, or the first
                            // failed whatever the second did. An alternate adapter never ran the
                            // inits, so it always gets the both-passed line.
                            if (foundInitPort && !advancedAdapter)
                            {
                                if (firstInitOk & secondInitOk)
                                {
                                    this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66132)));
                                }
                                else if (firstInitOk)
                                {
                                    this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66136)));
                                }
                                else
                                {
                                    this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66112)));
                                }
                                // Here the timing warning threshold is 13 ms, and it is skipped
                                // when contemporaryInit is set.
                                if (!contemporaryInit && initTime > 13)
                                {
                                    this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66116)));
                                }
                            }
                            this.AppendLine("");
                            // Serial init and Sgbd results are stored only when
                            // TraceLogger.IsSuspended is false.
                            if (!TraceLogger.IsSuspended)
                            {
                                this.resultKinds.Add(deviceType);
                                this.resultPorts.Add(port);
                                this.resultBaudRates.Add(detectedBaud);
                            }
                        }
                        else if (foundCarPort)
                        {
                            // Car-port hits are stored as kind 6 without that check, as in
                            // DetectDevices.
                            this.AppendLine(string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66108)), AppSettings.Options[6], port, detectedBaud));
                            this.AppendLine("");
                            this.resultKinds.Add(6);
                            this.resultPorts.Add(port);
                            this.resultBaudRates.Add(detectedBaud);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any error outside the inner handlers ends probing. Its message goes straight
                    // into the log before the completion lines.
                    this.logText = this.logText + ex.Message + Environment.NewLine;
                    this.logDisplayed = false;
                }
                // The same completion sequence as DetectDevices, ending with finished so OK is
                // enabled and FormClosing stops waiting.
                this.AppendLine(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380)));
                this.statusText = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(380));
                this.progressValue = 9999;
                this.finished = true;
            }
        }
        private void AppendLine(string line)
        {
            // The worker's log writer: it appends the line and a newline, then clears logDisplayed
            // so the next timer tick copies the whole text again.
            this.logText = this.logText + line + Environment.NewLine;
            this.logDisplayed = false;
        }
        private string ReadSerialResponse()
        {
            // Reads one byte at a time until byte 62 (kept in the result), a 0 byte (dropped), or
            // 200 characters. Each ReadByte waits up to ReadTimeout and throws TimeoutException on
            // silence, which ends the read and propagates to the caller.
            string response = "";
            // Any start value other than 62 or 0 makes the loop run at least once.
            byte value = 32;
            while (value != 62 && value != 0 && response.Length < 200)
            {
                value = (byte)this.serialPort.ReadByte();
                if (value != 0)
                {
                    // Each byte becomes one char by a direct cast, so values 128 to 255 map to
                    // U+0080 to U+00FF instead of being decoded.
                    response += ((char)value).ToString();
                }
            }
            TraceLogger.AppendLog(StringTable.GetString(107415) + response, 0);
            return response;
        }
        private string ReadTcpResponse()
        {
            string response = null;
            int value = 0;
            long deadline = 0L;
            // The empty reply and the first 2500 ms deadline are set only when
            // FeatureFlags.IsEnabled(1872) is false.
            if (!FeatureFlags.IsEnabled(1872))
            {
                response = "";
                deadline = TraceLogger.ElapsedMillis() + 2500L;
            }
            // Stops when the reply ends with the GetString2(496) text, reaches 200 characters, or
            // passes the deadline. Unlike the serial read it never throws on silence; it returns
            // whatever has arrived.
            while (!response.EndsWith(FeatureFlags.GetString2(496)) && response.Length < 200 && deadline > TraceLogger.ElapsedMillis())
            {
                // Polls Available and sleeps 5 ms when it is empty. Each received byte moves the
                // deadline to 2000 ms from now, so bytes arriving every 100 ms keep the read going
                // until the end text or 200 characters.
                if (this.tcpClient.Client.Available > 0)
                {
                    value = this.tcpClient.GetStream().ReadByte();
                    // ReadByte returns -1 only at the end of the stream, and that value is not
                    // added to the reply.
                    if (value != -1)
                    {
                        response += ((char)value).ToString();
                    }
                    deadline = TraceLogger.ElapsedMillis() + 2000L;
                }
                else
                {
                    Thread.Sleep(5);
                }
            }
            TraceLogger.AppendLog(StringTable.GetString(107418) + response, 0);
            return response;
        }
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, which owns refreshTimer. base.Dispose releases the
            // child controls through the Controls collection.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout, built only when FeatureFlags.IsEnabled(1876) is true. It creates and
        /// enables the 300 ms refresh timer, wires the click and FormClosing handlers, and gives
        /// both buttons a DialogResult, so a click closes the modal dialog even apart from the
        /// handlers' own Close calls.
        /// </summary>
        private void InitializeComponent()
        {
            if (FeatureFlags.IsEnabled(1876))
            {
                this.components = new System.ComponentModel.Container();
                this.logTextBox = new TextBox();
                this.refreshTimer = new System.Windows.Forms.Timer(this.components);
                this.progressBar = new ProgressBar();
                this.statusLabel = new Label();
                this.cancelButton = new Button();
                this.okButton = new Button();
                base.SuspendLayout();
                this.logTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                this.logTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.logTextBox.Location = new System.Drawing.Point(17, 19);
                this.logTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                this.logTextBox.Multiline = true;
                this.logTextBox.Name = StringTable.GetString(108268);
                this.logTextBox.ScrollBars = ScrollBars.Vertical;
                this.logTextBox.Size = new System.Drawing.Size(738, 460);
                this.logTextBox.TabIndex = 0;
                this.refreshTimer.Enabled = true;
                this.refreshTimer.Interval = 300;
                this.refreshTimer.Tick += new EventHandler(this.refreshTimer_Tick);
                this.progressBar.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                this.progressBar.Location = new System.Drawing.Point(17, 505);
                this.progressBar.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                this.progressBar.Name = StringTable.GetString(108300);
                this.progressBar.Size = new System.Drawing.Size(486, 25);
                this.progressBar.TabIndex = 12;
                this.statusLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.statusLabel.AutoSize = true;
                this.statusLabel.Location = new System.Drawing.Point(17, 480);
                this.statusLabel.Name = StringTable.GetString(108349);
                this.statusLabel.Size = new System.Drawing.Size(21, 20);
                this.statusLabel.TabIndex = 14;
                this.statusLabel.Text = FeatureFlags.GetString2(4428);
                this.cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
                this.cancelButton.DialogResult = DialogResult.Cancel;
                this.cancelButton.Location = new System.Drawing.Point(510, 500);
                this.cancelButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                this.cancelButton.Name = StringTable.GetString(108384);
                this.cancelButton.Size = new System.Drawing.Size(119, 34);
                this.cancelButton.TabIndex = 17;
                this.cancelButton.Tag = FeatureFlags.GetString2(66044);
                this.cancelButton.Text = StringTable.GetString(108400);
                this.cancelButton.UseVisualStyleBackColor = true;
                this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
                this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
                this.okButton.DialogResult = DialogResult.OK;
                this.okButton.Location = new System.Drawing.Point(636, 500);
                this.okButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                this.okButton.Name = StringTable.GetString(108428);
                this.okButton.Size = new System.Drawing.Size(119, 34);
                this.okButton.TabIndex = 16;
                this.okButton.Tag = FeatureFlags.GetString2(66056);
                this.okButton.Text = FeatureFlags.GetString2(484);
                this.okButton.UseVisualStyleBackColor = true;
                this.okButton.Click += new EventHandler(this.okButton_Click);
                base.AcceptButton = this.okButton;
                this.AutoScaleDimensions = new System.Drawing.SizeF(9f, 20f);
                this.AutoScaleMode = AutoScaleMode.Font;
                base.ClientSize = new System.Drawing.Size(769, 548);
                base.ControlBox = false;
                base.Controls.Add(this.cancelButton);
                base.Controls.Add(this.okButton);
                base.Controls.Add(this.statusLabel);
                base.Controls.Add(this.progressBar);
                base.Controls.Add(this.logTextBox);
                base.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
                base.MaximizeBox = false;
                base.MinimizeBox = false;
                base.Name = StringTable.GetString(108429);
                base.ShowIcon = false;
                base.ShowInTaskbar = false;
                base.StartPosition = FormStartPosition.CenterParent;
                this.Text = StringTable.GetString(108450);
                base.FormClosing += new FormClosingEventHandler(this.PortDetectionForm_FormClosing);
                base.ResumeLayout(false);
                base.PerformLayout();
            }
        }
    }
}
