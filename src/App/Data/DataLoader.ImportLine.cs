/*
 * Decodes an imported line, splits it and appends its first three fields as a LinkMappings row.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Windows.Forms;
using EcuDiagnostics.Support;
namespace App.Data
{
    public partial class DataLoader
    {
        private void AddParsedRow(string e, int s)
        {
            string[] @as = e.Split(separators);
            // ImportLine passes 1, so a line with no separator adds no row.
            if (s == @as.Length)
            {
                return;
            }
            LinkMappings.Rows.Add(new object[]
            {
                EcuScanUtilities.ToStringOrEmpty(@as[0]),
                EcuScanUtilities.ToStringOrEmpty(@as[1]),
                EcuScanUtilities.ToIntOrZero(@as[2])
            });
        }

        private void ImportLine(string e)
        {
            // Separators are matched in the decoded text, not the raw line.
            AddParsedRow(DecodeText(e), 1);
        }
    }
}
