using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ChecksumDialogs;
using App.Messages;
using App.Sync;
using EcuDiagnostics.Support;
using Resources2;
using Sessions2;
using Simulator;
using Xunit;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class ModuleSyncTests
    {
        // The sample module #127462-SYNC (data/make_sample.py) as MainForm.ExecuteCommand creates
        // it: protocol #20 (the marker form of S127503), address 1A, header 7E27EA, init 3936 (pin
        // 600), its three blocks and three components; the adapter is the TCP one of the settings.
        static ModuleSyncSession Sync(int port, string moduleId, string header)
        {
            ConnectTests.CreateSample(port, "7E07E8", true);
            ModuleSyncSession session = new ModuleSyncSession(StringTable.GetString(127503), 0x1A, header, ConnectTests.Items(1, "#127462-SYNC"), ConnectTests.Items(2, "#127462-SYNC"), FeatureFlags.GetString2(3936));
            session.ModuleID = moduleId;
            return session;
        }

        // The aux tab's item that writes the block (#5220 in its format), run as the window runs it
        // (StartCommandThread's ProcessItem), here on the test's thread.
        static void Write(ModuleSyncSession session)
        {
            CommandEntry write = ConnectTests.Items(3, "#127462-SYNC").Single();
            typeof(ModuleSyncSession).GetMethod("ProcessItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(session, new object[] { write });
        }

        static byte[] StoredBlock(AdapterSimulator simulator)
        {
            return simulator.Ecus.Single(e => e.Definition.Addresses[0] == "7E2").Coding[0x2023];
        }

        // The three components are detected and present but not configured: the first sync counts
        // them added, writes the corrected block through their sessions, and a second sync reads
        // it back matching.
        [Fact]
        public void SyncFindsAddedModulesWritesTheBlockAndReadsItBackMatching()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                ModuleSyncSession first = Sync(simulator.Port, "#127462-SYNC", "7E27EA");
                first.RunSession();
                Assert.True(first.IsOperational());
                Assert.Equal(3, first.AddedCount);
                Assert.Equal(0, first.RemovedCount);
                Assert.False(first.BlocksMatch);
                Write(first);
                // The configured copy (bytes 25-40) now holds the detected and present masks.
                Assert.Equal(7, StoredBlock(simulator)[32]);
                Assert.Equal(7, StoredBlock(simulator)[40]);
                ModuleSyncSession second = Sync(simulator.Port, "#127462-SYNC", "7E27EA");
                second.RunSession();
                Assert.True(second.BlocksMatch);
                Assert.Equal(0, second.AddedCount);
                Assert.Equal(0, second.RemovedCount);
            }
            finally
            {
                simulator.Stop();
            }
        }

        // The coding editor (Ctrl+Alt+C on the hook tab, MainForm.cs:439-454) opens for this module:
        // the block the sync read, edited as hex in ChecksumEditorForm and set with SetCodingData,
        // is what the aux tab's write sends, and the next sync reads it back changed.
        [Fact]
        public void BlockEditedInTheCodingEditorIsWrittenAndReadBack()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                ModuleSyncSession first = Sync(simulator.Port, "#127462-SYNC", "7E27EA");
                first.RunSession();
                Assert.StartsWith(StringTable.GetString(125529), first.ModuleID);
                string edited;
                using (ChecksumEditorForm editor = new ChecksumEditorForm(EcuScanUtilities.BytesToHex(first.GetCodingData())))
                {
                    TextBox hex = editor.Controls.OfType<TextBox>().Single();
                    hex.Text = "AB" + hex.Text.Substring(2);
                    edited = editor.GetResultText();
                }
                first.SetCodingData(EcuScanUtilities.HexToBytes(edited));
                Write(first);
                ModuleSyncSession second = Sync(simulator.Port, "#127462-SYNC", "7E27EA");
                second.RunSession();
                Assert.Equal(0xAB, StoredBlock(simulator)[0]);
                Assert.Equal(edited, EcuScanUtilities.BytesToHex(second.GetCodingData()));
            }
            finally
            {
                simulator.Stop();
            }
        }

        // A module of the 2096 family (16-byte masks) gets its block's checksum in bytes 6-10 of
        // what is written: the last five digits of the LFSR sum over block bytes 25-79, here
        // 7 at bytes 32, 40 and 56 (computed by hand from ModuleSyncSession.cs:94-117: 19225).
        [Fact]
        public void WrittenBlockOfThe2096FamilyCarriesItsChecksum()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                ModuleSyncSession session = Sync(simulator.Port, FeatureFlags.GetString2(2096) + "-SYNC", "7E27EA");
                session.RunSession();
                Assert.Equal(3, session.AddedCount);
                Write(session);
                Assert.Equal("19225", Encoding.ASCII.GetString(StoredBlock(simulator), 6, 5));
            }
            finally
            {
                simulator.Stop();
            }
        }

        // No module answers at the header: the reads give empty blocks, the sync ends with 5252
        // as its status and does not connect.
        [Fact]
        public void ModuleThatDoesNotAnswerEndsTheSync()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                ModuleSyncSession session = Sync(simulator.Port, "#127462-SYNC", "7E57ED");
                bool ended = false;
                session.StatusChanged += (sender, e) => ended = true;
                session.RunSession();
                Assert.True(ended);
                Assert.False(session.IsOperational());
                Assert.Equal(FeatureFlags.GetString2(5252), session.GetStatus());
            }
            finally
            {
                simulator.Stop();
            }
        }
    }
}
