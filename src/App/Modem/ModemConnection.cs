/*
 * Runs one session over a network client when AppSettings.IsTaggedCode() is true, or over a port
 * otherwise. RunSession waits briefly, hands the exchange to the derived class's ReadData, and
 * then closes through Disconnect. A TraceLogger.IsDirty abort at any point is turned into an
 * exception whose message is matched in the catch, which forces the disconnect. ReadResponse
 * collects a reply byte by byte until a terminator, a length cap or, on the network path, a
 * timeout. Most record-processing overrides here are empty stubs.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using App.Diagnostics2;
using Core;
using Localization;
using Preferences;
using Protocol2;
using Resources2;
using Sessions2;

namespace App.Modem
{
	public abstract class ModemConnection : SessionBase
	{
		protected string ReplyPart1;

		protected string ReplyPart2;

		protected string ReplyPart3;

		protected string ReplyPart4;

		protected string ReplyPart5;

		protected string ReplyPart6;

		protected string ReplyPart7;

		protected string ReplyPart8;

		protected string ReplyPart9;

		protected string ReplyPart10;

		protected string ReplyPart11;

		protected string ReplyPart12;

		protected string ReplyPart13;

		protected string ReplyPart14;

		protected string ReplyPart15;

		protected string ReplyPart16;

		protected string ReplyPart17;

		private const string ReadLinePrefix = "Read line: ";

		/// <summary>
		/// Derived classes do the actual exchange here; RunSession calls it between two IsDirty
		/// checks, and anything it throws ends in the catch and a disconnect.
		/// </summary>
		protected abstract void ReadData();

		public override void RunSession()
		{
			if (!FeatureFlags.IsEnabled(684))
			{
				return;
			}
			try
			{
				TraceLogger.AppendLog(FeatureFlags.GetString2(1292), 0);
				TraceLogger.AppendLog(FeatureFlags.GetString2(2364), 0);
				// Waits up to 500 ms in five 100 ms steps before reading, and aborts as soon as
				// IsDirty is set.
				for (int num = 0; num < 5; num++)
				{
					if (TraceLogger.IsDirty)
					{
						throw new Exception(FeatureFlags.GetString2(144));
					}
					Thread.Sleep(100);
				}
				ReadData();
				if (TraceLogger.IsDirty)
				{
					throw new Exception(FeatureFlags.GetString2(144));
				}
				Disconnect(false);
			}
			catch (Exception ex)
			{
				if (ex.Message == FeatureFlags.GetString2(144))
				{
					LastError = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
				}
				TraceLogger.AppendLog(ex.Message, 2);
				TraceLogger.AppendLog(FeatureFlags.GetString2(284), 1);
				// Only the abort message forces the disconnect past the IsReady check; any message
				// other than string 268 is reported as an error.
				Disconnect(ex.Message != FeatureFlags.GetString2(268), ex.Message == FeatureFlags.GetString2(144));
			}
		}

		public override void Disconnect(bool withError, bool force)
		{
			// StopRequested is set before anything closes, so a second call returns at once.
			if (!FeatureFlags.IsEnabled(688) || StopRequested)
			{
				return;
			}
			TraceLogger.AppendLog(FeatureFlags.GetString2(288) + (withError ? FeatureFlags.GetString2(292) : ""), 1);
			// This early return comes before StopRequested is set, so a later call can still close
			// the connection.
			if (TraceLogger.IsReady && !force)
			{
				return;
			}
			StopRequested = true;
			IsConnected = false;
			if (AppSettings.IsTaggedCode())
			{
				if (TcpSocket != null && TcpSocket.Connected)
				{
					try
					{
						// A failed closing command is ignored, so the socket close below still
						// runs.
						SendCommand(FeatureFlags.GetString2(1388));
					}
					catch (Exception)
					{
					}
					try
					{
						TcpSocket.Close();
					}
					catch (Exception ex)
					{
						TraceLogger.AppendLog(FeatureFlags.GetString2(1392) + ex.Message, 1);
					}
					TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);
					TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
				}
			}
			else if (Port != null && Port.IsOpen)
			{
				try
				{
					// A short 100 ms timeout keeps the closing command from waiting long on a
					// silent device.
					Port.ReadTimeout = 100;
					if (AppSettings.PortIndex() == 4)
					{
						SendCommand(FeatureFlags.GetString2(1412));
					}
					else
					{
						SendCommand(FeatureFlags.GetString2(1388));
					}
				}
				catch (Exception)
				{
				}
				try
				{
					Port.Close();
					TraceLogger.AppendLog(FeatureFlags.GetString2(128), 1);
				}
				catch (Exception ex)
				{
					TraceLogger.AppendLog(FeatureFlags.GetString2(132) + ex.Message, 1);
				}
				TraceLogger.AppendLog(FeatureFlags.GetString2(136), 1);
				TraceLogger.AppendLog(FeatureFlags.GetString2(44), 1);
			}
			// Reached whenever StopRequested was set, even if neither the socket nor the port was
			// open.
			OnDisconnected(force);
		}

		public override List<Reading> ReadRecords()
		{
			// Returns a new empty list; like the empty overrides below, it adds no records of its
			// own.
			return new List<Reading>();
		}

		public override void Reset()
		{
		}

		public override void ProcessResults(List<Reading> readings, List<CommandEntry> commands)
		{
		}

		protected override void ProcessItem(CommandEntry entry)
		{
		}

		public override string ParseResponse(byte[] data, string command, int offset, int length, string[] commandBytes, string frame_id)
		{
			return "";
		}

		protected byte[] FilterBytes(byte[] data)
		{
			return new byte[0];
		}

		public override string ExtractField(byte[] data, string command, int offset, int length, string[] commandBytes, string frame_id)
		{
			string result;
			byte[] field = null;
			if (!FeatureFlags.IsEnabled(692))
			{
				result = "";
				// The offset is 1-based. For example, with 10 data bytes, offset 3 and length 5,
				// the copy starts at index 2 and takes min(8, 5) = 5 bytes. An offset past the
				// data returns "".
				offset--;
				if (data.Length <= offset)
				{
					return result;
				}
				int count = data.Length - offset;
				if (length < count)
				{
					count = length;
				}
				field = new byte[count];
			}
			for (int i = 0; i < field.Length; i++)
			{
				field[i] = data[i + offset];
			}
			result = FormatValue(field, command, commandBytes, frame_id);
			return result;
		}

		protected string ReadResponse()
		{
			if (AppSettings.IsTaggedCode())
			{
				return ReadNetworkResponse();
			}
			if (Port == null)
			{
				return "";
			}
			string reply = "";
			// Stops at any of three terminators or at 100 characters. Each byte is cast straight
			// to a char.
			while (!reply.EndsWith(FeatureFlags.GetString2(496)) && !reply.EndsWith(FeatureFlags.GetString2(1000)) && !reply.EndsWith(FeatureFlags.GetString2(1268)) && reply.Length < 100)
			{
				reply += ((char)Port.ReadByte()).ToString();
			}
			TraceLogger.AppendLog(FeatureFlags.GetString2(2368) + reply, 0);
			return reply;
		}

		private string ReadNetworkResponse()
		{
			string reply = null;
			int nextByte = 0;
			long deadline = 0;
			if (!FeatureFlags.IsEnabled(696))
			{
				reply = "";
				// A reply gets 3500 ms to start arriving.
				deadline = TraceLogger.ElapsedMillis() + 3500;
			}
			while (!reply.EndsWith(FeatureFlags.GetString2(496)) && !reply.EndsWith(FeatureFlags.GetString2(1000)) && !reply.EndsWith(FeatureFlags.GetString2(1268)) && reply.Length < 250 && deadline > TraceLogger.ElapsedMillis())
			{
				// Reads only when bytes are already available, so ReadByte does not block here;
				// otherwise the loop sleeps 1 ms.
				if (TcpSocket.Client.Available > 0)
				{
					nextByte = TcpSocket.GetStream().ReadByte();
					if (nextByte != -1)
					{
						reply += ((char)nextByte).ToString();
					}
					// Each byte received pushes the deadline to 2500 ms from now, so a reply that
					// is still arriving is not cut off.
					deadline = TraceLogger.ElapsedMillis() + 2500;
				}
				else
				{
					Thread.Sleep(1);
				}
			}
			TraceLogger.AppendLog(FeatureFlags.GetString2(500) + reply, 0);
			return reply;
		}
	}
}
