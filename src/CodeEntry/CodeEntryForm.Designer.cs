using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using App.Messages;

namespace CodeEntry
{
  public class CodeEntryForm : Form
  {
    private string[] hexDigits = new string[17]
    {
      "0",
      "1",
      "2",
      "3",
      "4",
      "5",
      "6",
      "7",
      "8",
      "9",
      "A",
      "B",
      "C",
      "D",
      "E",
      "F",
      StringTable.GetString(99127)
    };
    private int digitCount;
    private ComboBox[] digitBoxes;
    private IContainer components;
    private Panel mainPanel;
    private Label titleLabel;
    private Button cancelButton;
    private Button okButton;
    private ComboBox comboBox1;
    private ComboBox comboBox2;
    private ComboBox comboBox3;
    private ComboBox comboBox4;
    private ComboBox comboBox5;
    private ComboBox comboBox6;
    private ComboBox comboBox7;
    private ComboBox comboBox8;
    private ComboBox comboBox9;
    private ComboBox comboBox10;
    private ComboBox comboBox11;
    private ComboBox comboBox12;
    private ComboBox comboBox13;
    private ComboBox comboBox14;
    private ComboBox comboBox15;
    private ComboBox comboBox16;
    private ComboBox comboBox17;
    private Panel digitPanel;
    private TableLayoutPanel buttonLayout;

    /// <summary>
    /// Shows the first digitCount boxes, each offering the hex digits.
    /// </summary>
    public CodeEntryForm(int digitCount)
    {
      this.InitializeComponent();
      this.digitCount = digitCount;
      this.digitBoxes = new ComboBox[17] { this.comboBox1, this.comboBox2, this.comboBox3, this.comboBox4, this.comboBox5, this.comboBox6, this.comboBox7, this.comboBox8, this.comboBox9, this.comboBox10, this.comboBox11, this.comboBox12, this.comboBox13, this.comboBox14, this.comboBox15, this.comboBox16, this.comboBox17 };
      for (int index = 0; index < this.digitBoxes.Length; ++index)
      {
        this.digitBoxes[index].Items.AddRange((object[]) this.hexDigits);
        this.digitBoxes[index].Visible = index < digitCount;
      }
    }

    private void okButton_Click(object sender, EventArgs e)
    {
    }

    private void HandleUnusedEvent(object sender, EventArgs e)
    {
    }

    public int[] GetSelectedIndices()
    {
      if (!Resources2.FeatureFlags.IsEnabled(1828))
      {
        ComboBox[] comboBoxArray = new ComboBox[17]
        {
          this.comboBox1,
          this.comboBox2,
          this.comboBox3,
          this.comboBox4,
          this.comboBox5,
          this.comboBox6,
          this.comboBox7,
          this.comboBox8,
          this.comboBox9,
          this.comboBox10,
          this.comboBox11,
          this.comboBox12,
          this.comboBox13,
          this.comboBox14,
          this.comboBox15,
          this.comboBox16,
          this.comboBox17
        };
        int[] numArray = new int[this.digitCount];
        int index = 0;
        if (index < this.digitCount)
        {
          do
          {
            numArray[index] = comboBoxArray[index].SelectedIndex;
            ++index;
          }
          while (index < this.digitCount);
        }
        return numArray;
      }
      return null;
    }

