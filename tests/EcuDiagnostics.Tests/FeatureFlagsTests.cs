using Resources2;
using Xunit;

namespace EcuDiagnostics.Tests
{
    public class FeatureFlagsTests
    {
        // StopScan (2156) returns at once unless its guard is on, and DataLoader's record loop
        // (1744) skips every record while its guard is on.
        [Fact]
        public void GuardsLeaveTheRealCodeRunning()
        {
            Assert.True(FeatureFlags.IsEnabled(2156));
            Assert.False(FeatureFlags.IsEnabled(1744));
        }
    }
}
