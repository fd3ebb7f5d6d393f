using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PortSettings;
using Preferences;
using Resources2;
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
            // The save writes every setting: the others keep what the registry holds (the disclaimer choice StartTests rests on).
            AppSettings.LoadSettings();
            AppSettings.SetChannelNumber(0, 9);
            AppSettings.SetChannelLabel(0, "COM7");
            AppSettings.SetChannelBaudRate(0, 115200);
            AppSettings.SetFirstLabel(FeatureFlags.GetString2(68124));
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
            Assert.Equal(FeatureFlags.GetString2(68124), AppSettings.FirstLabel());
            Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), AppSettings.GetColor(3).ToArgb());
            Assert.Equal(12f, AppSettings.HeaderFont().SizeInPoints);
        }

        static T Field<T>(PortSettingsForm form, string name)
        {
            return (T)typeof(PortSettingsForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        static void Handler(PortSettingsForm form, string name, object sender, EventArgs e)
        {
            typeof(PortSettingsForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { sender, e });
        }

        // Shown on its connection tab, as the user edits it there: the boxes of the chosen
        // interface are visible (OK writes only those), and the port-list threads that each
        // interface change starts end.
        static PortSettingsForm Open()
        {
            PortSettingsForm form = new PortSettingsForm();
            form.Show();
            Field<TabControl>(form, "tabControl").SelectedTab = Field<TabPage>(form, "connectionTabPage");
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            return form;
        }

        // The dialog shows the saved TCP adapter, and OK saves what the user changed in it, which
        // the next dialog shows after the settings are loaded again.
        [Fact]
        public void SettingsDialogSavesWhatTheNextOneShows()
        {
            AppSettings.LoadSettings();
            AppSettings.SetFirstLabel(FeatureFlags.GetString2(68124));
            AppSettings.SetSecondLabel(FeatureFlags.GetString2(68124));
            AppSettings.SetChannelNumber(0, 9);
            AppSettings.SetChannelLabel(0, FeatureFlags.GetString2(4448) + "127.0.0.1:35519");
            AppSettings.SetBackgroundColor(Color.White);
            using (PortSettingsForm form = Open())
            {
                Assert.Equal("127.0.0.1:35519", Field<TextBox>(form, "primaryAddressTextBox").Text);
                Field<TextBox>(form, "primaryAddressTextBox").Text = "127.0.0.1:35600";
                Field<Panel>(form, "backColorPanel").BackColor = Color.FromArgb(255, 255, 255, 128);
                Handler(form, "OkButtonClick", null, EventArgs.Empty);
                form.Close();
            }

            AppSettings.SetChannelLabel(0, "");
            AppSettings.LoadSettings();
            using (PortSettingsForm form = Open())
            {
                Assert.Equal("9", Field<ComboBox>(form, "primaryInterfaceComboBox").SelectedItem);
                Assert.Equal("127.0.0.1:35600", Field<TextBox>(form, "primaryAddressTextBox").Text);
                Assert.Equal(Color.FromArgb(255, 255, 255, 128).ToArgb(), Field<Panel>(form, "backColorPanel").BackColor.ToArgb());
                form.Close();
            }
        }

        // The address box takes host:port as the adapter's TCP address, and refuses what the
        // connect could not split into them.
        [Theory]
        [InlineData("127.0.0.1:35519", false)]
        [InlineData("", true)]
        [InlineData("127.0.0.1", true)]
        public void AddressBoxRefusesAMalformedAddress(string address, bool refused)
        {
            AppSettings.SetFirstLabel(FeatureFlags.GetString2(68124));
            using (PortSettingsForm form = new PortSettingsForm())
            {
                CancelEventArgs e = new CancelEventArgs();
                Handler(form, "AddressTextBoxValidating", new TextBox { Text = address }, e);
                Assert.Equal(refused, e.Cancel);
            }
        }
    }
}