    private void DigitBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!Resources2.FeatureFlags.IsEnabled(1832))
        return;
      if (sender == null)
        return;
      ComboBox comboBox = (ComboBox) sender;
      if (!comboBox.Visible)
        return;
      for (int index = 0; index < this.digitBoxes.Length - 1; ++index)
      {
        if (this.digitBoxes[index].Name == comboBox.Name)
        {
          if (this.digitBoxes[index + 1].Visible)
            this.digitBoxes[index + 1].Focus();
          break;
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.components != null)
          this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      if (!Resources2.FeatureFlags.IsEnabled(1836))
      {
        this.mainPanel = new Panel();
        this.buttonLayout = new TableLayoutPanel();
        this.cancelButton = new Button();
        this.okButton = new Button();
        this.digitPanel = new Panel();
        this.comboBox1 = new ComboBox();
        this.comboBox2 = new ComboBox();
        this.comboBox3 = new ComboBox();
        this.comboBox4 = new ComboBox();
        this.comboBox5 = new ComboBox();
        this.comboBox6 = new ComboBox();
        this.comboBox7 = new ComboBox();
        this.comboBox8 = new ComboBox();
        this.comboBox9 = new ComboBox();
        this.comboBox10 = new ComboBox();
        this.comboBox11 = new ComboBox();
        this.comboBox12 = new ComboBox();
        this.comboBox13 = new ComboBox();
        this.comboBox14 = new ComboBox();
        this.comboBox15 = new ComboBox();
        this.comboBox16 = new ComboBox();
        this.comboBox17 = new ComboBox();
        this.titleLabel = new Label();
        this.mainPanel.SuspendLayout();
        this.buttonLayout.SuspendLayout();
        this.digitPanel.SuspendLayout();
        this.SuspendLayout();
        this.mainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.mainPanel.BackColor = Color.Black;
        this.mainPanel.Controls.Add((Control) this.buttonLayout);
        this.mainPanel.Controls.Add((Control) this.digitPanel);
        this.mainPanel.Controls.Add((Control) this.titleLabel);
        this.mainPanel.ForeColor = Color.Red;
        this.mainPanel.Location = new Point(14, 15);
        this.mainPanel.Margin = new Padding(3, 4, 3, 4);
        this.mainPanel.Name = StringTable.GetString(99213);
        this.mainPanel.Size = new Size(955, 242);
        this.mainPanel.TabIndex = 1;
        this.buttonLayout.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.buttonLayout.ColumnCount = 2;
        this.buttonLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
        this.buttonLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
        this.buttonLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 22f));
        this.buttonLayout.Controls.Add((Control) this.cancelButton, 0, 0);
        this.buttonLayout.Controls.Add((Control) this.okButton, 1, 0);
        this.buttonLayout.Location = new Point(34, 160);
        this.buttonLayout.Margin = new Padding(3, 4, 3, 4);
        this.buttonLayout.Name = StringTable.GetString(99254);
        this.buttonLayout.RowCount = 1;
        this.buttonLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
        this.buttonLayout.Size = new Size(885, 60);
        this.buttonLayout.TabIndex = 8;
        this.cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.cancelButton.AutoSize = true;
        this.cancelButton.BackColor = Color.WhiteSmoke;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Font = new Font(StringTable.GetString(99296), 13.8f, FontStyle.Bold);
        this.cancelButton.ForeColor = Color.Red;
        this.cancelButton.Location = new Point(3, 4);
        this.cancelButton.Margin = new Padding(3, 4, 3, 4);
        this.cancelButton.Name = StringTable.GetString(99313);
        this.cancelButton.Size = new Size(411, 52);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Tag = (object) Resources2.FeatureFlags.GetString2(66044);
        this.cancelButton.Text = StringTable.GetString(99359);
        this.cancelButton.UseVisualStyleBackColor = false;
        this.okButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.okButton.AutoSize = true;
        this.okButton.BackColor = Color.WhiteSmoke;
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Font = new Font(StringTable.GetString(99365), 13.8f, FontStyle.Bold);
        this.okButton.ForeColor = Color.Green;
        this.okButton.Location = new Point(420, 4);
        this.okButton.Margin = new Padding(3, 4, 3, 4);
        this.okButton.Name = StringTable.GetString(99392);
        this.okButton.Size = new Size(411, 52);
        this.okButton.TabIndex = 1;
        this.okButton.Tag = (object) Resources2.FeatureFlags.GetString2(66056);
        this.okButton.Text = Resources2.FeatureFlags.GetString2(484);
        this.okButton.UseVisualStyleBackColor = false;
        this.okButton.Click += new EventHandler(this.okButton_Click);
        this.digitPanel.BorderStyle = BorderStyle.FixedSingle;
        this.digitPanel.Controls.Add((Control) this.comboBox1);
        this.digitPanel.Controls.Add((Control) this.comboBox2);
        this.digitPanel.Controls.Add((Control) this.comboBox3);
        this.digitPanel.Controls.Add((Control) this.comboBox4);
        this.digitPanel.Controls.Add((Control) this.comboBox5);
        this.digitPanel.Controls.Add((Control) this.comboBox6);
        this.digitPanel.Controls.Add((Control) this.comboBox7);
        this.digitPanel.Controls.Add((Control) this.comboBox8);
        this.digitPanel.Controls.Add((Control) this.comboBox9);
        this.digitPanel.Controls.Add((Control) this.comboBox10);
        this.digitPanel.Controls.Add((Control) this.comboBox11);
        this.digitPanel.Controls.Add((Control) this.comboBox12);
        this.digitPanel.Controls.Add((Control) this.comboBox13);
        this.digitPanel.Controls.Add((Control) this.comboBox14);
        this.digitPanel.Controls.Add((Control) this.comboBox15);
        this.digitPanel.Controls.Add((Control) this.comboBox16);
        this.digitPanel.Controls.Add((Control) this.comboBox17);
        this.digitPanel.Location = new Point(34, 70);
        this.digitPanel.Margin = new Padding(3, 4, 3, 4);
        this.digitPanel.Name = StringTable.GetString(99397);
        this.digitPanel.Size = new Size(883, 60);
        this.digitPanel.TabIndex = 0;
        this.comboBox1.BackColor = Color.White;
        this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox1.FlatStyle = FlatStyle.Flat;
        this.comboBox1.Font = new Font(StringTable.GetString(99428), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox1.ForeColor = Color.Green;
        this.comboBox1.FormattingEnabled = true;
        this.comboBox1.Location = new Point(8, 10);
        this.comboBox1.Margin = new Padding(3, 4, 3, 4);
        this.comboBox1.Name = StringTable.GetString(99445);
        this.comboBox1.Size = new Size(50, 37);
        this.comboBox1.TabIndex = 0;
        this.comboBox1.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox2.BackColor = Color.White;
        this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox2.FlatStyle = FlatStyle.Flat;
        this.comboBox2.Font = new Font(StringTable.GetString(99452), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox2.ForeColor = Color.Green;
        this.comboBox2.FormattingEnabled = true;
        this.comboBox2.Location = new Point(59, 10);
        this.comboBox2.Margin = new Padding(3, 4, 3, 4);
        this.comboBox2.Name = StringTable.GetString(99484);
        this.comboBox2.Size = new Size(50, 37);
        this.comboBox2.TabIndex = 1;
        this.comboBox2.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox3.BackColor = Color.White;
        this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox3.FlatStyle = FlatStyle.Flat;
        this.comboBox3.Font = new Font(StringTable.GetString(99518), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox3.ForeColor = Color.Green;
        this.comboBox3.FormattingEnabled = true;
        this.comboBox3.Location = new Point(110, 10);
        this.comboBox3.Margin = new Padding(3, 4, 3, 4);
        this.comboBox3.Name = StringTable.GetString(99545);
        this.comboBox3.Size = new Size(50, 37);
        this.comboBox3.TabIndex = 2;
        this.comboBox3.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox4.BackColor = Color.White;
        this.comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox4.FlatStyle = FlatStyle.Flat;
        this.comboBox4.Font = new Font(StringTable.GetString(99558), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox4.ForeColor = Color.Green;
        this.comboBox4.FormattingEnabled = true;
        this.comboBox4.Location = new Point(161, 10);
        this.comboBox4.Margin = new Padding(3, 4, 3, 4);
        this.comboBox4.Name = StringTable.GetString(99566);
        this.comboBox4.Size = new Size(50, 37);
        this.comboBox4.TabIndex = 3;
        this.comboBox4.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox5.BackColor = Color.White;
        this.comboBox5.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox5.FlatStyle = FlatStyle.Flat;
        this.comboBox5.Font = new Font(StringTable.GetString(99614), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox5.ForeColor = Color.Green;
        this.comboBox5.FormattingEnabled = true;
        this.comboBox5.Location = new Point(212, 10);
        this.comboBox5.Margin = new Padding(3, 4, 3, 4);
        this.comboBox5.Name = StringTable.GetString(99645);
        this.comboBox5.Size = new Size(50, 37);
        this.comboBox5.TabIndex = 4;
        this.comboBox5.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox6.BackColor = Color.White;
        this.comboBox6.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox6.FlatStyle = FlatStyle.Flat;
        this.comboBox6.Font = new Font(StringTable.GetString(99693), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox6.ForeColor = Color.Green;
        this.comboBox6.FormattingEnabled = true;
        this.comboBox6.Location = new Point(263, 10);
        this.comboBox6.Margin = new Padding(3, 4, 3, 4);
        this.comboBox6.Name = StringTable.GetString(99695);
        this.comboBox6.Size = new Size(50, 37);
        this.comboBox6.TabIndex = 5;
        this.comboBox6.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox7.BackColor = Color.White;
        this.comboBox7.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox7.FlatStyle = FlatStyle.Flat;
        this.comboBox7.Font = new Font(StringTable.GetString(99724), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox7.ForeColor = Color.Green;
        this.comboBox7.FormattingEnabled = true;
        this.comboBox7.Location = new Point(314, 10);
        this.comboBox7.Margin = new Padding(3, 4, 3, 4);
        this.comboBox7.Name = StringTable.GetString(99739);
        this.comboBox7.Size = new Size(50, 37);
        this.comboBox7.TabIndex = 6;
        this.comboBox7.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox8.BackColor = Color.White;
        this.comboBox8.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox8.FlatStyle = FlatStyle.Flat;
        this.comboBox8.Font = new Font(StringTable.GetString(99771), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox8.ForeColor = Color.Green;
        this.comboBox8.FormattingEnabled = true;
        this.comboBox8.Location = new Point(365, 10);
        this.comboBox8.Margin = new Padding(3, 4, 3, 4);
        this.comboBox8.Name = StringTable.GetString(99783);
        this.comboBox8.Size = new Size(50, 37);
        this.comboBox8.TabIndex = 7;
        this.comboBox8.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox9.BackColor = Color.White;
        this.comboBox9.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox9.FlatStyle = FlatStyle.Flat;
        this.comboBox9.Font = new Font(StringTable.GetString(99810), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox9.ForeColor = Color.Green;
        this.comboBox9.FormattingEnabled = true;
        this.comboBox9.Location = new Point(416, 10);
        this.comboBox9.Margin = new Padding(3, 4, 3, 4);
        this.comboBox9.Name = StringTable.GetString(99821);
        this.comboBox9.Size = new Size(50, 37);
        this.comboBox9.TabIndex = 8;
        this.comboBox9.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox10.BackColor = Color.White;
        this.comboBox10.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox10.FlatStyle = FlatStyle.Flat;
        this.comboBox10.Font = new Font(StringTable.GetString(99829), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox10.ForeColor = Color.Green;
        this.comboBox10.FormattingEnabled = true;
        this.comboBox10.Location = new Point(467, 10);
        this.comboBox10.Margin = new Padding(3, 4, 3, 4);
        this.comboBox10.Name = StringTable.GetString(99831);
        this.comboBox10.Size = new Size(50, 37);
        this.comboBox10.TabIndex = 9;
        this.comboBox10.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox11.BackColor = Color.White;
        this.comboBox11.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox11.FlatStyle = FlatStyle.Flat;
        this.comboBox11.Font = new Font(StringTable.GetString(99857), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox11.ForeColor = Color.Green;
        this.comboBox11.FormattingEnabled = true;
        this.comboBox11.Location = new Point(518, 10);
        this.comboBox11.Margin = new Padding(3, 4, 3, 4);
        this.comboBox11.Name = StringTable.GetString(99868);
        this.comboBox11.Size = new Size(50, 37);
        this.comboBox11.TabIndex = 10;
        this.comboBox11.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox12.BackColor = Color.White;
        this.comboBox12.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox12.FlatStyle = FlatStyle.Flat;
        this.comboBox12.Font = new Font(StringTable.GetString(99909), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox12.ForeColor = Color.Green;
        this.comboBox12.FormattingEnabled = true;
        this.comboBox12.Location = new Point(569, 10);
        this.comboBox12.Margin = new Padding(3, 4, 3, 4);
        this.comboBox12.Name = StringTable.GetString(99947);
        this.comboBox12.Size = new Size(50, 37);
        this.comboBox12.TabIndex = 11;
        this.comboBox12.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox13.BackColor = Color.White;
        this.comboBox13.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox13.FlatStyle = FlatStyle.Flat;
        this.comboBox13.Font = new Font(StringTable.GetString(99949), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox13.ForeColor = Color.Green;
        this.comboBox13.FormattingEnabled = true;
        this.comboBox13.Location = new Point(620, 10);
        this.comboBox13.Margin = new Padding(3, 4, 3, 4);
        this.comboBox13.Name = StringTable.GetString(99964);
        this.comboBox13.Size = new Size(50, 37);
        this.comboBox13.TabIndex = 12;
        this.comboBox13.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox14.BackColor = Color.White;
        this.comboBox14.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox14.FlatStyle = FlatStyle.Flat;
        this.comboBox14.Font = new Font(StringTable.GetString(100010), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox14.ForeColor = Color.Green;
        this.comboBox14.FormattingEnabled = true;
        this.comboBox14.Location = new Point(671, 10);
        this.comboBox14.Margin = new Padding(3, 4, 3, 4);
        this.comboBox14.Name = StringTable.GetString(100047);
        this.comboBox14.Size = new Size(50, 37);
        this.comboBox14.TabIndex = 13;
        this.comboBox14.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox15.BackColor = Color.White;
        this.comboBox15.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox15.FlatStyle = FlatStyle.Flat;
        this.comboBox15.Font = new Font(StringTable.GetString(100077), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox15.ForeColor = Color.Green;
        this.comboBox15.FormattingEnabled = true;
        this.comboBox15.Location = new Point(722, 10);
        this.comboBox15.Margin = new Padding(3, 4, 3, 4);
        this.comboBox15.Name = StringTable.GetString(100120);
        this.comboBox15.Size = new Size(50, 37);
        this.comboBox15.TabIndex = 14;
        this.comboBox15.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox16.BackColor = Color.White;
        this.comboBox16.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox16.FlatStyle = FlatStyle.Flat;
        this.comboBox16.Font = new Font(StringTable.GetString(100164), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox16.ForeColor = Color.Green;
        this.comboBox16.FormattingEnabled = true;
        this.comboBox16.Location = new Point(773, 10);
        this.comboBox16.Margin = new Padding(3, 4, 3, 4);
        this.comboBox16.Name = StringTable.GetString(100178);
        this.comboBox16.Size = new Size(50, 37);
        this.comboBox16.TabIndex = 15;
        this.comboBox16.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.comboBox17.BackColor = Color.White;
        this.comboBox17.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox17.FlatStyle = FlatStyle.Flat;
        this.comboBox17.Font = new Font(StringTable.GetString(100186), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.comboBox17.ForeColor = Color.Green;
        this.comboBox17.FormattingEnabled = true;
        this.comboBox17.Location = new Point(824, 10);
        this.comboBox17.Margin = new Padding(3, 4, 3, 4);
        this.comboBox17.Name = StringTable.GetString(100220);
        this.comboBox17.Size = new Size(50, 37);
        this.comboBox17.TabIndex = 16;
        this.comboBox17.SelectedIndexChanged += new EventHandler(this.DigitBox_SelectedIndexChanged);
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new Font(StringTable.GetString(100244), 16.2f, FontStyle.Bold, GraphicsUnit.Point, (byte) 204);
        this.titleLabel.Location = new Point(30, 18);
        this.titleLabel.Name = StringTable.GetString(100282);
        this.titleLabel.Size = new Size(258, 38);
        this.titleLabel.TabIndex = 0;
        this.titleLabel.Text = StringTable.GetString(100301);
        this.AcceptButton = (IButtonControl) this.okButton;
        this.AutoScaleDimensions = new SizeF(9f, 20f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.Red;
        this.CancelButton = (IButtonControl) this.cancelButton;
        this.ClientSize = new Size(982, 272);
        this.Controls.Add((Control) this.mainPanel);
        this.FormBorderStyle = FormBorderStyle.None;
        this.Margin = new Padding(3, 4, 3, 4);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.GetString(100329);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringTable.GetString(100376);
        this.mainPanel.ResumeLayout(false);
        this.mainPanel.PerformLayout();
        this.buttonLayout.ResumeLayout(false);
        this.buttonLayout.PerformLayout();
        this.digitPanel.ResumeLayout(false);
        this.ResumeLayout(false);
      }
    }
  }
}
