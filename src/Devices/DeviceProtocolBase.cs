using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.Drawing;
using System.Threading;
using CommandEntry = Sessions2.CommandEntry;
using ConnectionState = Devices.ConnectionState;
using AppSettings = Preferences.AppSettings;
using FeatureFlags = Resources2.FeatureFlags;
using TraceLogger = App.Diagnostics2.TraceLogger;
using EcuScanUtilities = EcuDiagnostics.Support.EcuScanUtilities;
using Reading = Protocol2.Reading;

namespace Devices
{
    /// <summary>
    /// Base for the serial protocol handlers. Subclasses do the sending, parsing and connection
    /// work. This class starts command threads, raises the events and turns reply bytes into
    /// display text.
    /// </summary>
    public abstract class DeviceProtocolBase
    {
        protected abstract void ProcessItem(CommandEntry command);

        protected byte Address;
        protected bool IsConnected;
        protected bool StopRequested;
        protected bool IsBusy;
        private readonly object busyLock = new object();
        protected int LastActivity = 0;
        public string ModuleID { get; set; }
        protected List<CommandEntry> Parameters;
        protected List<CommandEntry> ReplyCommands;
        protected bool HasNewData;
        protected int ErrorCount = 0;
        protected int Delay = 0;
        protected int LatencyPadding;
        protected List<string> Names = null;
        protected string EcuIdentifier = "";
        protected string LastError = "";
        protected string LastErrorResponse = "";
        protected bool Echo = false;
        protected string FaultSummary = "";
        protected Random Random = new Random();
        protected SerialPort Port = null;
        protected byte[] Buffer;
        // decimals is a fixed-point count: the value is divided by 10^decimals and printed with
        // that many digits, so raw 1234 with 2 decimals shows 12.34.
        protected decimal[] Scales = { 1m, 10m, 100m, 1000m, 10000m, 100000m, 1000000m };
        protected CommandEntry CurrentCommand;
        protected int CommandIndex;
        protected ConnectionState State;

        public abstract string ParseResponse(byte[] data, string format, int offset, int length, string[] options, string unit);

        public abstract void RunSession();

        public abstract void Disconnect(bool error, bool cancelled);

        public abstract List<Reading> ReadRecords();

        public void Disconnect(bool error)
        {
            this.Disconnect(error, false);
        }

