using System;
using System.Data;
using System.IO;
using System.Linq;
using App.Data;
using App.Items;
using GameData;
using Preferences;
using Resources2;
using Xunit;

namespace EcuDiagnostics.Tests
{
    public class SampleDatabaseTests
    {
        // Fails when a record loop, the record formats, the skip of empty entries or the layout of
        // the item and fault files breaks.
        [Fact]
        public void SampleEcuRowAndItsParametersLoad()
        {
            // The data files lie in the test's output folder; the base path is a prefix, not a folder.
            AppSettings.SetBasePath(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
            DataLoader loader = new DataLoader();
            DataRow ecu = loader.RecordDetails.Rows.Cast<DataRow>().Single(r => (string)r[FeatureFlags.GetString2(5456)] == "SMP-EXT");
            Assert.Equal("#20", ecu[FeatureFlags.GetString2(18732)]);
            Assert.Contains(loader.ScriptEntries.Rows.Cast<DataRow>(), r => (int)r[FeatureFlags.GetString2(18660)] == (int)ecu[FeatureFlags.GetString2(18660)]);
            Assert.Contains(loader.LinkMappings.Rows.Cast<DataRow>(), r => (string)r[FeatureFlags.GetString2(18756)] == "SMPEXT0001" && (int)r[FeatureFlags.GetString2(18752)] == (int)ecu[FeatureFlags.GetString2(18752)]);
            ItemDatabase items = new ItemDatabase("SMP-EXT");
            Assert.Contains(items.Table.Rows.Cast<DataRow>(), r => (int)r[FeatureFlags.GetString2(5452)] == 2 && (string)r[FeatureFlags.GetString2(5472)] == "Engine speed" && (string)r[FeatureFlags.GetString2(5476)] == "#52,0,0.25,0");
            Assert.Contains(new DataRecordLoader("SMP-EXT").Records.Rows.Cast<DataRow>(), r => (string)r[FeatureFlags.GetString2(6392)] == "01 00");
        }
    }
}
