/*
 * Runs a serial-port monitor dialog. The Begin button starts a worker thread that opens the
 * configured port. For some interface types the worker first connects through DeviceLink2, or
 * performs a handshake and moves the port to a higher baud rate. It then sends a fixed series of
 * commands and appends whatever the port delivers to a shared log until a stop is requested. The
 * worker and the UI thread share logText and the logDisplayed flag: the worker appends and clears
 * the flag, and the 200 ms timer redraws the box and sets it again.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using App.Diagnostics2;
using App.Messages;
using Localization;
using Preferences;
using Prompts;
using Resources2;
using Scanning;

namespace Serial.Monitor
{
    public partial class SerialMonitorForm : Form
    {
        /// <summary>
        /// Created anew by each MonitorWorker run and used only on that worker thread.
        /// </summary>
        private SerialPort serialPort;
        /// <summary>
        /// Grows by appending only; every redraw copies the whole string into the text box.
        /// </summary>
        private string logText;
        /// <summary>
        /// False means logText or the run state changed since the last redraw.
        /// </summary>
        private bool logDisplayed;
        private string portName;
        private int baudRate;
        /// <summary>
        /// Chooses the path in MonitorWorker: 4 and 5 connect through DeviceLink2, 4 and 11 switch
        /// baud after a handshake, 5 also waits first; the default 2 takes none of these.
        /// </summary>
        private int interfaceType;
        /// <summary>
        /// Set by Begin and cleared only at the end of MonitorWorker; it drives the button label
        /// and the wait in FormClosing.
        /// </summary>
        private bool operationInProgress; // OperationInProgress flag
        /// <summary>
        /// Checked only by the read loop in MonitorWorker, so commands and handshakes before it run
        /// to completion or timeout.
        /// </summary>
        private bool stopRequested;

        public SerialMonitorForm()
        {
            logText = "";
            portName = StringTable.GetString(162213);
            baudRate = 9600;
            interfaceType = 2;
            InitializeComponent();
            // The first of slots 0 and 1 whose channel number exceeds 1 supplies port, baud and
            // type; with slot 0 at 1 and slot 1 at 4, slot 1 is used, and with neither the
            // defaults stay.
            for (int slot = 0; slot < 2; slot++)
            {
                if (AppSettings.GetChannelNumber(slot) > 1)
                {
                    portName = AppSettings.GetChannelLabel(slot);
                    baudRate = AppSettings.GetChannelBaudRate(slot);
                    interfaceType = AppSettings.GetChannelNumber(slot);
                    break;
                }
            }
        }

        private void timerRefresh_Tick(object e, EventArgs s)
        {
            // Text is reassigned only when changed, as each assignment rewrites the whole box.
            if (!logDisplayed)
            {
                logDisplayed = true;
                // A TextBox takes a bare '\r' for no line end, so the adapter's messages (each ended by
                // one) stay one line. Mono's measures that line again from its start for every character
                // and never wraps it (its measure takes the '\r' for a line break), and the window stalls
                // as the stream grows; the box gets each '\r' as a line end.
                textBoxInfo.Text = logText.Replace('\r', '\n');
                // Moving the caret to the end and scrolling keeps the newest output in view.
                textBoxInfo.SelectionStart = textBoxInfo.Text.Length;
                textBoxInfo.ScrollToCaret();
            }
            // Refreshed on every tick, so the label flips back once the worker clears
            // operationInProgress.
            buttonBegin.Text = operationInProgress ? StringTable.GetString(162616) : StringTable.GetString(162621);
        }

        private string ReadResponse()
        {
            string reply = "";
            // One byte per read, each cast straight to a char, up to the terminator or 250 chars;
            // a byte missing past ReadTimeout makes ReadByte throw TimeoutException, which ends
            // the run in MonitorWorker's catch.
            while (!reply.EndsWith(FeatureFlags.GetString2(496)) && reply.Length < 250)
            {
                reply += ((char)serialPort.ReadByte()).ToString();
            }
            return reply;
        }

        /// <summary>
        /// The designer gives this button DialogResult.OK, which closes the form when it is shown
        /// modally.
        /// </summary>
        private void buttonClose_Click(object e, EventArgs s)
        {
        }

        private void SendCommand(string e)
        {
            // One character per Write call, then NewLine; an empty string sends only the line end.
            for (int i = 0; i < e.Length; i++)
            {
                serialPort.Write(e.Substring(i, 1));
            }
            serialPort.Write(serialPort.NewLine);
        }

        private void MonitorWorker()
        {
            // Type 5 waits 4 s here and 4 s after ConnectSerial, 8 s in all before the port opens.
            if (interfaceType == 5)
            {
                Thread.Sleep(4000);
            }
            if (interfaceType == 4 || interfaceType == 5)
            {
                logText = logText + StringTable.GetString(162236) + Environment.NewLine;
                logDisplayed = false;
                DeviceLink2.ConnectSerial(true, portName, baudRate);
                Thread.Sleep(4000);
            }
            try
            {
                // 8 data bits, no parity, one stop bit, no flow control.
                serialPort = new SerialPort(portName, baudRate, Parity.None, 8, StopBits.One)
                {
                    WriteBufferSize = 2,
                    WriteTimeout = 2000,
                    // No ReceivedBytesThreshold = 1000: Mono's SerialPort throws NotImplementedException
                    // on setting it, and it only tunes the DataReceived event, which this port does not use.
                    Handshake = Handshake.None
                };
                // SendCommand appends this line end to every command, so it follows the interface
                // type.
                if (interfaceType == 4 || interfaceType == 5)
                {
                    serialPort.NewLine = FeatureFlags.GetString2(1000);
                }
                else
                {
                    serialPort.NewLine = StringTable.GetString(162284);
                }
                serialPort.Open();
                // Reference point for the millisecond stamps in the read loop.
                int openedAt = TraceLogger.ElapsedMillis();
                serialPort.ReadTimeout = 2000;
                SendAndReceive(FeatureFlags.GetString2(180), blnShowInLog: true);
                // Handshake at 100 ms timeout: read until one of two markers or 20 chars, switch
                // to 250000 baud, read to the line end or 20 chars, then send a bare line end
                // whose reply is read but not logged.
                if (interfaceType == 4)
                {
                    serialPort.ReadTimeout = 100;
                    SendCommand(StringTable.GetString(162333));
                    string reply = ((char)serialPort.ReadByte()).ToString();
                    while (!reply.Contains(StringTable.GetString(162356)) && !reply.Contains(FeatureFlags.GetString2(448)) && reply.Length < 20)
                    {
                        reply += ((char)serialPort.ReadByte()).ToString();
                    }
                    serialPort.BaudRate = 250000;
                    serialPort.ReadTimeout = 100;
                    reply = ((char)serialPort.ReadByte()).ToString();
                    while (!reply.Contains(FeatureFlags.GetString2(1000)) && reply.Length < 20)
                    {
                        reply += ((char)serialPort.ReadByte()).ToString();
                    }
                    SendAndReceive("", blnShowInLog: false);
                }
                // Same handshake as type 4 but switching to 115200 baud and noted in the log.
                if (interfaceType == 11)
                {
                    logText = logText + StringTable.GetString(162359) + Environment.NewLine;
                    logDisplayed = false;
                    serialPort.ReadTimeout = 100;
                    SendCommand(StringTable.GetString(162385));
                    string reply = ((char)serialPort.ReadByte()).ToString();
                    while (!reply.Contains(StringTable.GetString(162390)) && !reply.Contains(FeatureFlags.GetString2(448)) && reply.Length < 20)
                    {
                        reply += ((char)serialPort.ReadByte()).ToString();
                    }
                    serialPort.BaudRate = 115200;
                    serialPort.ReadTimeout = 100;
                    reply = ((char)serialPort.ReadByte()).ToString();
                    while (!reply.Contains(FeatureFlags.GetString2(1000)) && reply.Length < 20)
                    {
                        reply += ((char)serialPort.ReadByte()).ToString();
                    }
                    SendAndReceive("", blnShowInLog: false);
                }
                // Back to 2 s for the logged command exchanges.
                serialPort.ReadTimeout = 2000;
                string received = "";
                received = SendAndReceive(FeatureFlags.GetString2(4052), blnShowInLog: true);
                received = SendAndReceive(StringTable.GetString(162439), blnShowInLog: true);
                received = SendAndReceive(StringTable.GetString(162487), blnShowInLog: true);
                received = SendAndReceive(StringTable.GetString(162503), blnShowInLog: true);
                received = SendAndReceive(StringTable.GetString(162513), blnShowInLog: true);
                // Sent without reading a reply; whatever it produces arrives through the read
                // loop.
                SendCommand(StringTable.GetString(162521));
                // ReadExisting returns what is buffered without waiting; each non-empty chunk is
                // stamped with milliseconds since the port opened.
                while (!stopRequested)
                {
                    received = serialPort.ReadExisting();
                    if (received != "")
                    {
                        logText = logText + string.Format(StringTable.GetString(162551), TraceLogger.ElapsedMillis() - openedAt) + received;
                    }
                    logDisplayed = false;
                }
                logDisplayed = false;
            }
            catch (Exception ex)
            {
                // Any failure, read timeouts included, ends the run with its message logged and is
                // not rethrown.
                logText = logText + ex.Message + Environment.NewLine;
                logDisplayed = false;
            }
            finally
            {
                // Errors from Close are ignored so operationInProgress below is still cleared.
                try
                {
                    serialPort.Close();
                }
                catch (Exception)
                {
                }
            }
            operationInProgress = false;
        }

        /// <summary>
        /// With blnShowInLog false the exchange still runs and its reply is returned, but nothing
        /// is logged.
        /// </summary>
        private string SendAndReceive(string e, bool blnShowInLog)
        {
            string reply = default;
            SendCommand(e);
            if (blnShowInLog)
            {
                logText = logText + StringTable.GetString(162569) + e + Environment.NewLine;
            }
            logDisplayed = false;
            reply = ReadResponse();
            if (blnShowInLog)
            {
                logText = logText + StringTable.GetString(162596) + reply + Environment.NewLine + Environment.NewLine;
            }
            logDisplayed = false;
            return reply;
        }

        private void buttonBegin_Click(object e, EventArgs s)
        {
            if (!operationInProgress)
            {
                operationInProgress = true;
                stopRequested = false;
                // For types 4 and 5 a failed port test shows a modal countdown prompt; the worker
                // starts after it closes either way.
                if (interfaceType == 4 || interfaceType == 5)
                {
                    if (!DeviceLink2.TestSerialPort(portName, baudRate))
                    {
                        CountdownPrompt prompt = new CountdownPrompt(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66580)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66584)), true, 0);
                        prompt.ShowDialog();
                    }
                }
                // A new Thread is a foreground thread by default, so it keeps the process alive
                // until MonitorWorker returns.
                new Thread(MonitorWorker).Start();
            }
            else
            {
                // A second click only requests the stop; the label changes when the worker
                // finishes.
                stopRequested = true;
            }
        }

        private void SerialMonitorForm_FormClosing(object e, FormClosingEventArgs s)
        {
            stopRequested = true;
            // Waits at most 100 × 100 ms = 10 s, then lets the form close even if the worker still
            // runs; the timer does not tick during this wait.
            for (int roundsLeft = 100; operationInProgress && roundsLeft > 0; roundsLeft--)
            {
                Thread.Sleep(100);
            }
        }
    }
}