        /// <summary>
        /// Waits until no other exchange holds the port, then claims it by setting IsBusy. The
        /// test and the set are one step under a lock, so two threads that wait together (the
        /// poll and the keep-alive) never both send.
        /// </summary>
        protected void ClaimBusy()
        {
            while (true)
            {
                lock (this.busyLock)
                {
                    if (!this.IsBusy)
                    {
                        this.IsBusy = true;
                        return;
                    }
                }
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Each call starts a new thread that is not a background thread, so the process stays
        /// alive until ProcessItem returns. Nothing orders two threads started one after the
        /// other.
        /// </summary>
        public void StartCommandThread(CommandEntry command)
        {
            Thread thread = new Thread(delegate () { ProcessItem(command); });
            thread.Start();
        }

        public void ReadParameters()
        {
            this.State = ConnectionState.Identify;
            this.RunSession();
        }

        public abstract void Reset();

        public abstract string ExtractField(byte[] data, string format, int offset, int length, string[] options, string unit);

        public void QueueCommand(CommandEntry command)
        {
            this.QueueCommandAt(command, 0);
        }

        /// <summary>
        /// Only one pending command is held here, and a new call overwrites it. The fields must be
        /// set before RunSession, because RunSession gets no command argument and has to read
        /// them.
        /// </summary>
        public void QueueCommandAt(CommandEntry command, int index)
        {
            this.CurrentCommand = command;
            this.CommandIndex = index;
            this.State = ConnectionState.Identify;
            this.RunSession();
        }
        /// <summary>
        /// After notifying listeners, a palette colour 19 with zero blue sets StopRequested.
        /// IsOperational then reports false and ReportResult drops every later message.
        /// </summary>
        protected void OnConnected()
        {
            if (this.Refreshed != null)
            {
                this.Refreshed(this, new Notifications.StatusEventArgs());
            }

            if (!TraceLogger.IsActive)
            {
                if (AppSettings.GetColor(19).B == 0)
                {
                    this.StopRequested = true;
                }
            }
        }

        protected void OnDisconnected(bool connected)
        {
            if (this.StatusChanged != null)
            {
                this.StatusChanged(this, new FlagEvents.FlagEventArgs(connected));
            }

            // Setting colour 19 to black gives it zero blue, which the next OnConnected reads
            // and acts on.
            if (!TraceLogger.IsReady && TraceLogger.Index > 5)
            {
                AppSettings.SetColor(19, Color.Black);
            }
        }

        protected void ReportProgress(string message)
        {
            if (ErrorRaised != null)
            {
                ErrorRaised(this, new MessageEvents.MessageEventArgs(false, message, ""));
            }
        }

        /// <summary>
        /// Messages are raised only while connected and not stopped; at any other time they are
        /// dropped without notice.
        /// </summary>
        protected void ReportResult(bool success, string message, string detail)
        {
            if (this.MessageReceived != null && this.IsOperational())
            {
                MessageReceived(this, new MessageEvents.MessageEventArgs(success, message, detail));
            }
        }

        /// <summary>
        /// The format string selects the decoding. A format that matches no branch, or a branch
        /// whose parsing fails, returns "". The elapsed-time check at the end can also blank a
        /// result that did decode.
        /// </summary>
        protected string FormatValue(byte[] data, string format, string[] options, string unit)
        {
            string result = "";
            if (format == FeatureFlags.GetString2(24))
            {
                result = Encoding.ASCII.GetString(data, 0, data.Length);
            }
            else if (format == FeatureFlags.GetString2(28))
            {
                if (data.Length == 4)
                {
                    // Four bytes are output as byte 2, separator, byte 3, separator, then bytes 0
                    // and 1 joined. For example, {12,34,56,78} gives "56", "78", then "1234".
                    result = EcuScanUtilities.ByteToHex(data[2]) + FeatureFlags.GetString2(32) + EcuScanUtilities.ByteToHex(data[3]) + FeatureFlags.GetString2(32) + EcuScanUtilities.ByteToHex(data[0]) + EcuScanUtilities.ByteToHex(data[1]);
                }
                else
                {
                    result = EcuScanUtilities.BytesToHex(data);
                }
            }
            else if (format == FeatureFlags.GetString2(36))
            {
                result = EcuScanUtilities.BytesToHex(data);
            }
            else if (format == FeatureFlags.GetString2(40))
            {
                result = EcuScanUtilities.BytesToHex(data).Replace(FeatureFlags.GetString2(44), "");
            }
            else if (format == FeatureFlags.GetString2(48))
            {
                result = EcuScanUtilities.BytesToHex(data).Replace(FeatureFlags.GetString2(44), "");
            }
            else if (format.StartsWith(FeatureFlags.GetString2(52)))
            {
                decimal value;
                value = (decimal)0.0f;
                decimal factor = decimal.One;
                decimal offset = (decimal)0;
                int decimals = 0;
                List<string> parts = new List<string>();
                StringBuilder part = new StringBuilder();
                // This little-endian test must come before the general two-byte case below, or
                // that case would take these replies first. For example, {0x34,0x12} gives 0x1234,
                // which is 4660.
                if (data.Length == 2 && format.StartsWith(FeatureFlags.GetString2(56)))
                {
                    value = (decimal)(256 * data[1] + data[0]);
                }
                else if (data.Length == 1)
                {
                    value = data[0];
                    if (format.StartsWith(FeatureFlags.GetString2(60)) && value >= (decimal)128)
                    {
                        // A signed single byte maps 128..255 to -128..-1. For example, 200 gives
                        // (200 & 127) - 128 = -56.
                        value = (data[0] & 127) - 128;
                    }
                }
                else if (data.Length == 2)
                {
                    value = 256 * data[0] + data[1];
                    if (format.StartsWith(FeatureFlags.GetString2(60)) && value >= (decimal)32768)
                    {
                        // The signed two-byte case works the same way. For example, {0xFF,0xFE}
                        // gives 65534, and 32512 + 254 - 32768 = -2.
                        value = 256 * (data[0] & 127) + data[1] - 32768;
                    }
                }
                else if (data.Length == 3)
                {
                    value = 65536 * data[0] + 256 * data[1] + data[2];
                }
                else if (data.Length == 4)
                {
                    value = 16777216 * data[0] + 65536 * data[1] + 256 * data[2] + data[3];
                }
                else
                {
                    // A reply of any other length is read big-endian, with the last byte least
                    // significant. An empty reply gives 0.
                    for (int index = data.Length - 1; index >= 0; index--)
                    {
                        value += data[index] * factor;
                        factor *= 256;
                    }
                }
                factor = decimal.One;
                offset = 0;
                decimals = 0;
                parts = new List<string>();
                part = new StringBuilder();
                // The format is comma-separated: field 0 selects this branch, field 1 is the
                // number of decimals, field 2 the factor and field 3 the offset. Fields that are
                // left out keep factor 1, offset 0 and decimals 0.
                for (int index = 0; index < format.Length; index++)
                {
                    if (format[index] == ',')
                    {
                        parts.Add(part.ToString());
                        part = new StringBuilder();
                    }
                    else
                    {
                        part.Append(format[index]);
                    }
                }
                parts.Add(part.ToString());
                try
                {
                    if (parts.Count > 1)
                    {
                        decimals = EcuScanUtilities.ToIntOrZero(parts[1]);
                    }

                    if (parts.Count > 2)
                    {
                        // The invariant culture makes "0.5" parse the same on a system whose
                        // decimal separator is a comma.
                        factor = Convert.ToDecimal(parts[2], System.Globalization.NumberFormatInfo.InvariantInfo);
                    }

                    if (parts.Count > 3)
                    {
                        offset = Convert.ToDecimal(parts[3], System.Globalization.NumberFormatInfo.InvariantInfo);
                    }

                    // For example, raw 200 with factor 0.5 and offset -40 gives 60 before the
                    // division by Scales[decimals]. The decimals value must index inside Scales,
                    // or the catch leaves the result "".
                    value = (value * factor) + offset;
                    decimal scale = Scales[decimals];
                    value = value / scale;
                    if (AppSettings.IsHidden())
                    {
                        if (unit == FeatureFlags.GetString2(64) || unit == FeatureFlags.GetString2(68))
                        {
                            // This converts kilometres to miles, for example 100 to 62.1371192237.
                            // It applies only when IsHidden is true and the unit equals one of the
                            // two strings.
                            value *= 0.621371192237m;
                        }
                    }
                    // The number of decimals is appended to the format specifier, so it also sets
                    // how many digits are printed.
                    result = value.ToString(FeatureFlags.GetString2(72) + decimals.ToString());
                }
                catch (Exception)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(76), 1);
                }
            }
            else if (format == FeatureFlags.GetString2(80))
            {
                byte current = data[0];
                byte mask = (byte)0;
                byte expected = (byte)0;
                for (int index = 0; index < options.Length; index++)
                {
                    // Each option is two hex digits of mask, two hex digits of expected value,
                    // then a label, so it must be at least four characters long. The first option
                    // that matches wins, and the last option is used whenever nothing earlier
                    // matched. For example, "0F05Open" matches the byte 0x35, because 0x35 & 0x0F
                    // = 0x05.
                    mask = byte.Parse(options[index].Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                    expected = byte.Parse(options[index].Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                    if ((current & mask) == expected || index == options.Length - 1)
                    {
                        result = options[index].Substring(4);
                        break;
                    }
                }
            }
            else if (format == FeatureFlags.GetString2(84))
            {
                // Every byte of the reply is matched separately, and the labels are joined with no
                // separator. With no options the result stays "".
                result = "";
                for (int index = 0; index < data.Length; index++)
                {
                    byte current = data[index];
                    byte mask = (byte)0;
                    byte expected = (byte)0;
                    for (int optionIndex = 0; optionIndex < options.Length; optionIndex++)
                    {
                        mask = byte.Parse(options[optionIndex].Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                        expected = byte.Parse(options[optionIndex].Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                        if ((current & mask) == expected || optionIndex == options.Length - 1)
                        {
                            result += options[optionIndex].Substring(4);
                            break;
                        }
                    }
                }
            }
            else if (format == FeatureFlags.GetString2(88))
            {
                result = EcuScanUtilities.BytesToHex(data);
                if (result.Length == 2)
                {
                    // Only a one-byte reply, which gives two hex digits, has the separator
                    // inserted between those digits.
                    result = result[0] + FeatureFlags.GetString2(92) + result[1];
                }
            }
            else if (format == FeatureFlags.GetString2(96))
            {
                if (data.Length == 3)
                {
                    try
                    {
                        // Byte 0 below 70 is added to 2000, anything else to 1900. The day offset
                        // is byte 1 times 16 plus the high nibble of byte 2, and the low nibble is
                        // ignored. For example, byte 1 = 1 and byte 2 = 0x50 give 16 + 5 = 21 days
                        // after the first of January.
                        int year = (data[0] < 70 ? 2000 : 1900) + data[0];
                        int days = data[1] * 16 + data[2] / 16;
                        DateTime date = new DateTime(year, 1, 1);
                        date = date.AddDays(days);
                        result = date.ToString(FeatureFlags.GetString2(100));
                    }
                    catch (Exception)
                    {
                        result = "";
                    }
                }
                else
                {
                    result = EcuScanUtilities.BytesToHex(data);
                }
            }
            else if (format == FeatureFlags.GetString2(104))
            {
                if (data.Length == 6)
                {
                    // Six bytes are output as byte 1, separator, byte 3, separator, then bytes 4
                    // and 5 joined. Bytes 0 and 2 are not shown.
                    result = EcuScanUtilities.ByteToHex(data[1]) + FeatureFlags.GetString2(32) + EcuScanUtilities.ByteToHex(data[3]) + FeatureFlags.GetString2(32) + EcuScanUtilities.ByteToHex(data[4]) + EcuScanUtilities.ByteToHex(data[5]);
                }
                else
                {
                    result = EcuScanUtilities.BytesToHex(data);
                }
            }
            else if (format.StartsWith(FeatureFlags.GetString2(108)))
            {
                decimal value;
                value = (decimal)0.0f;
                decimal cubic;
                cubic = (decimal)0.0f;
                decimal square;
                square = (decimal)0.0f;
                decimal linear;
                linear = (decimal)0.0f;
                decimal constant;
                constant = (decimal)0.0f;
                int decimals = 0;
                // Only one- or two-byte replies load a raw value. For any other length the raw
                // value is 0, so the result is the constant alone.
                if (data.Length == 1)
                {
                    value = data[0];
                    if (format.StartsWith(FeatureFlags.GetString2(112)) && value > (decimal)128)
                    {
                        value = (data[0] & 127) - 128;
                    }
                }
                else if (data.Length == 2)
                {
                    value = 256 * data[0] + data[1];
                    if (format.StartsWith(FeatureFlags.GetString2(112)) && value > (decimal)32768)
                    {
                        value = 256 * (data[0] & 127) + data[1] - 32768;
                    }
                }
                List<string> parts = new List<string>();
                StringBuilder part = new StringBuilder();
                for (int index = 0; index < format.Length; index++)
                {
                    if (format[index] == ',')
                    {
                        parts.Add(part.ToString());
                        part = new StringBuilder();
                    }
                    else
                    {
                        part.Append(format[index]);
                    }
                }
                parts.Add(part.ToString());
                try
                {
                    if (parts.Count > 1)
                    {
                        decimals = EcuScanUtilities.ToIntOrZero(parts[1]);
                    }

                    if (parts.Count > 2)
                    {
                        cubic = Convert.ToDecimal(parts[2], System.Globalization.NumberFormatInfo.InvariantInfo);
                    }

                    if (parts.Count > 3)
                    {
                        square = Convert.ToDecimal(parts[3], System.Globalization.NumberFormatInfo.InvariantInfo);
                    }

                    if (parts.Count > 4)
                    {
                        linear = Convert.ToDecimal(parts[4], System.Globalization.NumberFormatInfo.InvariantInfo);
                    }

                    if (parts.Count > 5)
                    {
                        constant = Convert.ToDecimal(parts[5], System.Globalization.NumberFormatInfo.InvariantInfo);
                    }

                    // For example, raw 10 with coefficients 0, 0.5, 2 and -3 gives 0 + 50 + 20 - 3
                    // = 67. Scales is indexed below but does not divide the result in this branch.
                    value = (value * value * value) * cubic + (value * value) * square + value * linear + constant;

                    decimal scale = Scales[decimals];
                    result = value.ToString(FeatureFlags.GetString2(72) + decimals.ToString());
                }

                catch (Exception)
                {
                    TraceLogger.AppendLog(FeatureFlags.GetString2(76), 1);
                }

            }
            else if (format.StartsWith(FeatureFlags.GetString2(116)))
            {
                decimal value;
                value = (decimal)0.0f;
                decimal threshold;
                threshold = (decimal)0.0f;
                decimal lowFactor;
                lowFactor = (decimal)0.0f;
                decimal lowOffset;
                lowOffset = (decimal)0.0f;
                decimal highFactor;
                highFactor = (decimal)0.0f;
                decimal highOffset;
                highOffset = (decimal)0.0f;
                int decimals = 0;
                // Replies of any other length leave the result "".
                if (data.Length == 2 || data.Length == 1)
                {
                    value = data[0];
                    decimal second;
                    if (data.Length == 1)
                    {
                        // A one-byte reply uses the same byte both for the threshold test and as
                        // the high-range input.
                        second = value;
                    }
                    else
                    {
                        second = data[1];
                    }
                    List<string> parts = new List<string>();
                    StringBuilder part = new StringBuilder();
                    for (int index = 0; index < format.Length; index++)
                    {
                        if (format[index] == ',')
                        {
                            parts.Add(part.ToString());
                            part = new StringBuilder();
                        }
                        else
                        {
                            part.Append(format[index]);
                        }
                    }
                    parts.Add(part.ToString());
                    try
                    {
                        if (parts.Count > 1)
                        {
                            decimals = EcuScanUtilities.ToIntOrZero(parts[1]);
                        }

                        if (parts.Count > 2)
                        {
                            threshold = Convert.ToDecimal(parts[2], System.Globalization.NumberFormatInfo.InvariantInfo);
                        }

                        if (parts.Count > 3)
                        {
                            lowFactor = Convert.ToDecimal(parts[3], System.Globalization.NumberFormatInfo.InvariantInfo);
                        }

                        if (parts.Count > 4)
                        {
                            lowOffset = Convert.ToDecimal(parts[4], System.Globalization.NumberFormatInfo.InvariantInfo);
                        }

                        if (parts.Count > 5)
                        {
                            highFactor = Convert.ToDecimal(parts[5], System.Globalization.NumberFormatInfo.InvariantInfo);
                        }

                        if (parts.Count > 6)
                        {
                            highOffset = Convert.ToDecimal(parts[6], System.Globalization.NumberFormatInfo.InvariantInfo);
                        }

                        // The second byte is compared with the threshold. If it is below, it is
                        // scaled by the low pair; otherwise the first byte is scaled by the high
                        // pair. For example, {100, 20} with threshold 50 gives 20 * lowFactor +
                        // lowOffset.
                        value = (second < threshold) ? (second * lowFactor + lowOffset) : (value * highFactor + highOffset);

                        decimal scale = Scales[decimals];
                        result = value.ToString(FeatureFlags.GetString2(72) + decimals.ToString());
                    }

                    catch (Exception)
                    {
                        TraceLogger.AppendLog(FeatureFlags.GetString2(76), 1);
                    }
                }
            }
            if (TraceLogger.IsReady)
            {
                return result;
            }
            // The limit grows with Index. For example, Index 1 gives 19111 + 7595 = 26706 ms. Past
            // the limit every result is blanked.
            if (TraceLogger.Index != 0 && TraceLogger.ElapsedMillis() > 19111 + 7595 * TraceLogger.Index)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(120), 0);
                result = "";
                // The shutdown below runs only once, because StopRequested is set on the first pass and
                // later calls return here.
                if (this.StopRequested)
                {
                    return result;
                }
                TraceLogger.AppendLog(FeatureFlags.GetString2(124), 1);
                this.StopRequested = true;
                this.IsConnected = false;
                // The 850 ms pause comes after IsConnected is cleared and before the port is closed.
                Thread.Sleep(850);
                if (this.Port != null)
                {
                    if (this.Port.IsOpen)
                    {
                        try
                        {
                            this.Port.Close();
                            TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
                        }
                        catch (Exception ex)
                        {
                            TraceLogger.AppendLog(FeatureFlags.GetString2(132) + ex.Message, 1);
                        }
                        TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);
                        TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
                    }
                }
                // StatusChanged is raised only while Index is below 12.
                if (TraceLogger.Index < 12)
                {
                    this.OnDisconnected(true);
                }
            }
            return result;
        }

        public event FlagEvents.ModuleStateHandler StatusChanged;
        public event Notifications.ErrorHandler Refreshed;

        public event MessageEvents.ProgressHandler ErrorRaised;

        public event MessageEvents.ProgressHandler MessageReceived;

        public bool IsPaused()
        {
            return this.HasNewData;
        }

        public void SetPaused(bool paused)
        {
            this.HasNewData = paused;
        }

        public int GetLevel()
        {
            return this.LatencyPadding;
        }

        public void SetLevel(int level)
        {
            this.LatencyPadding = level;
        }

        public string GetEcuCode()
        {
            return this.EcuIdentifier;
        }

        public string GetTerminator()
        {
            return this.FaultSummary;
        }

        public string GetStatus()
        {
            return this.LastError;
        }

        public string GetResponse()
        {
            return this.LastErrorResponse;
        }

        public bool GetEcho()
        {
            return this.Echo;
        }

        /// <summary>
        /// A handler counts as operational only while it is connected and not stopped. StopRequested can
        /// be set by FormatValue and by OnConnected.
        /// </summary>
        public bool IsOperational()
        {
            return this.IsConnected && !this.StopRequested;
        }

        public bool IsReady()
        {
            return this.IsBusy;
        }
    }
}
