/*
 * Unless feature flag 1760 is enabled, logs once, then passes each string fetched for ids 49720 to
 * 60996 (step 4) to ImportLine.
 */
using App.Diagnostics2;
using Resources2;

namespace App.Data
{
    public partial class DataLoader
    {
        private void LoadRecords()
        {
            if (FeatureFlags.IsEnabled(1760))
            {
                return;
            }
            TraceLogger.AppendLog(FeatureFlags.GetString2(49716), 0);
            this.LinkMappings.BeginLoadData();
            for (int id = 49720; id <= 60996; id += 4)
            {
                this.ImportLine(FeatureFlags.GetString2(id));
            }
            // Closes the BeginLoadData call above, after every ImportLine call has run.
            this.LinkMappings.EndLoadData();
        }
    }
}
