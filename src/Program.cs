using System;
using System.Windows.Forms;

/// <summary>
/// Starts the program. The main window runs the start itself once it is shown (OnFormLoad):
/// settings, the disclaimer for an unregistered user, the vehicle tree and the time limits.
/// </summary>
internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new Diagnostics.Ui.MainForm());
    }
}
