/*
 * xUnit tests that build MainForm with the start setting off, create its window, run its private
 * ReloadIfFlagged by reflection, then read its private grids and column fields by name to check
 * that a row chosen in one grid refills the next. Sharing the AppSettings collection keeps these
 * tests from running in parallel with others that change the same stored settings.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Diagnostics.Ui;
using Preferences;
using Xunit;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class StartTests
    {
        /// <summary>
        /// A wrong field name makes GetField return null and the call throw NullReferenceException;
        /// a wrong T throws InvalidCastException.
        /// </summary>
        internal static T Field<T>(MainForm form, string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        internal static void Choose(DataGridView grid, int row)
        {
            // Clearing first leaves exactly one row selected; DoEvents then pumps pending messages
            // so work queued by the selection change runs before the caller reads the dependent
            // grid.
            grid.ClearSelection();
            grid.Rows[row].Selected = true;
            Application.DoEvents();
        }

        // The start that the shown window runs (OnFormLoad: settings, the vehicle tree), for a
        // user who ticked off the disclaimer: the first tab's grids hold DataLoader's sample rows,
        // and a row chosen in one grid filters the next (data/make_sample.py: brand 1 has the
        // models 101 and 102, model 101 the systems 1 and 2, one ECU each).
        [Fact]
        public void StartFillsAndFiltersTheVehicleGrids()
        {
            AppSettings.SetVisibleOnStart(false);
            using (MainForm form = new MainForm())
            {
                // Reading Handle creates the window and its child controls without showing the
                // form.
                IntPtr handle = form.Handle;
                typeof(MainForm).GetMethod("ReloadIfFlagged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                DataGridView brands = Field<DataGridView>(form, "SubGrid");
                DataGridView models = Field<DataGridView>(form, "ParameterGrid");
                DataGridView systems = Field<DataGridView>(form, "DetailGrid");
                DataGridView ecus = Field<DataGridView>(form, "MainGrid");
                Assert.Equal(11, brands.Rows.Count);

                Choose(brands, 1);
                Assert.Equal(new object[] { "Sample Beta" }, Values(models, "ParameterNameColumn"));
                Choose(brands, 0);
                Assert.Equal(new object[] { "Sample Alpha 1.6", "Sample Alpha 2.0 TD" }, Values(models, "ParameterNameColumn"));
                Choose(models, 1);
                Assert.Equal(new object[] { 1, 2 }, Values(systems, "DetailIdColumn"));
                Choose(systems, 1);
                Assert.Equal(new object[] { "SMP-FRM" }, Values(ecus, "ModuleIdColumn"));
            }
        }

        // The brand 999 lists the models of the last connects (AppSettings.AppendRecentValue, which
        // StartScan calls on a connect), each once.
        [Fact]
        public void RecentEntryListsTheModelsLastConnected()
        {
            AppSettings.SetVisibleOnStart(false);
            using (MainForm form = new MainForm())
            {
                IntPtr handle = form.Handle;
                typeof(MainForm).GetMethod("ReloadIfFlagged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                DataGridView brands = Field<DataGridView>(form, "SubGrid");
                // Emptied first so only the three appends below count; 201 is appended twice, yet
                // the expected list holds each model once.
                AppSettings.SetRecentValues("");
                AppSettings.AppendRecentValue(201);
                AppSettings.AppendRecentValue(102);
                AppSettings.AppendRecentValue(201);
                // The cells hold boxed ints, so IndexOf matches 999 through Equals; if no row has
                // that id it returns -1 and Rows[-1] throws.
                Choose(brands, Array.IndexOf(Values(brands, "SubIdColumn"), 999));
                object[] models = Values(Field<DataGridView>(form, "ParameterGrid"), "ParameterNameColumn");
                // Sorted because only which models appear is asserted, not their order.
                Array.Sort(models);
                Assert.Equal(new object[] { "Sample Alpha 2.0 TD", "Sample Beta" }, models);
            }
        }

        /// <summary>
        /// Reads the MainForm column field to get the column's runtime Name, then collects that
        /// cell from every row; the grid must sit on a MainForm, since FindForm supplies the
        /// instance.
        /// </summary>
        internal static object[] Values(DataGridView grid, string column)
        {
            string name = ((DataGridViewColumn)typeof(MainForm).GetField(column, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid.FindForm())).Name;
            object[] values = new object[grid.Rows.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = grid.Rows[i].Cells[name].Value;
            }
            return values;
        }
    }
}
