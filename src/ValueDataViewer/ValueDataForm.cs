/*
 * Shows a list of SimpleValueData items as read-only rows in a two-column grid, with an OK button.
 * The constructor builds the controls and then binds the list to the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using App.Messages;

namespace ValueDataViewer
{
	public class ValueDataForm : Form
    {
        private IContainer components;
        private DataGridView valuesGrid;
        private Button okButton;
        private DataGridViewTextBoxColumn keyColumn;
        private DataGridViewTextBoxColumn valueColumn;

        /// <summary>
        /// The controls are built first so the grid exists before the list is bound as its data
        /// source.
        /// </summary>
        public ValueDataForm(List<SimpleValueData> values)
        {
            InitializeComponent();
            valuesGrid.DataSource = values;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            valuesGrid.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Builds the grid and button only when the feature flag is enabled. The OK button's
		/// DialogResult closes the form when it is shown as a dialog.
		/// </summary>
		private void InitializeComponent()
        {
            if (Resources2.FeatureFlags.IsEnabled(2304))
            {
                var dataGridViewCellStyle = new DataGridViewCellStyle();
                valuesGrid = new DataGridView();
                keyColumn = new DataGridViewTextBoxColumn();
                valueColumn = new DataGridViewTextBoxColumn();
                okButton = new Button();
                ((System.ComponentModel.ISupportInitialize)valuesGrid).BeginInit();
                SuspendLayout();
                valuesGrid.AllowUserToAddRows = false;
                valuesGrid.AllowUserToDeleteRows = false;
                valuesGrid.AllowUserToResizeRows = false;
                valuesGrid.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                valuesGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                valuesGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                valuesGrid.ColumnHeadersVisible = false;
                valuesGrid.Columns.AddRange(keyColumn, valueColumn);
                valuesGrid.Location = new Point(12, 12);
                valuesGrid.MultiSelect = false;
                valuesGrid.Name = StringTable.GetString(160675);
                valuesGrid.ReadOnly = true;
                valuesGrid.RowHeadersVisible = false;
                valuesGrid.RowTemplate.DefaultCellStyle.BackColor = Color.White;
                valuesGrid.RowTemplate.DefaultCellStyle.Font = new Font(StringTable.GetString(160715), 7.8f, FontStyle.Regular, GraphicsUnit.Point, 204);
                valuesGrid.RowTemplate.DefaultCellStyle.ForeColor = Color.Navy;
                valuesGrid.RowTemplate.Height = 24;
                valuesGrid.ScrollBars = ScrollBars.Vertical;
                valuesGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                valuesGrid.ShowEditingIcon = false;
                valuesGrid.Size = new Size(570, 310);
                valuesGrid.StandardTab = true;
                valuesGrid.TabIndex = 0;
                keyColumn.DataPropertyName = Resources2.FeatureFlags.GetString2(67404);
                keyColumn.HeaderText = StringTable.GetString(160718);
                keyColumn.Name = StringTable.GetString(160748);
                keyColumn.ReadOnly = true;
                keyColumn.Width = 50;
                valueColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                valueColumn.DataPropertyName = StringTable.GetString(160757);
                dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
                valueColumn.DefaultCellStyle = dataGridViewCellStyle;
                valueColumn.HeaderText = StringTable.GetString(160791);
                valueColumn.Name = StringTable.GetString(160830);
                valueColumn.ReadOnly = true;
                okButton.DialogResult = DialogResult.OK;
                okButton.Location = new Point(249, 341);
                okButton.Name = StringTable.GetString(160835);
                okButton.Size = new Size(96, 27);
                okButton.TabIndex = 1;
                okButton.Text = Resources2.FeatureFlags.GetString2(484);
                okButton.UseVisualStyleBackColor = true;
                okButton.Click += OkButton_Click;
                AcceptButton = okButton;
                AutoScaleDimensions = new SizeF(8f, 16f);
                AutoScaleMode = AutoScaleMode.Font;
                BackColor = Color.White;
                ClientSize = new Size(594, 380);
                Controls.Add(okButton);
                Controls.Add(valuesGrid);
                FormBorderStyle = FormBorderStyle.FixedSingle;
                MaximizeBox = false;
                MinimizeBox = false;
                Name = StringTable.GetString(160873);
                ShowIcon = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                Text = StringTable.GetString(160885);
                Shown += Form_Shown;
                ((System.ComponentModel.ISupportInitialize)valuesGrid).EndInit();
                ResumeLayout(false);
            }
        }
	}
}
