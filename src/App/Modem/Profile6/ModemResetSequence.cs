/*
 * Runs a fixed adapter reset and configuration sequence, with a middle block chosen by HeaderId.
 * InitializeModem returns at once when feature 1140 is enabled. Otherwise it resets the adapter
 * and sends three commands. For one of three recognised HeaderId values, it then sends eight
 * commands, writes a line whose reply is read by ReceiveAdapterResponse, and sends one more
 * command. A common tail follows, and its last command ends with InitSequence. Any failure is
 * logged, stored in LastError and rethrown with a fixed message.
 */
using System;
using System.IO.Ports;
using App.Diagnostics2;
using Modem;
using Resources2;

namespace App.Modem.Profile6
{
    public sealed class ModemResetSequence : ModemSession
    {
        

        /// <summary>
        /// Unlike the table-upload initializers, this method changes no read timeout and uploads no
        /// table.
        /// </summary>
        protected override void InitializeModem()
        {
            if (FeatureFlags.IsEnabled(1140))
            {
                return;
            }

            try { 
            ResetAdapter();
                SendCommand(FeatureFlags.GetString2(212)); 
            SendCommand(FeatureFlags.GetString2(216)); SendCommand(FeatureFlags.GetString2(220));
                // The three header branches send the same commands except the third and the
                // seventh. A HeaderId matching none of them skips the block and goes straight to
                // the common tail.
                if (this.HeaderId == FeatureFlags.GetString2(20))
                {
                    SendCommand(FeatureFlags.GetString2(3780)); SendCommand(FeatureFlags.GetString2(200)); SendCommand(FeatureFlags.GetString2(668));
                    SendCommand(FeatureFlags.GetString2(208)); SendCommand(FeatureFlags.GetString2(3784)); SendCommand(FeatureFlags.GetString2(3788));
                    // The last command is written without a reply read, and ReceiveAdapterResponse follows
                    // before the next command is sent.
                    SendCommand(FeatureFlags.GetString2(3792)); SendCommand(FeatureFlags.GetString2(3796)); WriteLine(FeatureFlags.GetString2(180));
                    ReceiveAdapterResponse();SendCommand(FeatureFlags.GetString2(592));
                }
                else if (this.HeaderId == FeatureFlags.GetString2(16))
                {
                    SendCommand(FeatureFlags.GetString2(3780)); SendCommand(FeatureFlags.GetString2(200)); SendCommand(FeatureFlags.GetString2(204));
                    SendCommand(FeatureFlags.GetString2(208)); SendCommand(FeatureFlags.GetString2(3784)); SendCommand(FeatureFlags.GetString2(3788));
                    SendCommand(FeatureFlags.GetString2(3800)); SendCommand(FeatureFlags.GetString2(3796)); WriteLine(FeatureFlags.GetString2(180));
                    ReceiveAdapterResponse();SendCommand(FeatureFlags.GetString2(592));
                }else if (this.HeaderId == FeatureFlags.GetString2(2308))
                {
                    SendCommand(FeatureFlags.GetString2(3780)); SendCommand(FeatureFlags.GetString2(200)); SendCommand(FeatureFlags.GetString2(3804));
                    SendCommand(FeatureFlags.GetString2(208)); SendCommand(FeatureFlags.GetString2(3784)); SendCommand(FeatureFlags.GetString2(3788));
                    SendCommand(FeatureFlags.GetString2(3808)); SendCommand(FeatureFlags.GetString2(3796)); WriteLine(FeatureFlags.GetString2(180));
                ReceiveAdapterResponse(); SendCommand(FeatureFlags.GetString2(592));
                }
                // The common tail repeats the three opening commands before the remaining
                // configuration.
                SendCommand(FeatureFlags.GetString2(212)); SendCommand(FeatureFlags.GetString2(216));
            SendCommand(FeatureFlags.GetString2(220)); SendCommand(FeatureFlags.GetString2(3812)); SendCommand(FeatureFlags.GetString2(232));
                SendCommand(FeatureFlags.GetString2(236)); SendCommand(FeatureFlags.GetString2(252));
            // The final command is GetString2(3816) followed directly by InitSequence, with
            // nothing added between them.
            SendCommand(FeatureFlags.GetString2(1528)); SendCommand(FeatureFlags.GetString2(3816) + InitSequence);
            }
            catch (Exception ex)
            {
                // The detailed message stays in the log and LastError; the caller receives only
                // the GetString2(760) text.
                TraceLogger.AppendLog(ex.Message, 1);
                LastError = ex.Message;
                throw new Exception(FeatureFlags.GetString2(760));
            }
        }
    } 
}
