/*
 * Drives a serial adapter, through line-based text commands, to scan a list of control units, read
 * their values and decode their fault records. RunSession probes the adapter, then for each
 * matching list entry sends setup commands, checks an opening reply, fills ReplyCommands through
 * SendCommand and ExtractField, and reads faults with ReadRecords or ReadFaultsAlternate. Every
 * request goes through SendCommand, which serializes callers with IsBusy, retries some empty or
 * negative replies and counts consecutive failures toward a disconnect. Exchange and
 * ExchangeAlternate split a request into hex frames, write them, and parse the text reply into a
 * byte array whose first byte is the payload count, so reply checks and ExtractField look from
 * index 1 onward.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.Management;

namespace Modem {
/// <summary>
/// Port, WriteLine, ReadLine, IsBusy, HeaderId and the other members used here but not declared
/// here come from Core.SessionBase or its bases.
/// </summary>
public abstract class ModemSession : Core.SessionBase {
/// <summary>
/// When TraceLogger.IsReady is set, ReadRecords and ReadFaultsAlternate decode these bytes instead
/// of sending a request, so they must hold a reply in the same count-prefixed layout that Exchange
/// returns.
/// </summary>
protected byte[] cachedResponse;

/// <summary>
/// Request sent by ReadRecords, and sent a second time when the first reply fails its check.
/// </summary>
protected byte[] pollCommand;

protected byte[] initCommand;

protected byte[] simCommand;

/// <summary>
/// Request sent by ReadFaultsAlternate when no cached reply is used; it is never resent.
/// </summary>
protected byte[] listCommand;

protected byte[] storeCommand;

protected byte[] signalCommand;

/// <summary>
/// Characters stripped from the start of each adapter reply in Exchange and ExchangeAlternate
/// before error markers and line prefixes are tested.
/// </summary>
private char[] trimChars;

// The probe header of the scan; HeaderId changes to each answering entry's header.
private string activeProtocol;

/// <summary>
/// When true, Exchange still returns an empty array on an error reply but leaves LastError and
/// LastErrorResponse unchanged.
/// </summary>
private bool suppressErrors;

/// <summary>
/// Called once by RunSession, after the dirty-flag wait and before the four setup commands; a throw
/// from it ends the scan through RunSession's catch.
/// </summary>
protected abstract void InitializeModem();

/// <summary>
/// Probes the adapter, then queries each list entry that matches the probe header. Entries that
/// answer are filled with values, identification and faults and reported through OnEcuFound. Any
/// exception stops the scan, and Disconnect(false) runs on both paths.
/// </summary>
public override void RunSession() {
try {
App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(1292),0);
App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(2280)+HeaderId+Resources2.FeatureFlags.GetString2(32)+InitSequence,0);
// Checks TraceLogger.IsDirty five times, 100 ms apart, about half a second in all. The exception
// message is the same string the outer catch compares against to set the localized LastError.
for(int attempt=0;attempt<5;attempt++) {if(App.Diagnostics2.TraceLogger.IsDirty) {
throw new Exception(Resources2.FeatureFlags.GetString2(144));
}
System.Threading.Thread.Sleep(100);
}InitializeModem();
// Four fixed setup commands go out in this order before the probe line is written.
SendCommand(Resources2.FeatureFlags.GetString2(2284));
SendCommand(Resources2.FeatureFlags.GetString2(2288));
SendCommand(Resources2.FeatureFlags.GetString2(2292));
SendCommand(Resources2.FeatureFlags.GetString2(2296));
// The probe is written as a raw line, so its reply lines are read here with ReadLine rather than
// through SendCommand.
WriteLine(Resources2.FeatureFlags.GetString2(1420));
string response = Resources2.FeatureFlags.GetString2(58);
int validCount=0;
int startTime=App.Diagnostics2.TraceLogger.ElapsedMillis();
// Reads at most five lines; a line counts when it is longer than three characters and contains
// none of the three marker strings. The 5000 ms limit is checked only between reads, and a read
// exception ends the loop with the count reached so far.
try {
for(int i=0;i<5;i++) {
response=ReadLine();
if(response.Length>3&&!response.Contains(Resources2.FeatureFlags.GetString2(444))&&!response.Contains(Resources2.FeatureFlags.GetString2(2300))&&!response.Contains(Resources2.FeatureFlags.GetString2(2304)))
{
validCount++;
}
if(App.Diagnostics2.TraceLogger.ElapsedMillis()>startTime+5000) {
break;
}
}
} catch(Exception) {}
// A further line is written and the adapter's answer drained, any error ignored, before the dirty
// flag is checked again.
WriteLine(Resources2.FeatureFlags.GetString2(58));
try {
ReceiveAdapterResponse();
} catch(Exception) {}
if(App.Diagnostics2.TraceLogger.IsDirty) {
throw new Exception(Resources2.FeatureFlags.GetString2(144));
}
// At least three valid lines out of five are needed; with fewer, no entry is queried and control
// goes straight to Disconnect(false).
if(validCount>2) {
SendCommand(Resources2.FeatureFlags.GetString2(220));
// originalHeader keeps the probe header, because HeaderId is overwritten with each answering
// entry's header.
string originalHeader=HeaderId;
activeProtocol=originalHeader;
// PortIndex 15 takes precedence over the header comparisons; a header matching none of the three
// strings sends no extra command.
if(Preferences.AppSettings.PortIndex()==15) {
SendCommand(Resources2.FeatureFlags.GetString2(228));
} else if(HeaderId==Resources2.FeatureFlags.GetString2(20)) {
SendCommand(Resources2.FeatureFlags.GetString2(224));
} else if(HeaderId==Resources2.FeatureFlags.GetString2(16)) {
SendCommand(Resources2.FeatureFlags.GetString2(228));
} else if(HeaderId==Resources2.FeatureFlags.GetString2(2308)) {
SendCommand(Resources2.FeatureFlags.GetString2(228));
}
// EcuList is walked in order. An entry whose Protocol differs from the probe header is skipped,
// and in special mode B or with PortIndex 15 an entry whose Interface differs from InitSequence is
// skipped too.
foreach(ScanForms.ListEntry entry in EcuList) {
bool useAlternateFaults=false;
if(entry.Protocol!=originalHeader)
{
continue;
}
if(entry.Interface!=InitSequence&&Preferences.AppSettings.IsSpecialModeB()) {
continue;
}
if(entry.Protocol != originalHeader)
{
continue;
}
if(entry.Interface!=InitSequence&&Preferences.AppSettings.PortIndex()==15) {
continue;
}
// Address setup: the address byte is written as hex together with the entry's Bus string, and
// entries on the one special Bus value get a different command set from all other entries.
SendCommand(Resources2.FeatureFlags.GetString2(2312)+entry.Bus+EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(entry.Address));
SendCommand(Resources2.FeatureFlags.GetString2(244)+EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(entry.Address)+entry.Bus);
if(entry.Bus==Resources2.FeatureFlags.GetString2(2316)) {
SendCommand(Resources2.FeatureFlags.GetString2(2320));
SendCommand(Resources2.FeatureFlags.GetString2(2324)+EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(entry.Address)+entry.Bus);
SendCommand(Resources2.FeatureFlags.GetString2(2328));
SendCommand(Resources2.FeatureFlags.GetString2(2332));
} else {
SendCommand(Resources2.FeatureFlags.GetString2(2296));
SendCommand(Resources2.FeatureFlags.GetString2(2324)+EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(entry.Address)+entry.Bus);
SendCommand(Resources2.FeatureFlags.GetString2(2328));
SendCommand(Resources2.FeatureFlags.GetString2(2336));
}
SendCommand(Resources2.FeatureFlags.GetString2(256));
// Opening request. A reply with 127 in byte 1 and 18 in byte 3 is answered by sending the second
// request in its place.
byte[] reply = SendCommand(EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(Resources2.FeatureFlags.GetString2(2340)));
if(App.Diagnostics2.TraceLogger.IsDirty) {
throw new Exception(Resources2.FeatureFlags.GetString2(144));
}
if(reply.Length>3&&reply[1]==127&&reply[3]==18) {
reply=SendCommand(EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(Resources2.FeatureFlags.GetString2(2344)));
}
// An empty reply on any bus but the special one gets one more try after an extra command; if that
// try draws the 127/18 reply, the second request is sent and the entry's faults will be read with
// ReadFaultsAlternate.
if(reply.Length==0&&entry.Bus!=Resources2.FeatureFlags.GetString2(2316)) {
SendCommand(Resources2.FeatureFlags.GetString2(2320));
reply=SendCommand(EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(Resources2.FeatureFlags.GetString2(2340)));
if(reply.Length>3&&reply[1]==127&&reply[3]==18) {
reply=SendCommand(EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(Resources2.FeatureFlags.GetString2(2344)));
useAlternateFaults=true;
}
}
// Only a reply longer than two bytes whose byte 1 is 80 marks the entry as answering; anything
// else skips it with no report.
if(reply.Length<=2||reply[1]!=80) {
continue;
}
HeaderId=entry.Bus;
Address=entry.Address;
// The cache is new for each entry and keyed by the hex of a command's first frame, so commands
// sharing a request send it once per entry and decode the stored reply with their own format,
// offset and length. Example: two commands with the same first frame and offsets 0 and 2 cause one
// SendCommand call.
SortedList<string,byte[]> cache=new SortedList<string,byte[]>();
for(int index=0;index<ReplyCommands.Count;index++) {
Sessions2.CommandEntry command=ReplyCommands[index];
if(App.Diagnostics2.TraceLogger.IsDirty) {
throw new Exception(Resources2.FeatureFlags.GetString2(144));
}
if(cache.ContainsKey(EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(command.Frames[0]))) {
byte[] cached=cache[EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(command.Frames[0])];
command.SetValue(ExtractField(cached,command.Format,command.Offset,command.Length,command.Labels,command.Unit));
} else {
byte[] data=SendCommand(command.Frames[0]);
command.SetValue(ExtractField(data,command.Format,command.Offset,command.Length,command.Labels,command.Unit));
// The cache keeps this first reply; the replacement replies fetched below for command 10455 are
// not stored.
cache.Add(EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(command.Frames[0]),data);
// Command 10455 with format 36 may be re-read: when the reply hex matches one of four strings, the
// entry is on the special bus, or the address is 66 to 69, 71 or 72, a second request is sent and
// two bytes at offset 2 are read with format 2056.
if(command.Id==10455&&command.Format==Resources2.FeatureFlags.GetString2(36)) {
if(EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(data)==Resources2.FeatureFlags.GetString2(2036)||EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(data)==Resources2.FeatureFlags.GetString2(2040)||EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(data)==Resources2.FeatureFlags.GetString2(2044)||EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(data)==Resources2.FeatureFlags.GetString2(2048)||entry.Bus==Resources2.FeatureFlags.GetString2(2316)||entry.Address==66||entry.Address==67||entry.Address==68||entry.Address==69||entry.Address==71||entry.Address==72) {
data=SendCommand(EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(Resources2.FeatureFlags.GetString2(2052)));
command.SetValue(ExtractField(data,Resources2.FeatureFlags.GetString2(2056),2,2,command.Labels,command.Unit));
}
// This test sees the replacement reply if one was just fetched; a match sends a third request,
// re-reads the value and switches the entry to ReadFaultsAlternate.
if(EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(data)==Resources2.FeatureFlags.GetString2(2060)) {
data=SendCommand(EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(Resources2.FeatureFlags.GetString2(2064)));
command.SetValue(ExtractField(data,Resources2.FeatureFlags.GetString2(2056),2,2,command.Labels,command.Unit));
useAlternateFaults=true;
}
}
}
// EcuIdentifier takes the value of command 10455 whether it came from the cache or a fresh read,
// and is later copied to entry.EcuCode.
if(command.Id==10455) {
EcuIdentifier=command.GetValue();
}
}
// Faults are read only in the ReadFaults state, after a 100 ms pause; the flag set above picks the
// decoder, and a null from either is stored as it is.
if(State==Devices.ConnectionState.ReadFaults)
{
System.Threading.Thread.Sleep(100);
if(useAlternateFaults) {
entry.Faults=ReadFaultsAlternate();
} else {
entry.Faults=ReadRecords();
}
}
entry.EcuCode=EcuIdentifier;
entry.Commands=ReplyCommands;
App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(2348)+entry.Category+Resources2.FeatureFlags.GetString2(780)+entry.Title,0);
App.Diagnostics2.TraceLogger.AppendLog(originalHeader+Resources2.FeatureFlags.GetString2(2352)+EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(entry.Address)+Resources2.FeatureFlags.GetString2(2352)+entry.Bus,0);
App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(2356)+EcuIdentifier,0);
// OnEcuFound is raised once for each answering entry, after its values, identifier and faults are
// set.
OnEcuFound(entry);
}
}
} catch(System.Exception ex) {
// Only the dirty-flag exception sets the localized LastError; every exception is logged, and the
// scan stops at the entry being handled.
if(ex.Message==Resources2.FeatureFlags.GetString2(144)) {
LastError=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1320));
}
App.Diagnostics2.TraceLogger.AppendLog(ex.Message,2);
App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(284),1);
}
Disconnect(false);
}

/// <summary>
/// Decodes the fault reply into readings. Byte 1 must be 89 with at least three bytes; one resend
/// is tried, then null is returned. Records are four bytes from index 4: two code bytes, a type
/// byte and a status byte. Example: a 12-byte reply yields records at 4 and 8, because the loop
/// runs while pos is below Length-3 = 9.
/// </summary>
public override System.Collections.Generic.List<Protocol2.Reading> ReadRecords() {
System.Collections.Generic.List<Protocol2.Reading> faults=new System.Collections.Generic.List<Protocol2.Reading>();
byte[] data;
if(App.Diagnostics2.TraceLogger.IsReady) {
data=cachedResponse;
} else {
data=SendCommand(pollCommand);
}
// A cachedResponse that fails the check also falls through to this resend of pollCommand.
if(data.Length<3||data[1]!=89) {
data=SendCommand(pollCommand);
}
if(data.Length<3||data[1]!=89) {
App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(300),1);
return null;
}
int pos=4;
byte code=0;
while(pos<data.Length-3) {
Protocol2.Reading fault=new Protocol2.Reading();
// Code is the hex of the two code bytes and FullCode adds the type byte; both pass through the
// same Replace with strings 44 and 58.
fault.Code=EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(new byte[] { data[pos],data[pos+1] }).Replace(Resources2.FeatureFlags.GetString2(44),Resources2.FeatureFlags.GetString2(58));
fault.FullCode=EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(new byte[] { data[pos],data[pos+1],data[pos+2] }).Replace(Resources2.FeatureFlags.GetString2(44),Resources2.FeatureFlags.GetString2(58));
fault.Status=data[pos+3];
code=data[pos+2];
fault.Category=GetFailureTypeText(code);
fault.StatusText=GetStatusText(fault.Status);
fault.CountText=GetWarningText(fault.Status);
// Bit 0 of the status marks the fault as active.
fault.IsActive=(fault.Status&1)==1;
string prefix=Resources2.FeatureFlags.GetString2(58);
// The top two bits of the first code byte pick one of four prefixes, which covers every value; the
// low six bits and the second byte form the rest. Example: bytes 0xC1 0x23 give prefix 316, then
// the hex of 0x01 0x23, separator 2152 and the type byte.
if((data[pos]&192)==0) {
prefix=Resources2.FeatureFlags.GetString2(304);
} else if((data[pos]&192)==64) {
prefix=Resources2.FeatureFlags.GetString2(308);
} else if((data[pos]&192)==128) {
prefix=Resources2.FeatureFlags.GetString2(312);
} else if((data[pos]&192)==192) {
prefix=Resources2.FeatureFlags.GetString2(316);
}
fault.DisplayCode=prefix+EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(new byte[] {
(byte)(data[pos]&63),data[pos+1]
}).Replace(Resources2.FeatureFlags.GetString2(44),Resources2.FeatureFlags.GetString2(58))+Resources2.FeatureFlags.GetString2(2152)+EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(data[pos+2]);
// (Status & 9) == 8 means bit 3 set with bit 0 clear; otherwise bit 0 alone picks the second text,
// and with neither bit nothing is added here. GetStatusText applies the same tests.
if((fault.Status&9)==8) {
fault.Details=fault.Details+Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(320))+Resources2.FeatureFlags.GetString2(44);
} else if((fault.Status&1)==1) {
fault.Details=fault.Details+Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(324))+Resources2.FeatureFlags.GetString2(44);
}
// Bit 7 always adds one of two texts: 328 when clear, 332 when set.
if((fault.Status&128)==0) {
fault.Details=fault.Details+Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(328))+Resources2.FeatureFlags.GetString2(44);
} else {
fault.Details=fault.Details+Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(332))+Resources2.FeatureFlags.GetString2(44);
}
faults.Add(fault);
pos+=4;
}
return faults;
}

/// <summary>
/// Maps the type byte to a localized text; any byte not listed keeps the default string 58.
/// </summary>
private string GetFailureTypeText(byte code) {
string text=Resources2.FeatureFlags.GetString2(58);
switch(code) {
case 1: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1616)); break;
case 2: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1620)); break;
case 3: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1624)); break;
case 7: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1628)); break;
case 8: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1632)); break;
case 9: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1636)); break;
case 17: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1640)); break;
case 18: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1644)); break;
case 19: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1648)); break;
case 20: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1652)); break;
case 21: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1656)); break;
case 22: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1660)); break;
case 23: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1664)); break;
case 24: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1668)); break;
case 25: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1672)); break;
case 26: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1676)); break;
case 27: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1680)); break;
case 28: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1684)); break;
case 29: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1688)); break;
case 30: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1692)); break;
case 31: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1696)); break;
case 33: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1700)); break;
case 34: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1704)); break;
case 35: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1708)); break;
case 36: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1712)); break;
case 37: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1716)); break;
case 38: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1720)); break;
case 39: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1724)); break;
case 40: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1728)); break;
case 41: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1732)); break;
case 42: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1736)); break;
case 43: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1740)); break;
case 44: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1744)); break;
case 45: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1748)); break;
case 47: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1752)); break;
case 49: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1756)); break;
case 50: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1760)); break;
case 51: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1764)); break;
case 52: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1768)); break;
case 53: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1772)); break;
case 54: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1776)); break;
case 55: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1780)); break;
case 56: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1784)); break;
case 57: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1788)); break;
case 58: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1792)); break;
case 59: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1796)); break;
case 60: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1800)); break;
case 65: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1804)); break;
case 66: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1808)); break;
case 67: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1812)); break;
case 68: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1816)); break;
case 69: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1820)); break;
case 70: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1824)); break;
case 71: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1828)); break;
case 72: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1832)); break;
case 73: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1836)); break;
case 74: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1840)); break;
case 75: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1844)); break;
case 76: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1848)); break;
case 77: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1852)); break;
case 81: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1856)); break;
case 84: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1860)); break;
case 85: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1864)); break;
case 86: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1868)); break;
case 97: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1872)); break;
case 98: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1876)); break;
case 99: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1880)); break;
case 100: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1884)); break;
case 101: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1888)); break;
case 102: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1892)); break;
case 103: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1896)); break;
case 104: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1900)); break;
case 113: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1904)); break;
case 114: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1908)); break;
case 115: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1912)); break;
case 116: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1916)); break;
case 118: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1920)); break;
case 119: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1924)); break;
case 120: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1928)); break;
case 121: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1932)); break;
case 122: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1936)); break;
case 123: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1940)); break;
case 129: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1944)); break;
case 130: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1948)); break;
case 131: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1952)); break;
case 132: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1956)); break;
case 133: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1960)); break;
case 134: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1964)); break;
case 135: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1968)); break;
case 136: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1972)); break;
case 143: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1976)); break;
case 146: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1980)); break;
case 147: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1984)); break;
case 148: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1988)); break;
case 149: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1992)); break;
case 150: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1996)); break;
case 151: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(2000)); break;
case 152: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(2004)); break;
case 154: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(2008)); break;
case 155: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(2012)); break;
case 156: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(2016)); break;
case 157: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(2020)); break;
case 159: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(2024)); break;
case 194: text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(2028)); break;
}
return text;
}

/// <summary>
/// Same tests as the first Details step of ReadRecords: bit 3 without bit 0 first, then bit 0;
/// other status values keep the default.
/// </summary>
private string GetStatusText(byte status) {
string text=Resources2.FeatureFlags.GetString2(58);
if((status&9)==8) {
text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(360));
} else if((status&1)==1) {
text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(364));
}
return text;
}

/// <summary>
/// Only bit 7 is tested; GetAltWarningText repeats the same test with the same text.
/// </summary>
private string GetWarningText(byte status) {
string text=Resources2.FeatureFlags.GetString2(58);
if((status&128)!=0) {
text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(368));
}
return text;
}

/// <summary>
/// Decodes the reply to listCommand or cachedResponse: byte 2 is the record count and three-byte
/// records follow from index 3, two code bytes then a status byte. Decoding stops after that many
/// records or when fewer than three bytes remain; example: 9 bytes with count 5 give records at 3
/// and 6 only. A reply under three bytes returns null, with no resend and no check of byte 1.
/// </summary>
private System.Collections.Generic.List<Protocol2.Reading> ReadFaultsAlternate() {
System.Collections.Generic.List<Protocol2.Reading> faults=new List<Protocol2.Reading>();
byte[] data;
if(App.Diagnostics2.TraceLogger.IsReady) {
data=cachedResponse;
} else {
data=SendCommand(listCommand);
}
if(data.Length<3) {
App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(300),1);
return null;
}
int count=data[2];
int index=0;
int pos=3;
while((index<count)&&pos<data.Length-2) {
Protocol2.Reading fault=new Protocol2.Reading();
fault.Code=EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(new byte[] { data[pos],data[pos+1] }).Replace(Resources2.FeatureFlags.GetString2(44),Resources2.FeatureFlags.GetString2(58));
fault.Status=data[pos+2];
fault.Category=GetAltStatusText(fault.Status);
fault.StatusText=GetAltStateText(fault.Status);
fault.CountText=GetAltWarningText(fault.Status);
fault.IsActive=(fault.Status&1)==1;
string prefix=Resources2.FeatureFlags.GetString2(58);
if((data[pos]&192)==0) {
prefix=Resources2.FeatureFlags.GetString2(304);
} else if((data[pos]&192)==64) {
prefix=Resources2.FeatureFlags.GetString2(308);
} else if((data[pos]&192)==128) {
prefix=Resources2.FeatureFlags.GetString2(312);
} else if((data[pos]&192)==192) {
prefix=Resources2.FeatureFlags.GetString2(316);
}
// Unlike ReadRecords, no separator and type byte are appended, since these records carry no type
// byte.
fault.DisplayCode=prefix+EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(new byte[] {
(byte)(data[pos]&63),data[pos+1]
}).Replace(Resources2.FeatureFlags.GetString2(44),Resources2.FeatureFlags.GetString2(58));
// Bits 3 down to 0 are tested highest first and only the first set bit adds text; bits 5 and 6
// then form a two-bit field with four texts, and bit 7 adds one of two. Example: status 0x6A adds
// 612 (bit 3), 324 (field 96) and 328 (bit 7 clear).
if((fault.Status&8)!=0) {
fault.Details=fault.Details+Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(612))+Resources2.FeatureFlags.GetString2(44);
} else if((fault.Status&4)!=0) {
fault.Details=fault.Details+Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(616))+Resources2.FeatureFlags.GetString2(44);
} else if((fault.Status&2)!=0) {
fault.Details=fault.Details+Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(620))+Resources2.FeatureFlags.GetString2(44);
} else if((fault.Status&1)!=0) {
fault.Details=fault.Details+Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(624))+Resources2.FeatureFlags.GetString2(44);
}
if((fault.Status&96)==0) {
fault.Details=fault.Details+Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(628))+Resources2.FeatureFlags.GetString2(44);
} else if((fault.Status&96)==32) {
fault.Details=fault.Details+Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(632))+Resources2.FeatureFlags.GetString2(44);
} else if((fault.Status&96)==64) {
fault.Details=fault.Details+Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(320))+Resources2.FeatureFlags.GetString2(44);
} else if((fault.Status&96)==96) {
fault.Details=fault.Details+Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(324))+Resources2.FeatureFlags.GetString2(44);
}
if((fault.Status&128)==0) {
fault.Details=fault.Details+Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(328))+Resources2.FeatureFlags.GetString2(44);
} else {
fault.Details=fault.Details+Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(332))+Resources2.FeatureFlags.GetString2(44);
}
faults.Add(fault);
pos+=3;
index++;
}
return faults;
}

/// <summary>
/// Same priority as the first Details step of ReadFaultsAlternate: the highest set bit among bits 3
/// to 0 chooses the text.
/// </summary>
private string GetAltStatusText(byte status) {
string text=Resources2.FeatureFlags.GetString2(58);
if((status&8)!=0) {
text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(636));
} else if((status&4)!=0) {
text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(640));
} else if((status&2)!=0) {
text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(644));
} else if((status&1)!=0) {
text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(648));
}
return text;
}

/// <summary>
/// Reads bits 5 and 6 as one field; the four cases cover every value, so the default is never kept.
/// </summary>
private string GetAltStateText(byte status) {
string text=Resources2.FeatureFlags.GetString2(58);
if((status&96)==0) {
text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(652));
} else if((status&96)==32) {
text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(656));
} else if((status&96)==64) {
text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(360));
} else if((status&96)==96) {
text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(660));
}
return text;
}

private string GetAltWarningText(byte status) {
string text=Resources2.FeatureFlags.GetString2(58);
if((status&128)!=0) {
text=Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(368));
}
return text;
}

public override void Reset() {
}

public override void ProcessResults(System.Collections.Generic.List<Protocol2.Reading> faults,System.Collections.Generic.List<Sessions2.CommandEntry> commands) {
}

protected override void ProcessItem(Sessions2.CommandEntry command) {
}

/// <summary>
/// The hex-dump format returns the raw reply, count byte included. Every other format goes through
/// ExtractField.
/// </summary>
public override string ParseResponse(byte[] request,string format,int offset,int length,string[] options,string unit) {
byte[] reply=SendCommand(request);
if(format==Resources2.FeatureFlags.GetString2(1104)) {
return EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(reply);
}
return ExtractField(reply,format,offset,length,options,unit);
}

/// <summary>
/// Used instead of Exchange when PortIndex is 4 or 5. Short requests keep their first byte unless
/// activeProtocol equals string 20, long requests stop framing after sequence 46, only a '0' length
/// header is accepted, and error replies are not recorded in LastError.
/// </summary>
private byte[] ExchangeAlternate(byte[] request) {
// Pending input is discarded first so it is not parsed as the reply to this request.
if(Port!=null&&Port.BytesToRead>0) {
Port.ReadExisting();
}
System.Collections.Generic.List<byte> result=new System.Collections.Generic.List<byte>();
// Requests shorter than two bytes are not sent.
if(request.Length<2) {
return new byte[] {  };
}
System.Collections.Generic.List<byte[]> frames=new System.Collections.Generic.List<byte[]>();
if(request.Length<9) {
if(activeProtocol==Resources2.FeatureFlags.GetString2(20)) {
frames.Add(new byte[request.Length-1]);
for(int i=0;i<request.Length-1;i++) {
frames[0][i]=request[i+1];
}
} else {
frames.Add(new byte[request.Length]);
for(int i=0;i<request.Length;i++) {
frames[0][i]=request[i];
}
}
} else {
// The first frame is 16 followed by request bytes 0 to 6; each following frame starts with a
// sequence byte from 33 and holds up to seven bytes. The loop ends when the sequence reaches 47,
// so at most 14 follow-up frames are built, covering 7 + 14 × 7 = 105 request bytes.
frames.Add(new byte[8]);
frames[0][0]=16;
int srcPos=0;
for(int firstPos=1;firstPos<frames[0].Length&&srcPos<request.Length;srcPos++,firstPos++) {
frames[0][firstPos]=request[srcPos];
}
byte sequence=33;
while(srcPos<request.Length&&sequence<47) {
// The last frame is sized to the bytes left plus the sequence byte. Example: 20 request bytes give
// frames of 8, 8 and 7 bytes.
frames.Add(new byte[request.Length-srcPos>7?8:request.Length-srcPos+1]);
int last=frames.Count-1;
frames[last][0]=sequence;
sequence++;
for(int framePos=1;framePos<frames[last].Length&&srcPos<request.Length;srcPos++,framePos++) {
frames[last][framePos]=request[srcPos];
}
}
}
// Two commands go out before a multi-frame request, and command 456 is sent after its final reply
// is read.
if(frames.Count>1) {
SendCommand(Resources2.FeatureFlags.GetString2(428));
SendCommand(Resources2.FeatureFlags.GetString2(432));
}
WriteLine(EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(frames[0]));
LastActivity=App.Diagnostics2.TraceLogger.ElapsedMillis();
if(frames.Count>1) {
App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(436),0);
// After the first frame the adapter must answer with text starting with string 452 and holding
// none of the three error markers; otherwise command 256 is sent and the request ends with an
// empty result.
string ack=ReceiveAdapterResponse();
if(ack.Contains(Resources2.FeatureFlags.GetString2(440))||ack.Contains(Resources2.FeatureFlags.GetString2(444))||ack.Contains(Resources2.FeatureFlags.GetString2(448))||!ack.StartsWith(Resources2.FeatureFlags.GetString2(452))) {
SendCommand(Resources2.FeatureFlags.GetString2(256));
return new byte[] {  };
}
// Command 1612 is sent before the last frame; every frame but the last waits for an adapter
// response, and the last frame's reply is read after the loop.
for(int frame=1;frame<frames.Count;frame++) {
if(frame==frames.Count-1) {
SendCommand(Resources2.FeatureFlags.GetString2(1612));
}
WriteLine(EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(frames[frame]));
LastActivity=App.Diagnostics2.TraceLogger.ElapsedMillis();
if(frame<frames.Count-1) {
ReceiveAdapterResponse();
}
}
}
string response=ReceiveAdapterResponse();
response=response.TrimStart(trimChars);
if(frames.Count>1) {
SendCommand(Resources2.FeatureFlags.GetString2(456));
}
// Any of three error markers gives an empty array; unlike Exchange, nothing is stored in LastError
// or LastErrorResponse.
if(response.Contains(Resources2.FeatureFlags.GetString2(440))||response.Contains(Resources2.FeatureFlags.GetString2(444))||response.Contains(Resources2.FeatureFlags.GetString2(448))) {
return new byte[] {  };
}
int pos=0;
// Leading lines starting with any of the listed prefixes are dropped up to and including the first
// CR, LF or '>'.
while(response.StartsWith(Resources2.FeatureFlags.GetString2(460))||response.StartsWith(Resources2.FeatureFlags.GetString2(464))||response.StartsWith(Resources2.FeatureFlags.GetString2(1076))||response.StartsWith(Resources2.FeatureFlags.GetString2(1548))||response.StartsWith(Resources2.FeatureFlags.GetString2(1552))||response.StartsWith(Resources2.FeatureFlags.GetString2(1556))||response.StartsWith(Resources2.FeatureFlags.GetString2(1560))||response.StartsWith(Resources2.FeatureFlags.GetString2(1564))||response.StartsWith(Resources2.FeatureFlags.GetString2(1568))||response.StartsWith(Resources2.FeatureFlags.GetString2(1572))||response.StartsWith(Resources2.FeatureFlags.GetString2(1576))||response.StartsWith(Resources2.FeatureFlags.GetString2(1580))) {
pos=0;
for(;pos<response.Length&&(response[pos]!='\r'&&(response[pos]!='\n'&&response[pos]!='>'));pos++) {
}
response=response.Substring(pos+1);
}
pos=0;
for(;pos<response.Length&&(response[pos]!='\r'&&(response[pos]!='\n'&&response[pos]!='>'));pos++) {
}
string line=response.Substring(0,pos).Trim();
response=response.Substring(pos+1);
// A three-character line starting with '0' is a length header: its other two characters give the
// count byte, and each following line with ':' at index 1 adds the hex after its first two
// characters. If the header fails to parse the count stays 0. Any other line is parsed as one hex
// line with its byte count in front.
if(line.Length==3&&line[0]=='0') {
byte length=0;
try {
length=EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(line.Substring(1))[0];
} catch(System.Exception) {
}
result.Add(length);
while(response.Length>2&&response[1]==':') {
pos=0;
for(;pos<response.Length&&(response[pos]!='\r'&&(response[pos]!='\n'&&response[pos]!='>'));pos++) {
}
if(pos>2) {
line=response.Substring(2,pos-2);
byte[] bytes=EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(line);
for(int k=0;k<bytes.Length;k++) {
result.Add(bytes[k]);
}
}
response=response.Substring(pos+1);
}
} else {
// An empty parse still yields a one-byte result holding 0, where Exchange returns an empty array.
byte[] single=EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(line);
result.Add((byte)single.Length);
for(int k=0;k<single.Length;k++) {
result.Add(single[k]);
}
}
App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(468)+EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(result.ToArray()),0);
byte[] output=result.ToArray();
// When the count byte is between 1 and 254 and below the number of bytes after it, output is cut
// to the count plus one. Example: count 3 with five data bytes gives 4 bytes; count 0 or 255
// leaves the result whole.
if(result.Count>0&&result[0]>0&&result[0]<255&&result[0]<result.Count-1) {
output=new byte[result[0]+1];
for(int k=0;k<=result[0];k++) {
output[k]=result[k];
}
App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(1096)+EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(output),0);
}
return output;
}

/// <summary>
/// Sends one request as hex text frames and turns the adapter's text reply into a byte array with a
/// leading count byte. An empty array means the request was too short, the adapter refused the
/// first frame, or the reply held an error marker or no data.
/// </summary>
private byte[] Exchange(byte[] request) {
if(Preferences.AppSettings.PortIndex()==4||Preferences.AppSettings.PortIndex()==5) {
return ExchangeAlternate(request);
}
if(Port!=null&&Port.BytesToRead>0) {
Port.ReadExisting();
}
System.Collections.Generic.List<byte> result=new System.Collections.Generic.List<byte>();
if(request.Length<2) {
return new byte[] {  };
}
System.Collections.Generic.List<byte[]> frames=new System.Collections.Generic.List<byte[]>();
if(request.Length<9) {
// Short requests drop byte 0 and send the rest, so an 8-byte request becomes one 7-byte frame;
// long requests keep byte 0 inside the first frame.
frames.Add(new byte[request.Length-1]);
for(int i=0;i<request.Length-1;i++) {
frames[0][i]=request[i+1];
}
} else {
frames.Add(new byte[8]);
frames[0][0]=16;
// A payload above 255 bytes switches the first frame's start byte to 17 and writes the payload
// length minus 256 into request[0], changing the caller's array. Example: a 301-byte request has
// payload 300, so byte 0 becomes 44.
int payloadLength=request.Length-1;
if(payloadLength>255) {
payloadLength-=256;
frames[0][0]=17;
request[0]=(byte)payloadLength;
}
int srcPos=0;
for(int firstPos=1;firstPos<frames[0].Length&&srcPos<request.Length;srcPos++,firstPos++) {
frames[0][firstPos]=request[srcPos];
}
// Sequence bytes run 33 to 47 and then wrap to 32, so unlike ExchangeAlternate a request of any
// length is framed in full.
byte sequence=33;
while(srcPos<request.Length) {
frames.Add(new byte[request.Length-srcPos>7?8:request.Length-srcPos+1]);
int last=frames.Count-1;
frames[last][0]=sequence;
sequence++;
if(sequence>47) {
sequence=32;
}
for(int framePos=1;framePos<frames[last].Length&&srcPos<request.Length;srcPos++,framePos++) {
frames[last][framePos]=request[srcPos];
}
}
}
// Multi-frame setup differs by mode: special mode B sends three commands and appends string 1256
// to the first frame, other modes send a different third command and write the frame alone.
if(frames.Count>1) {
if(Preferences.AppSettings.IsSpecialModeB()) {
SendCommand(Resources2.FeatureFlags.GetString2(428));
SendCommand(Resources2.FeatureFlags.GetString2(1244));
SendCommand(Resources2.FeatureFlags.GetString2(2360));
WriteLine(EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(frames[0])+Resources2.FeatureFlags.GetString2(1256));
} else {
SendCommand(Resources2.FeatureFlags.GetString2(428));
SendCommand(Resources2.FeatureFlags.GetString2(1244));
SendCommand(Resources2.FeatureFlags.GetString2(1520));
WriteLine(EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(frames[0]));
}
} else {
WriteLine(EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(frames[0]));
}
LastActivity=App.Diagnostics2.TraceLogger.ElapsedMillis();
if(frames.Count>1) {
App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(436),0);
string ack=ReceiveAdapterResponse();
// A refused first frame is followed by the same mode-specific commands used after a completed
// multi-frame reply, plus command 256, and nothing more is sent.
if(ack.Contains(Resources2.FeatureFlags.GetString2(440))||ack.Contains(Resources2.FeatureFlags.GetString2(444))||ack.Contains(Resources2.FeatureFlags.GetString2(448))||!ack.StartsWith(Resources2.FeatureFlags.GetString2(452))) {
if(Preferences.AppSettings.IsSpecialModeB()) {
SendCommand(Resources2.FeatureFlags.GetString2(1524));
} else {
SendCommand(Resources2.FeatureFlags.GetString2(456));
SendCommand(Resources2.FeatureFlags.GetString2(252));
}
SendCommand(Resources2.FeatureFlags.GetString2(256));
return new byte[] {  };
}
// frames.Count > 1 already holds here, so command 432 is sent whenever special mode B is on.
if(frames.Count>1&&Preferences.AppSettings.IsSpecialModeB()) {
SendCommand(Resources2.FeatureFlags.GetString2(432));
}
for(int frame=1;frame<frames.Count;frame++) {
if(frame==frames.Count-1) {
// Command 1528 precedes the last frame; only the frames before it wait for an adapter response.
SendCommand(Resources2.FeatureFlags.GetString2(1528));
WriteLine(EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(frames[frame]));
} else {
WriteLine(EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(frames[frame]));
}
LastActivity=App.Diagnostics2.TraceLogger.ElapsedMillis();
if(frame<frames.Count-1) {
ReceiveAdapterResponse();
}
}
}
string response=ReceiveAdapterResponse();
response=response.TrimStart(trimChars);
if(frames.Count>1) {
if(Preferences.AppSettings.IsSpecialModeB()) {
SendCommand(Resources2.FeatureFlags.GetString2(1524));
} else {
SendCommand(Resources2.FeatureFlags.GetString2(456));
SendCommand(Resources2.FeatureFlags.GetString2(252));
}
}
// Error markers in the reply give an empty array. Unless errors are suppressed, the text is kept
// in LastError or LastErrorResponse.
if(response.Contains(Resources2.FeatureFlags.GetString2(440))||response.Contains(Resources2.FeatureFlags.GetString2(444))||response.Contains(Resources2.FeatureFlags.GetString2(1532))||response.Contains(Resources2.FeatureFlags.GetString2(1536))||response.Contains(Resources2.FeatureFlags.GetString2(448))) {
if(!suppressErrors) {
if(response.Contains(Resources2.FeatureFlags.GetString2(1536))) {
LastError=Resources2.FeatureFlags.GetString2(1540);
} else {
LastErrorResponse=response.Replace(Resources2.FeatureFlags.GetString2(1000),Resources2.FeatureFlags.GetString2(58)).Replace(Resources2.FeatureFlags.GetString2(1268),Resources2.FeatureFlags.GetString2(58)).Replace(Resources2.FeatureFlags.GetString2(496),Resources2.FeatureFlags.GetString2(58));
}
}
return new byte[] {  };
}
int pos=0;
while(response.StartsWith(Resources2.FeatureFlags.GetString2(460))||response.StartsWith(Resources2.FeatureFlags.GetString2(464))||response.StartsWith(Resources2.FeatureFlags.GetString2(1076))||response.StartsWith(Resources2.FeatureFlags.GetString2(1548))||response.StartsWith(Resources2.FeatureFlags.GetString2(1552))||response.StartsWith(Resources2.FeatureFlags.GetString2(1556))||response.StartsWith(Resources2.FeatureFlags.GetString2(1560))||response.StartsWith(Resources2.FeatureFlags.GetString2(1564))||response.StartsWith(Resources2.FeatureFlags.GetString2(1568))||response.StartsWith(Resources2.FeatureFlags.GetString2(1572))||response.StartsWith(Resources2.FeatureFlags.GetString2(1576))||response.StartsWith(Resources2.FeatureFlags.GetString2(1580))) {
pos=0;
for(;pos<response.Length&&(response[pos]!='\r'&&(response[pos]!='\n'&&response[pos]!='>'));pos++) {
}
response=response.Substring(pos+1);
}
pos=0;
for(;pos<response.Length&&(response[pos]!='\r'&&(response[pos]!='\n'&&response[pos]!='>'));pos++) {
}
string line=response.Substring(0,pos).Trim();
response=response.Substring(pos+1);
// A header starting with '1' forces the count byte to 255, which also skips the truncation below;
// a header that fails to parse leaves it at 0.
if(line.Length==3&&(line[0]=='0'||line[0]=='1')) {
byte length=0;
try {
length=EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(line.Substring(1))[0];
if(line[0]!='0') {
length=255;
}
} catch(System.Exception) {
}
result.Add(length);
while(response.Length>2&&response[1]==':') {
pos=0;
for(;pos<response.Length&&(response[pos]!='\r'&&(response[pos]!='\n'&&response[pos]!='>'));pos++) {
}
if(pos>2) {
line=response.Substring(2,pos-2);
byte[] bytes=EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(line);
for(int k=0;k<bytes.Length;k++) {
result.Add(bytes[k]);
}
}
response=response.Substring(pos+1);
}
} else {
byte[] single=EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(line);
// A line with no hex bytes returns an empty array instead of a zero count.
if(single.Length==0) {
return new byte[] {  };
}
result.Add((byte)single.Length);
for(int k=0;k<single.Length;k++) {
result.Add(single[k]);
}
}
App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(468)+EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(result.ToArray()),0);
byte[] output=result.ToArray();
if(result.Count>0&&result[0]>0&&result[0]<255&&result[0]<result.Count-1) {
output=new byte[result[0]+1];
for(int k=0;k<=result[0];k++) {
output[k]=result[k];
}
App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(1096)+EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(output),0);
}
return output;
}

/// <summary>
/// Requests are serialized through IsBusy, so a second caller spins until the current exchange
/// ends.
/// </summary>
protected byte[] SendCommand(byte[] request) {
try {
while(IsBusy) {
System.Threading.Thread.Sleep(1);
}
IsBusy=true;
LastActivity=App.Diagnostics2.TraceLogger.ElapsedMillis();
byte[] reply=Exchange(request);
// Retry rule for requests of two or more bytes: when byte 1 is 20, 25, 34 or 255 and the reply is
// empty, or the reply has 127 in byte 1 and 33 in byte 3, the request is sent again after 100 ms,
// preceded by command 1612 in special mode B and on the listed port indexes.
if(request.Length>1) {
if(((request[1]==20||request[1]==25||request[1]==34||request[1]==255)&&reply.Length==0)||(reply.Length>3&&reply[1]==127&&reply[3]==33)) {
System.Threading.Thread.Sleep(100);
if(Preferences.AppSettings.IsSpecialModeB()||Preferences.AppSettings.PortIndex()==2||Preferences.AppSettings.PortIndex()==3||Preferences.AppSettings.PortIndex()==11||Preferences.AppSettings.PortIndex()==9||Preferences.AppSettings.PortIndex()==7||Preferences.AppSettings.PortIndex()==12||Preferences.AppSettings.PortIndex()==15) {
SendCommand(Resources2.FeatureFlags.GetString2(1612));
}
reply=Exchange(request);
}
// Byte 1 of 20, 25 or 34 allows one more try on an empty reply, so such a request can go out three
// times in all; 255 gets only the first retry.
if(request[1]==20||request[1]==25||request[1]==34) {
if(reply.Length==0) {
System.Threading.Thread.Sleep(100);
reply=Exchange(request);
}
}
}
// Any completed exchange, even one with an empty reply, clears ErrorCount, so only consecutive
// failures count toward the disconnect.
LastActivity=App.Diagnostics2.TraceLogger.ElapsedMillis();
ErrorCount=0;
IsBusy=false;
return reply;
} catch(Exception ex) {
// Failures are handled only when no stop was requested: an empty line is written and two responses
// drained under a 100 ms read timeout, then the old timeout is restored. The fourth failure in a
// row (ErrorCount above 3) logs and calls Disconnect(true). In every case the caller gets an empty
// array.
if(!StopRequested) {
App.Diagnostics2.TraceLogger.AppendLog(ex.Message+Resources2.FeatureFlags.GetString2(472),1);
try {
if(Port!=null) {
Port.WriteLine(Resources2.FeatureFlags.GetString2(58));
int oldTimeout=Port.ReadTimeout;
Port.ReadTimeout=100;
try {
ReceiveAdapterResponse();
ReceiveAdapterResponse();
} catch(System.Exception) {
}
Port.ReadTimeout=oldTimeout;
}
} catch(System.Exception) {
}
ErrorCount++;
IsBusy=false;
if(ErrorCount>3) {
App.Diagnostics2.TraceLogger.AppendLog(Resources2.FeatureFlags.GetString2(476),1);
Disconnect(true);
}
}
IsBusy=false;
return new byte[] {  };
}
}

/// <summary>
/// Reads length bytes from index offset + 3 of the count-prefixed reply and formats them with
/// FormatValue. A reply too short, or one with 127 in byte 1 unless format is string 48, gives the
/// default string 58; length is capped at the bytes available. Example: a 10-byte reply with offset
/// 2 and length 8 starts at index 5 and passes the 5 bytes left.
/// </summary>
public override string ExtractField(byte[] data,string format,int offset,int length,string[] options,string unit) {
string result=Resources2.FeatureFlags.GetString2(58);
offset+=3;
if(data.Length<=offset) {
return result;
}
if(data[1]==127&&format!=Resources2.FeatureFlags.GetString2(48)) {
return result;
}
int count=data.Length-offset;
if(length<count) {
count=length;
}
byte[] payload=new byte[count];
for(int i=0;i<payload.Length;i++) {
payload[i]=data[i+offset];
}
result=FormatValue(payload,format,options,unit);
return result;
}
}
}
