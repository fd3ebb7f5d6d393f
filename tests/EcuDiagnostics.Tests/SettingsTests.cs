using System.Drawing;
using Preferences;
using Xunit;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class SettingsTests
    {
        // What PortSettingsForm sets and saves comes back when the start loads the settings.
        [Fact]
        public void SavedSettingsLoadBack()
        {
            AppSettings.SetChannelNumber(0, 9);
            AppSettings.SetChannelLabel(0, "COM7");
            AppSettings.SetChannelBaudRate(0, 115200);
            AppSettings.SetFirstLabel("de");
            AppSettings.SetColor(3, Color.FromArgb(255, 10, 20, 30));
            AppSettings.SetHeaderFont(new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold));
            AppSettings.SaveSettings();

            AppSettings.SetChannelNumber(0, 1);
            AppSettings.SetChannelLabel(0, "");
            AppSettings.SetChannelBaudRate(0, 38400);
            AppSettings.SetFirstLabel("");
            AppSettings.SetColor(3, Color.Orange);
            AppSettings.SetHeaderFont(new Font(FontFamily.GenericSansSerif, 7f, FontStyle.Regular));
            AppSettings.LoadSettings();

            Assert.Equal(9, AppSettings.GetChannelNumber(0));
            Assert.Equal("COM7", AppSettings.GetChannelLabel(0));
            Assert.Equal(115200, AppSettings.GetChannelBaudRate(0));
            Assert.Equal("de", AppSettings.FirstLabel());
            Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), AppSettings.GetColor(3).ToArgb());
            Assert.Equal(12f, AppSettings.HeaderFont().SizeInPoints);
        }
    }
}
