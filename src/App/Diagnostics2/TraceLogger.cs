/*
 * Collects log text in two in-memory buffers, can write the trace buffer to a local file, and can
 * upload the full log over FTP. AppendLog puts each accepted message, stamped with Clock's elapsed
 * milliseconds, into LogBuffer, and copies messages of level 2 and above, without a stamp, into
 * TraceBuffer. The flush methods write TraceBuffer only while IsTraceEnabled is set, and
 * SyncTraceState sets that flag from IsOffline. Feature flags decide whether logging, file
 * flushing and upload run at all.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Sessions2;
using App.Recording;
using Preferences;
using EcuDiagnostics.Support;
using Resources2;

namespace App.Diagnostics2
{
	public static class TraceLogger
	{
		public static bool IsReady = false;

		public static string Title = FeatureFlags.GetString2(70208);

		public static string Tag = "";

		/// <summary>
		/// This constant is separate from IsTraceEnabled, which is the runtime flag the flush
		/// methods check.
		/// </summary>
		public const bool EnableTrace = false;

		public static StringBuilder LogBuffer = new StringBuilder();

		public static StringBuilder TraceBuffer = new StringBuilder();

		public static string ExportPrefix = FeatureFlags.GetString2(70468);

		public static string ExportFileName = FeatureFlags.GetString2(80364);

		public static bool IsSuspended = false;

		public static int Index = 0;

		public static bool IsPaused = false;

		public static int[] SampleIntervals = new int[]
		{
			1,
			3000,
			2000,
			1000,
			750,
			600,
			500,
			400,
			350,
			300,
			280,
			250,
			220,
			200,
			180,
			150,
			141,
			133,
			120,
			100,
			86,
			80,
			75,
			71,
			67
		};

		public static int Retries = 0;

		public static int FailureCount = 0;

		public static int Threshold = 500;

		public static int Mode = 0;

		public static int Offset = 0;

		public static int Counter = 0;

		public static bool IsEnabled = false;

		public static bool IsTraceEnabled = false;

		public static bool IsSealed = false;

		public static bool IsActive = true;

		public static bool IsLocked = false;

		public static bool IsVerbose = true;

		public static bool IsHeadless = false;

		public static bool IsFrozen = false;

		public static bool IsMuted = false;

		public static bool IsOffline = false;

		public static int BufferLimit = 8191;

		public static int LineLimit = 40;

		public static string Status = "";

		public static List<CommandEntry> Entries = new List<CommandEntry>();

		public static bool IsRunning = false;

		public static bool IsStopping = false;

		/// <summary>
		/// CurrentRecord reads from this list at position RecordIndex.
		/// </summary>
		public static List<ChannelSet> Records = new List<ChannelSet>();

		public static int RecordIndex = 0;

		/// <summary>
		/// Starts when the class is first used, and AppendLog and ElapsedMillis both read it.
		/// </summary>
		public static Stopwatch Clock = Stopwatch.StartNew();

		public static string Host = "";

		public static string UserName = "";

		public static string Session = "";

		public static string MachineName = "";

		public static string ProductName = "";

		public static string ProductVersion = "";

		public static string Region = "";

		public static int LastRecordId = -1;

		public static int LastSequence = -1;

		public static string Endpoint = FeatureFlags.GetString2(80368);

		public static byte[] KeyMaterial = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(80372));

		public static byte[] Scratch = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(80376));

		public static byte[] Seed = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(70480));

		public static byte[] SeedCopy = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(80372));

		public static string[] Labels = new string[]
		{
			FeatureFlags.GetString2(80380),
			FeatureFlags.GetString2(80384),
			FeatureFlags.GetString2(80388),
			FeatureFlags.GetString2(80392),
			FeatureFlags.GetString2(80396),
			FeatureFlags.GetString2(80400)
		};

		public static bool IsCollecting = false;

		public static bool IsDirty = false;

		public static string ReportSuffix = FeatureFlags.GetString2(70456);

		/// <summary>
		/// Returns null when RecordIndex points past the end of Records. For example, with 3
		/// records and RecordIndex 3, the test is 3 &lt; 4, so the result is null.
		/// </summary>
		public static ChannelSet CurrentRecord()
		{
			ChannelSet result;
			if (TraceLogger.Records.Count < TraceLogger.RecordIndex + 1)
			{
				result = null;
			}
			else
			{
				result = TraceLogger.Records[TraceLogger.RecordIndex];
			}
			return result;
		}

		public static int ElapsedMillis()
		{
			// Clock runs from the class's first use. The int cast holds up to about 24.8 days of
			// elapsed time (int.MaxValue milliseconds).
			return (int)TraceLogger.Clock.ElapsedMilliseconds;
		}

		/// <summary>
		/// Nothing is logged when flag 2596 is on, and levels outside 0 to 5 are dropped without
		/// notice. LogBuffer keeps every accepted level, while TraceBuffer keeps only levels 2 to
		/// 5.
		/// </summary>
		public static void AppendLog(string message, int level)
		{
			if (!FeatureFlags.IsEnabled(2596))
			{
				if (level == 0 || level == 1 || level == 2 || level == 3 || level == 4 || level == 5)
				{
					TraceLogger.LogBuffer.Append(FeatureFlags.GetString2(488) + TraceLogger.Clock.ElapsedMilliseconds.ToString() + FeatureFlags.GetString2(916) + message + Environment.NewLine);
					if (level >= 2)
					{
						TraceLogger.TraceBuffer.Append(message + Environment.NewLine);
					}
				}
			}
		}

		/// <summary>
		/// Scans Scratch for its first nonzero byte. If every byte is zero, or the array is empty,
		/// nothing changes. Otherwise the byte at 2 * index + 21 is set to zero, so a first nonzero
		/// byte at index 0 clears byte 21.
		/// </summary>
		public static void ScrubScratch()
		{
			int num = 0;
			while (num < TraceLogger.Scratch.Length && TraceLogger.Scratch[num] == 0)
			{
				num = checked(num + 1);
			}
			if (num != TraceLogger.Scratch.Length)
			{
				TraceLogger.Scratch[checked(2 * num + 21)] = 0;
			}
		}

		/// <summary>
		/// The message and level arguments are not used. When online with non-empty status text,
		/// visible-on-start is turned off. When online with empty status text, or when offline and
		/// suspended, the online state is set from visible-on-start. Last, IsTraceEnabled is made
		/// to follow IsOffline.
		/// </summary>
		public static void SyncTraceState(string message, int level)
		{
			if (!TraceLogger.IsOffline && AppSettings.StatusText().Length > 0)
			{
				AppSettings.SetVisibleOnStart(false);
			}
			else if (!TraceLogger.IsOffline || TraceLogger.IsSuspended)
			{
				AppSettings.SetOnlineState(AppSettings.VisibleOnStart());
			}
			TraceLogger.IsTraceEnabled = TraceLogger.IsOffline;
		}

		/// <summary>
		/// TraceBuffer is always replaced. LogBuffer is replaced only once it holds more than
		/// 1048575 characters, so log history survives ordinary resets.
		/// </summary>
		public static void ResetTraceBuffers()
		{
			TraceLogger.TraceBuffer = new StringBuilder(4096);
			if (TraceLogger.LogBuffer.Length > 1048575)
			{
				TraceLogger.ResetLogBuffer();
			}
		}

		public static void ResetLogBuffer()
		{
			// 4096 sets only the starting capacity, not a size limit.
			TraceLogger.LogBuffer = new StringBuilder(4096);
		}

		public static string GetLogText()
		{
			return TraceLogger.LogBuffer.ToString();
		}

		public static int GetLogLength()
		{
			return TraceLogger.LogBuffer.Length;
		}

		public static int GetTraceLength()
		{
			return TraceLogger.TraceBuffer.Length;
		}

		public static void SetTraceEnabled(bool enabled)
		{
			TraceLogger.IsTraceEnabled = enabled;
		}

		/// <summary>
		/// Runs only when flag 2600 is on, tracing is enabled and the buffer holds at least 5
		/// characters. The file name is built from SecondaryDelimiter, a formatted timestamp and
		/// Session with one configured substring removed. Write errors are ignored, and the buffer
		/// is not cleared.
		/// </summary>
		public static void FlushTraceToFile()
		{
			if (FeatureFlags.IsEnabled(2600))
			{
				if (TraceLogger.TraceBuffer.Length >= 5 && TraceLogger.IsTraceEnabled)
				{
					DateTime now = DateTime.Now;
					try
					{
						StreamWriter streamWriter = new StreamWriter(AppSettings.SecondaryDelimiter() + FeatureFlags.GetString2(80344) + now.ToString(FeatureFlags.GetString2(80348)) + FeatureFlags.GetString2(3320) + TraceLogger.Session.Replace(FeatureFlags.GetString2(32), "") + FeatureFlags.GetString2(80352));
						streamWriter.Write(TraceLogger.TraceBuffer.ToString());
						streamWriter.Close();
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Works like FlushTraceToFile, but with no feature-flag check and no session in the file
		/// name.
		/// </summary>
		public static void FlushTraceFile()
		{
			if (TraceLogger.TraceBuffer.Length >= 5 && TraceLogger.IsTraceEnabled)
			{
				DateTime now = DateTime.Now;
				try
				{
					StreamWriter streamWriter = new StreamWriter(AppSettings.SecondaryDelimiter() + FeatureFlags.GetString2(80356) + now.ToString(FeatureFlags.GetString2(80348)) + FeatureFlags.GetString2(80352));
					streamWriter.Write(TraceLogger.TraceBuffer.ToString());
					streamWriter.Close();
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Skipped when flag 2604 is on. The whole LogBuffer is encoded as UTF-16 and written to a
		/// remote name built from a timestamp and Session, with two configured substrings removed.
		/// Any failure is ignored.
		/// </summary>
		public static void UploadLogToFtp()
		{
			if (!FeatureFlags.IsEnabled(2604))
			{
				try
				{
					string text = FeatureFlags.GetString2(5188) + DateTime.Now.ToString(FeatureFlags.GetString2(5192)) + FeatureFlags.GetString2(3320) + TraceLogger.Session + FeatureFlags.GetString2(80360);
					text = text.Replace(FeatureFlags.GetString2(32), "").Replace(FeatureFlags.GetString2(5200), "");
					FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(FeatureFlags.GetString2(5204) + text);
					ftpWebRequest.Method = FeatureFlags.GetString2(5208);
					ftpWebRequest.Credentials = new NetworkCredential(FeatureFlags.GetString2(5212), FeatureFlags.GetString2(5212));
					Stream requestStream = ftpWebRequest.GetRequestStream();
					try
					{
						byte[] bytes = Encoding.Unicode.GetBytes(TraceLogger.GetLogText());
						requestStream.Write(bytes, 0, bytes.Length);
					}
					finally
					{
						// Closing in finally releases the request stream even if the write throws.
						requestStream.Close();
					}
				}
				catch (Exception)
				{
				}
			}
		}

		public static void ReservedHook()
		{
		}
	}
}
