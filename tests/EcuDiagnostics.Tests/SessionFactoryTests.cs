using System.Collections.Generic;
using Core;
using Preferences;
using Resources2;
using Sessions2;
using Xunit;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class SessionFactoryTests
    {
        // Connecting rests on the factory: the protocol id and init variant of the chosen ECU
        // pick the session class, in the adapter mode the settings name.
        [Fact]
        public void CreatePicksTheSessionForProtocolAndInit()
        {
            List<CommandEntry> none = new List<CommandEntry>();
            AppSettings.SetPortIndex(1);
            Assert.IsType<App.Device.DeviceSession>(SessionBase.Create(FeatureFlags.GetString2(0), "", 1, none, none, "", null));
            AppSettings.SetPortIndex(2);
            Assert.IsType<App.Sessions.Default.DefaultSession>(SessionBase.Create(FeatureFlags.GetString2(20), "", 1, none, none, FeatureFlags.GetString2(3756), null));
            Assert.IsType<App.Sessions.Variant.VariantSession>(SessionBase.Create(FeatureFlags.GetString2(2308), "", 1, none, none, FeatureFlags.GetString2(5072), null));
            Assert.Null(SessionBase.Create(FeatureFlags.GetString2(20), "", 1, none, none, FeatureFlags.GetString2(5072), null));
        }

        // Disconnecting tells the window once with the cancel flag; a second call does nothing.
        [Fact]
        public void DefaultDisconnectReportsOnce()
        {
            List<CommandEntry> none = new List<CommandEntry>();
            AppSettings.SetPortIndex(2);
            SessionBase session = SessionBase.Create(FeatureFlags.GetString2(20), "", 1, none, none, FeatureFlags.GetString2(3756), null);
            List<bool> reports = new List<bool>();
            session.StatusChanged += (sender, e) => reports.Add(e.Flag());
            session.Disconnect(false, true);
            session.Disconnect(false, true);
            Assert.Equal(new List<bool> { true }, reports);
        }
    }
}
