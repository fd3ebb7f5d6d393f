namespace Diagnostics.Ui {
	public partial class MainForm {
		private void InitializeComponents() {
			if (global::Resources2.FeatureFlags.IsEnabled(2160)) {
			components=new global::System.ComponentModel.Container();
			global::System.Windows.Forms.DataGridViewCellStyle cellStyle1=
				new global::System.Windows.Forms.DataGridViewCellStyle();
			global::System.Windows.Forms.DataGridViewCellStyle cellStyle2=
				new global::System.Windows.Forms.DataGridViewCellStyle();
			global::System.Windows.Forms.DataGridViewCellStyle cellStyle3=
				new global::System.Windows.Forms.DataGridViewCellStyle();
			global::System.ComponentModel.ComponentResourceManager resources=
				new global::System.ComponentModel.ComponentResourceManager(
				typeof(global::Diagnostics.Ui.MainForm)
			);
			mainTabs=new global::System.Windows.Forms.TabControl();
			diagTab=new global::System.Windows.Forms.TabPage();
			mainSplit=new global::System.Windows.Forms.SplitContainer();
			SubGrid=new global::System.Windows.Forms.DataGridView();
			SubIdColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			valueColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			ParameterGrid=new global::System.Windows.Forms.DataGridView();
			nameColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			ParameterIdColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			ParameterNameColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			dateColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			SearchLabel=new global::System.Windows.Forms.Label();
			valueLabel=new global::System.Windows.Forms.Label();
			countLabel=new global::System.Windows.Forms.Label();
			MainGrid=new global::System.Windows.Forms.DataGridView();
			ModuleRowColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			rawColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			scaleColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			ModuleIdColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			ModuleNameColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			ModuleHexColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			groupColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			ModuleCodeColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			ModuleFlagColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			pinColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			labelColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			DetailGrid=new global::System.Windows.Forms.DataGridView();
			DetailIdColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			noteColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			toolFlow=new global::System.Windows.Forms.FlowLayoutPanel();
			stopButton=new global::System.Windows.Forms.Button();
			iconList=new global::System.Windows.Forms.ImageList(components);
			refreshButton=new global::System.Windows.Forms.Button();
			abortButton=new global::System.Windows.Forms.Button();
			connectButton2=new global::System.Windows.Forms.Button();
			hintPanel=new global::System.Windows.Forms.Panel();
			browseButton=new global::System.Windows.Forms.Button();
			loadButton=new global::System.Windows.Forms.Button();
			titleLabel=new global::System.Windows.Forms.Label();
			rightPanel=new global::System.Windows.Forms.Panel();
			versionLabel=new global::System.Windows.Forms.Label();
			leftPanel=new global::System.Windows.Forms.Panel();
			keypadPanel=new global::System.Windows.Forms.Panel();
			startButton=new global::System.Windows.Forms.Button();
			modeLabel=new global::System.Windows.Forms.Label();
			keyLabel=new global::System.Windows.Forms.Label();
			infoTab=new global::System.Windows.Forms.TabPage();
			headerPanel=new global::System.Windows.Forms.Panel();
			toolbarPanel=new global::System.Windows.Forms.Panel();
			ecuLabel=new global::System.Windows.Forms.Label();
			hintLabel=new global::System.Windows.Forms.Label();
			connectButton=new global::System.Windows.Forms.Button();
			GridOne=new global::System.Windows.Forms.DataGridView();
			infoKeyColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			lengthColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			descriptionColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			pendingTab=new global::System.Windows.Forms.TabPage();
			bottomFlow=new global::System.Windows.Forms.FlowLayoutPanel();
			clearButton=new global::System.Windows.Forms.Button();
			applyButton=new global::System.Windows.Forms.Button();
			pendingSplit=new global::System.Windows.Forms.SplitContainer();
			checkGrid=new global::System.Windows.Forms.DataGridView();
			timeColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			rateColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			stateColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			commentColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			pinBox=new global::System.Windows.Forms.TextBox();
			searchBox=new global::System.Windows.Forms.TextBox();
			bodyPanel=new global::System.Windows.Forms.Panel();
			extendedTab=new global::System.Windows.Forms.TabPage();
			middleFlow=new global::System.Windows.Forms.FlowLayoutPanel();
			testButton=new global::System.Windows.Forms.Button();
			cancelButton=new global::System.Windows.Forms.Button();
			lowerSplit=new global::System.Windows.Forms.SplitContainer();
			GridTwo=new global::System.Windows.Forms.DataGridView();
			enabledColumn=new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
			minColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			maxColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			noteLabel=new global::System.Windows.Forms.Label();
			allButton=new global::System.Windows.Forms.Button();
			nextStepButton=new global::System.Windows.Forms.Button();
			AutoSelectCheck=new global::System.Windows.Forms.CheckBox();
			editCheck=new global::System.Windows.Forms.CheckBox();
			addressBox=new global::System.Windows.Forms.TextBox();
			saveButton=new global::System.Windows.Forms.Button();
			unlockButton=new global::System.Windows.Forms.Button();
			logButton=new global::System.Windows.Forms.Button();
			footerPanel=new global::System.Windows.Forms.Panel();
			dataTab=new global::System.Windows.Forms.TabPage();
			errorGrid=new global::System.Windows.Forms.DataGridView();
			errorCodeColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			errorTextColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			buttonFlow=new global::System.Windows.Forms.FlowLayoutPanel();
			gaugeLabel=new global::System.Windows.Forms.Label();
			openButton=new global::System.Windows.Forms.Button();
			LayoutSelector=new global::System.Windows.Forms.ComboBox();
			dataLabel=new global::System.Windows.Forms.Label();
			closeButton=new global::System.Windows.Forms.Button();
			dataTypeBox=new global::System.Windows.Forms.ComboBox();
			commandLabel=new global::System.Windows.Forms.Label();
			nextButton=new global::System.Windows.Forms.Button();
			ToleranceSelector=new global::System.Windows.Forms.ComboBox();
			backButton=new global::System.Windows.Forms.Button();
			infoLabel=new global::System.Windows.Forms.Label();
			controlPanel=new global::System.Windows.Forms.Panel();
			filterPanelD=new global::System.Windows.Forms.Panel();
			filterPanelB=new global::System.Windows.Forms.Panel();
			filterPanelC=new global::System.Windows.Forms.Panel();
			dockPanel=new global::System.Windows.Forms.Panel();
			digitButtonTwo=new global::System.Windows.Forms.Button();
			filterBox=new global::System.Windows.Forms.TextBox();
			readButton=new global::System.Windows.Forms.Button();
			protocolLabel=new global::System.Windows.Forms.Label();
			statusLabel=new global::System.Windows.Forms.Label();
			middlePanel=new global::System.Windows.Forms.Panel();
			eraseButton=new global::System.Windows.Forms.Button();
			channelLabel=new global::System.Windows.Forms.Label();
			SetSelector=new global::System.Windows.Forms.ComboBox();
			resetButton=new global::System.Windows.Forms.Button();
			graphPanel=new global::System.Windows.Forms.Panel();
			gaugeLayout=new global::LayoutControls.BufferedTableLayoutPanel();
			gaugePanel=new global::LayoutControls.BufferedTableLayoutPanel();
			auxTab=new global::System.Windows.Forms.TabPage();
			topFlow=new global::System.Windows.Forms.FlowLayoutPanel();
			writeButton=new global::System.Windows.Forms.Button();
			actionButton=new global::System.Windows.Forms.Button();
			helpButton=new global::System.Windows.Forms.Button();
			gridSplit=new global::System.Windows.Forms.SplitContainer();
			GridThree=new global::System.Windows.Forms.DataGridView();
			checkColumn=new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
			fieldColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			formatColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			compareGrid=new global::System.Windows.Forms.DataGridView();
			selectColumn=new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
			idColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			unitColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			detailTextBox=new global::System.Windows.Forms.TextBox();
			gridPanelA=new global::System.Windows.Forms.Panel();
			hookTab=new global::System.Windows.Forms.TabPage();
			sideFlow=new global::System.Windows.Forms.FlowLayoutPanel();
			compareButton=new global::System.Windows.Forms.Button();
			resetAllButton=new global::System.Windows.Forms.Button();
			innerSplit=new global::System.Windows.Forms.SplitContainer();
			GridFour=new global::System.Windows.Forms.DataGridView();
			lockColumn=new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
			sortColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			priorityColumn=new global::System.Windows.Forms.DataGridViewTextBoxColumn();
			inputBox=new global::System.Windows.Forms.TextBox();
			gridPanelB=new global::System.Windows.Forms.Panel();
			homeTab=new global::System.Windows.Forms.TabPage();
			commandBox=new global::System.Windows.Forms.TextBox();
			mainMenu=new global::System.Windows.Forms.MenuStrip();
			fileMenu=new global::System.Windows.Forms.ToolStripMenuItem();
			helpMenu=new global::System.Windows.Forms.ToolStripMenuItem();
			refreshTimer=new global::System.Windows.Forms.Timer(components);
			pendingTimer=new global::System.Windows.Forms.Timer(components);
			SaveDialog=new global::System.Windows.Forms.SaveFileDialog();
			SearchTimer=new global::System.Windows.Forms.Timer(components);
			progressLabel=new global::System.Windows.Forms.Label();
			OpenDialog=new global::System.Windows.Forms.OpenFileDialog();
			tooltip=new global::System.Windows.Forms.ToolTip(components);
			actionPanel=new global::System.Windows.Forms.Panel();
			dateLabel=new global::System.Windows.Forms.Label();
			userLabel=new global::System.Windows.Forms.Label();
			statusMessageLabel=new global::System.Windows.Forms.Label();
			innerPanelD=new global::System.Windows.Forms.Panel();
			footerFlow=new global::System.Windows.Forms.FlowLayoutPanel();
			alertLabel=new global::System.Windows.Forms.Label();
			mainTabs.SuspendLayout();
			diagTab.SuspendLayout();
			mainSplit.Panel1.SuspendLayout();
			mainSplit.Panel2.SuspendLayout();
			mainSplit.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)
				SubGrid).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)
				ParameterGrid).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)
				MainGrid).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)
				DetailGrid).BeginInit();
			toolFlow.SuspendLayout();
			leftPanel.SuspendLayout();
			infoTab.SuspendLayout();
			toolbarPanel.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)
				GridOne).BeginInit();
			pendingTab.SuspendLayout();
			bottomFlow.SuspendLayout();
			pendingSplit.Panel1.SuspendLayout();
			pendingSplit.Panel2.SuspendLayout();
			pendingSplit.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)
				checkGrid).BeginInit();
			extendedTab.SuspendLayout();
			middleFlow.SuspendLayout();
			lowerSplit.Panel1.SuspendLayout();
			lowerSplit.Panel2.SuspendLayout();
			lowerSplit.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)
				GridTwo).BeginInit();
			dataTab.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)
				errorGrid).BeginInit();
			buttonFlow.SuspendLayout();
			controlPanel.SuspendLayout();
			middlePanel.SuspendLayout();
			auxTab.SuspendLayout();
			topFlow.SuspendLayout();
			gridSplit.Panel1.SuspendLayout();
			gridSplit.Panel2.SuspendLayout();
			gridSplit.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)
				GridThree).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)
				compareGrid).BeginInit();
			hookTab.SuspendLayout();
			sideFlow.SuspendLayout();
			innerSplit.Panel1.SuspendLayout();
			innerSplit.Panel2.SuspendLayout();
			innerSplit.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)
				GridFour).BeginInit();
			homeTab.SuspendLayout();
			mainMenu.SuspendLayout();
			actionPanel.SuspendLayout();
			innerPanelD.SuspendLayout();
			footerFlow.SuspendLayout();
			SuspendLayout();
			//
			// mainTabs
			//
			mainTabs.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			mainTabs.Appearance=global::System.Windows.Forms.TabAppearance.FlatButtons;
			mainTabs.Controls.Add(diagTab);
			mainTabs.Controls.Add(infoTab);
			mainTabs.Controls.Add(pendingTab);
			mainTabs.Controls.Add(extendedTab);
			mainTabs.Controls.Add(dataTab);
			mainTabs.Controls.Add(auxTab);
			mainTabs.Controls.Add(hookTab);
			mainTabs.Controls.Add(homeTab);
			mainTabs.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(134085),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			mainTabs.HotTrack=true;
			mainTabs.ImageList=iconList;
			mainTabs.Location=new global::System.Drawing.Point(12,12);
			mainTabs.Name=global::App.Messages.StringTable.GetString(134096);
			mainTabs.SelectedIndex=0;
			mainTabs.Size=new global::System.Drawing.Size(858,462);
			mainTabs.TabIndex=0;
			mainTabs.Tag="";
			mainTabs.SelectedIndexChanged+=this.OnTabChanged;
			mainTabs.KeyDown+=this.OnMainKeyDown;
			mainTabs.KeyPress+=this.OnPanelKeyPress;
			mainTabs.KeyUp+=this.HandleShortcutKeys;
			//
			// diagTab
			//
			diagTab.BackColor=global::System.Drawing.Color.White;
			diagTab.Controls.Add(mainSplit);
			diagTab.ImageKey=global::App.Messages.StringTable.GetString(134124);
			diagTab.Location=new global::System.Drawing.Point(4,45);
			diagTab.Name=global::App.Messages.StringTable.GetString(134158);
			diagTab.Size=new global::System.Drawing.Size(850,413);
			diagTab.TabIndex=8;
			diagTab.Tag="";
			diagTab.Text=global::App.Messages.StringTable.GetString(134170);
			diagTab.UseVisualStyleBackColor=true;
			//
			// mainSplit
			//
			mainSplit.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			mainSplit.BackColor=global::System.Drawing.Color.Navy;
			mainSplit.Location=new global::System.Drawing.Point(3,3);
			mainSplit.Name=global::App.Messages.StringTable.GetString(134217);
			mainSplit.Orientation=global::System.Windows.Forms.Orientation.Horizontal;
			//
			// mainSplit.Panel1
			//
			mainSplit.Panel1.BackColor=global::System.Drawing.Color.White;
			mainSplit.Panel1.Controls.Add(SubGrid);
			mainSplit.Panel1.Controls.Add(ParameterGrid);
			mainSplit.Panel1.Controls.Add(SearchLabel);
			mainSplit.Panel1.Controls.Add(valueLabel);
			mainSplit.Panel1.Controls.Add(countLabel);
			//
			// mainSplit.Panel2
			//
			mainSplit.Panel2.BackColor=global::System.Drawing.Color.White;
			mainSplit.Panel2.Controls.Add(MainGrid);
			mainSplit.Panel2.Controls.Add(DetailGrid);
			mainSplit.Panel2.Controls.Add(toolFlow);
			mainSplit.Panel2.Controls.Add(browseButton);
			mainSplit.Panel2.Controls.Add(loadButton);
			mainSplit.Panel2.Controls.Add(titleLabel);
			mainSplit.Panel2.Controls.Add(rightPanel);
			mainSplit.Panel2.Controls.Add(versionLabel);
			mainSplit.Panel2.Controls.Add(leftPanel);
			mainSplit.Panel2.Controls.Add(startButton);
			mainSplit.Panel2.Controls.Add(modeLabel);
			mainSplit.Panel2.Controls.Add(keyLabel);
			mainSplit.Size=new global::System.Drawing.Size(841,410);
			mainSplit.SplitterDistance=170;
			mainSplit.TabIndex=19;
			//
			// SubGrid
			//
			SubGrid.AllowUserToAddRows=false;
			SubGrid.AllowUserToDeleteRows=false;
			SubGrid.AllowUserToResizeRows=false;
			SubGrid.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)));
			SubGrid.AutoSizeRowsMode=
				global::System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			SubGrid.BackgroundColor=global::System.Drawing.Color.White;
			SubGrid.ColumnHeadersBorderStyle=
				global::System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			SubGrid.ColumnHeadersHeightSizeMode=
				global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			SubGrid.ColumnHeadersVisible=false;
			SubGrid.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
			SubIdColumn,
			valueColumn});
			cellStyle1.Alignment=
				global::System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			cellStyle1.BackColor=global::System.Drawing.Color.White;
			cellStyle1.Font=new global::System.Drawing.Font(global::App.Messages.StringTable.GetString(134242),13.8F,
				global::System.Drawing.FontStyle.Bold,global::System.Drawing.GraphicsUnit.Point,
				((byte)(204)));
			cellStyle1.ForeColor=global::System.Drawing.SystemColors.ControlText;
			cellStyle1.SelectionBackColor=global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			cellStyle1.SelectionForeColor=global::System.Drawing.Color.Navy;
			cellStyle1.WrapMode=global::System.Windows.Forms.DataGridViewTriState.False;
			SubGrid.DefaultCellStyle=cellStyle1;
			SubGrid.Location=new global::System.Drawing.Point(0,33);
			SubGrid.MultiSelect=false;
			SubGrid.Name=global::App.Messages.StringTable.GetString(134275);
			SubGrid.ReadOnly=true;
			SubGrid.RowHeadersVisible=false;
			SubGrid.RowTemplate.DefaultCellStyle.BackColor=
				global::System.Drawing.Color.White;
			SubGrid.RowTemplate.DefaultCellStyle.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(134284),16.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			SubGrid.RowTemplate.DefaultCellStyle.ForeColor=
				global::System.Drawing.Color.Navy;
			SubGrid.RowTemplate.DefaultCellStyle.SelectionBackColor=
				global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			SubGrid.RowTemplate.DefaultCellStyle.SelectionForeColor=
				global::System.Drawing.Color.Navy;
			SubGrid.RowTemplate.Height=24;
			SubGrid.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			SubGrid.SelectionMode=
				global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			SubGrid.ShowEditingIcon=false;
			SubGrid.Size=new global::System.Drawing.Size(223,134);
			SubGrid.StandardTab=true;
			SubGrid.TabIndex=0;
			SubGrid.SelectionChanged+=this.FilterDataByRow;
			SubGrid.Enter+=this.HighlightSelectedRows;
			SubGrid.Leave+=this.HighlightSelectedRows;
			//
			// SubIdColumn
			//
			SubIdColumn.DataPropertyName=global::App.Messages.StringTable.GetString(134325);
			SubIdColumn.HeaderText=global::App.Messages.StringTable.GetString(134344);
			SubIdColumn.Name=global::App.Messages.StringTable.GetString(134377);
			SubIdColumn.ReadOnly=true;
			SubIdColumn.Visible=false;
			//
			// valueColumn
			//
			valueColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			valueColumn.DataPropertyName=global::App.Messages.StringTable.GetString(134389);
			valueColumn.HeaderText=global::App.Messages.StringTable.GetString(134429);
			valueColumn.Name=global::App.Messages.StringTable.GetString(134449);
			valueColumn.ReadOnly=true;
			//
			// ParameterGrid
			//
			ParameterGrid.AllowUserToAddRows=false;
			ParameterGrid.AllowUserToDeleteRows=false;
			ParameterGrid.AllowUserToResizeRows=false;
			ParameterGrid.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			ParameterGrid.AutoSizeRowsMode=
				global::System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			ParameterGrid.BackgroundColor=global::System.Drawing.Color.White;
			ParameterGrid.ColumnHeadersBorderStyle=
				global::System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			ParameterGrid.ColumnHeadersHeightSizeMode=
				global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			ParameterGrid.ColumnHeadersVisible=false;
			ParameterGrid.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
			nameColumn,
			ParameterIdColumn,
			ParameterNameColumn,
			dateColumn});
			ParameterGrid.Location=new global::System.Drawing.Point(229,33);
			ParameterGrid.MultiSelect=false;
			ParameterGrid.Name=global::App.Messages.StringTable.GetString(134473);
			ParameterGrid.ReadOnly=true;
			ParameterGrid.RowHeadersVisible=false;
			ParameterGrid.RowTemplate.DefaultCellStyle.BackColor=
				global::System.Drawing.Color.White;
			ParameterGrid.RowTemplate.DefaultCellStyle.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(134506),16.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			ParameterGrid.RowTemplate.DefaultCellStyle.ForeColor=
				global::System.Drawing.Color.Navy;
			ParameterGrid.RowTemplate.DefaultCellStyle.SelectionBackColor=
				global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			ParameterGrid.RowTemplate.DefaultCellStyle.SelectionForeColor=
				global::System.Drawing.Color.Navy;
			ParameterGrid.RowTemplate.Height=24;
			ParameterGrid.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			ParameterGrid.SelectionMode=
				global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			ParameterGrid.ShowEditingIcon=false;
			ParameterGrid.Size=new global::System.Drawing.Size(612,134);
			ParameterGrid.StandardTab=true;
			ParameterGrid.TabIndex=1;
			ParameterGrid.SelectionChanged+=this.ApplyRowFilter;
			ParameterGrid.Enter+=this.HighlightSelectedRows;
			ParameterGrid.KeyPress+=this.OnSearchKeyPress;
			ParameterGrid.Leave+=this.HighlightSelectedRows;
			//
			// nameColumn
			//
			nameColumn.DataPropertyName=global::App.Messages.StringTable.GetString(134541);
			nameColumn.HeaderText=global::App.Messages.StringTable.GetString(134549);
			nameColumn.Name=global::App.Messages.StringTable.GetString(134591);
			nameColumn.ReadOnly=true;
			nameColumn.Visible=false;
			//
			// ParameterIdColumn
			//
			ParameterIdColumn.DataPropertyName=global::App.Messages.StringTable.GetString(134623);
			ParameterIdColumn.HeaderText=global::App.Messages.StringTable.GetString(134659);
			ParameterIdColumn.Name=global::App.Messages.StringTable.GetString(134699);
			ParameterIdColumn.ReadOnly=true;
			ParameterIdColumn.Visible=false;
			//
			// ParameterNameColumn
			//
			ParameterNameColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			ParameterNameColumn.DataPropertyName=global::App.Messages.StringTable.GetString(134737);
			ParameterNameColumn.HeaderText=global::App.Messages.StringTable.GetString(134742);
			ParameterNameColumn.Name=global::App.Messages.StringTable.GetString(134771);
			ParameterNameColumn.ReadOnly=true;
			//
			// dateColumn
			//
			dateColumn.DataPropertyName=global::App.Messages.StringTable.GetString(134819);
			dateColumn.HeaderText=global::App.Messages.StringTable.GetString(134846);
			dateColumn.Name=global::App.Messages.StringTable.GetString(134870);
			dateColumn.ReadOnly=true;
			dateColumn.Visible=false;
			//
			// SearchLabel
			//
			SearchLabel.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Right)));
			SearchLabel.AutoSize=true;
			SearchLabel.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			SearchLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(134910),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			SearchLabel.ForeColor=global::System.Drawing.Color.DarkGray;
			SearchLabel.Location=new global::System.Drawing.Point(637,2);
			SearchLabel.MaximumSize=new global::System.Drawing.Size(200,0);
			SearchLabel.MinimumSize=new global::System.Drawing.Size(200,0);
			SearchLabel.Name=global::App.Messages.StringTable.GetString(134953);
			SearchLabel.Size=new global::System.Drawing.Size(200,33);
			SearchLabel.TabIndex=15;
			SearchLabel.Tag="";
			SearchLabel.Text=global::App.Messages.StringTable.GetString(134979);
			SearchLabel.TextAlign=global::System.Drawing.ContentAlignment.TopRight;
			//
			// valueLabel
			//
			valueLabel.AutoSize=true;
			valueLabel.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			valueLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(135015),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			valueLabel.ForeColor=global::System.Drawing.Color.DarkGreen;
			valueLabel.Location=new global::System.Drawing.Point(229,2);
			valueLabel.Name=global::App.Messages.StringTable.GetString(135021);
			valueLabel.Size=new global::System.Drawing.Size(207,33);
			valueLabel.TabIndex=14;
			valueLabel.Tag=global::Resources2.FeatureFlags.GetString2(66080);
			valueLabel.Text=global::App.Messages.StringTable.GetString(135056);
			//
			// countLabel
			//
			countLabel.AutoSize=true;
			countLabel.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			countLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(135058),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			countLabel.ForeColor=global::System.Drawing.Color.DarkGreen;
			countLabel.Location=new global::System.Drawing.Point(2,2);
			countLabel.Name=global::App.Messages.StringTable.GetString(135096);
			countLabel.Size=new global::System.Drawing.Size(88,33);
			countLabel.TabIndex=0;
			countLabel.Tag=global::Resources2.FeatureFlags.GetString2(66076);
			countLabel.Text=global::App.Messages.StringTable.GetString(135141);
			//
			// MainGrid
			//
			MainGrid.AllowUserToAddRows=false;
			MainGrid.AllowUserToDeleteRows=false;
			MainGrid.AllowUserToResizeRows=false;
			MainGrid.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			MainGrid.AutoSizeRowsMode=
				global::System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			MainGrid.BackgroundColor=global::System.Drawing.Color.White;
			MainGrid.ColumnHeadersBorderStyle=
				global::System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			cellStyle2.Alignment=
				global::System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			cellStyle2.BackColor=global::System.Drawing.Color.LightGray;
			cellStyle2.Font=new global::System.Drawing.Font(global::App.Messages.StringTable.GetString(135156),13.8F,
				global::System.Drawing.FontStyle.Bold,global::System.Drawing.GraphicsUnit.Point,
				((byte)(204)));
			cellStyle2.ForeColor=global::System.Drawing.Color.DarkGreen;
			cellStyle2.SelectionBackColor=
				global::System.Drawing.SystemColors.Highlight;
			cellStyle2.SelectionForeColor=
				global::System.Drawing.SystemColors.HighlightText;
			cellStyle2.WrapMode=global::System.Windows.Forms.DataGridViewTriState.True;
			MainGrid.ColumnHeadersDefaultCellStyle=cellStyle2;
			MainGrid.ColumnHeadersHeightSizeMode=
				global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			MainGrid.ColumnHeadersVisible=false;
			MainGrid.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
			ModuleRowColumn,
			rawColumn,
			scaleColumn,
			ModuleIdColumn,
			ModuleNameColumn,
			ModuleHexColumn,
			groupColumn,
			ModuleCodeColumn,
			ModuleFlagColumn,
			pinColumn,
			labelColumn});
			MainGrid.EnableHeadersVisualStyles=false;
			MainGrid.Location=new global::System.Drawing.Point(329,37);
			MainGrid.MultiSelect=false;
			MainGrid.Name=global::App.Messages.StringTable.GetString(135166);
			MainGrid.ReadOnly=true;
			MainGrid.RowHeadersVisible=false;
			MainGrid.RowTemplate.DefaultCellStyle.BackColor=
				global::System.Drawing.Color.White;
			MainGrid.RowTemplate.DefaultCellStyle.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(135172),16.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			MainGrid.RowTemplate.DefaultCellStyle.ForeColor=
				global::System.Drawing.Color.Navy;
			MainGrid.RowTemplate.DefaultCellStyle.SelectionBackColor=
				global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			MainGrid.RowTemplate.DefaultCellStyle.SelectionForeColor=
				global::System.Drawing.Color.Navy;
			MainGrid.RowTemplate.Height=24;
			MainGrid.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			MainGrid.SelectionMode=
				global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			MainGrid.ShowEditingIcon=false;
			MainGrid.Size=new global::System.Drawing.Size(512,70);
			MainGrid.StandardTab=true;
			MainGrid.TabIndex=1;
			MainGrid.RowPrePaint+=this.ColorCheckRows;
			MainGrid.Enter+=this.HighlightSelectedRows;
			MainGrid.Leave+=this.HighlightSelectedRows;
			//
			// ModuleRowColumn
			//
			ModuleRowColumn.DataPropertyName=global::App.Messages.StringTable.GetString(135182);
			ModuleRowColumn.HeaderText=global::App.Messages.StringTable.GetString(135184);
			ModuleRowColumn.Name=global::App.Messages.StringTable.GetString(135188);
			ModuleRowColumn.ReadOnly=true;
			ModuleRowColumn.Visible=false;
			//
			// rawColumn
			//
			rawColumn.DataPropertyName=global::App.Messages.StringTable.GetString(135219);
			rawColumn.HeaderText=global::App.Messages.StringTable.GetString(135223);
			rawColumn.Name=global::App.Messages.StringTable.GetString(135253);
			rawColumn.ReadOnly=true;
			rawColumn.Visible=false;
			//
			// scaleColumn
			//
			scaleColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			scaleColumn.DataPropertyName=global::App.Messages.StringTable.GetString(135273);
			scaleColumn.HeaderText=global::Resources2.FeatureFlags.GetString2(67336);
			scaleColumn.Name=global::App.Messages.StringTable.GetString(135290);
			scaleColumn.ReadOnly=true;
			//
			// ModuleIdColumn
			//
			ModuleIdColumn.DataPropertyName=global::App.Messages.StringTable.GetString(135332);
			ModuleIdColumn.HeaderText=global::App.Messages.StringTable.GetString(135345);
			ModuleIdColumn.Name=global::App.Messages.StringTable.GetString(135349);
			ModuleIdColumn.ReadOnly=true;
			ModuleIdColumn.Visible=false;
			//
			// ModuleNameColumn
			//
			ModuleNameColumn.DataPropertyName=global::App.Messages.StringTable.GetString(135385);
			ModuleNameColumn.HeaderText=global::App.Messages.StringTable.GetString(135424);
			ModuleNameColumn.Name=global::App.Messages.StringTable.GetString(135445);
			ModuleNameColumn.ReadOnly=true;
			ModuleNameColumn.Visible=false;
			//
			// ModuleHexColumn
			//
			ModuleHexColumn.DataPropertyName=global::App.Messages.StringTable.GetString(135464);
			ModuleHexColumn.HeaderText=global::App.Messages.StringTable.GetString(135485);
			ModuleHexColumn.Name=global::App.Messages.StringTable.GetString(135524);
			ModuleHexColumn.ReadOnly=true;
			ModuleHexColumn.Visible=false;
			//
			// groupColumn
			//
			groupColumn.DataPropertyName=global::App.Messages.StringTable.GetString(135554);
			groupColumn.HeaderText=global::App.Messages.StringTable.GetString(135586);
			groupColumn.Name=global::App.Messages.StringTable.GetString(135635);
			groupColumn.ReadOnly=true;
			groupColumn.Visible=false;
			//
			// ModuleCodeColumn
			//
			ModuleCodeColumn.DataPropertyName=global::App.Messages.StringTable.GetString(135682);
			ModuleCodeColumn.HeaderText=global::App.Messages.StringTable.GetString(135691);
			ModuleCodeColumn.Name=global::App.Messages.StringTable.GetString(135710);
			ModuleCodeColumn.ReadOnly=true;
			ModuleCodeColumn.Visible=false;
			//
			// ModuleFlagColumn
			//
			ModuleFlagColumn.DataPropertyName=global::App.Messages.StringTable.GetString(135758);
			ModuleFlagColumn.HeaderText=global::App.Messages.StringTable.GetString(135800);
			ModuleFlagColumn.Name=global::App.Messages.StringTable.GetString(135847);
			ModuleFlagColumn.ReadOnly=true;
			ModuleFlagColumn.Visible=false;
			//
			// pinColumn
			//
			pinColumn.DataPropertyName=global::App.Messages.StringTable.GetString(135854);
			pinColumn.HeaderText=global::App.Messages.StringTable.GetString(135859);
			pinColumn.Name=global::App.Messages.StringTable.GetString(135877);
			pinColumn.ReadOnly=true;
			pinColumn.Visible=false;
			//
			// labelColumn
			//
			labelColumn.DataPropertyName=global::App.Messages.StringTable.GetString(135912);
			labelColumn.HeaderText=global::App.Messages.StringTable.GetString(135949);
			labelColumn.Name=global::App.Messages.StringTable.GetString(135969);
			labelColumn.ReadOnly=true;
			labelColumn.Visible=false;
			//
			// DetailGrid
			//
			DetailGrid.AllowUserToAddRows=false;
			DetailGrid.AllowUserToDeleteRows=false;
			DetailGrid.AllowUserToResizeRows=false;
			DetailGrid.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)));
			DetailGrid.AutoSizeRowsMode=
				global::System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			DetailGrid.BackgroundColor=global::System.Drawing.Color.White;
			DetailGrid.ColumnHeadersBorderStyle=
				global::System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			cellStyle3.Alignment=
				global::System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			cellStyle3.BackColor=global::System.Drawing.Color.DarkGreen;
			cellStyle3.Font=new global::System.Drawing.Font(global::App.Messages.StringTable.GetString(136017),13.8F,
				global::System.Drawing.FontStyle.Bold,global::System.Drawing.GraphicsUnit.Point,
				((byte)(204)));
			cellStyle3.ForeColor=global::System.Drawing.Color.White;
			cellStyle3.SelectionBackColor=
				global::System.Drawing.Color.White;
			cellStyle3.SelectionForeColor=
				global::System.Drawing.Color.DarkGreen;
			cellStyle3.WrapMode=global::System.Windows.Forms.DataGridViewTriState.True;
			DetailGrid.ColumnHeadersDefaultCellStyle=cellStyle3;
			DetailGrid.ColumnHeadersHeight=36;
			DetailGrid.ColumnHeadersHeightSizeMode=
				global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			DetailGrid.ColumnHeadersVisible=false;
			DetailGrid.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
			DetailIdColumn,
			noteColumn});
			DetailGrid.EnableHeadersVisualStyles=false;
			DetailGrid.Location=new global::System.Drawing.Point(0,37);
			DetailGrid.MultiSelect=false;
			DetailGrid.Name=global::App.Messages.StringTable.GetString(136053);
			DetailGrid.ReadOnly=true;
			DetailGrid.RowHeadersVisible=false;
			DetailGrid.RowTemplate.DefaultCellStyle.BackColor=
				global::System.Drawing.Color.White;
			DetailGrid.RowTemplate.DefaultCellStyle.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(136075),16.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			DetailGrid.RowTemplate.DefaultCellStyle.ForeColor=
				global::System.Drawing.Color.Navy;
			DetailGrid.RowTemplate.DefaultCellStyle.SelectionBackColor=
				global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			DetailGrid.RowTemplate.DefaultCellStyle.SelectionForeColor=
				global::System.Drawing.Color.Navy;
			DetailGrid.RowTemplate.Height=24;
			DetailGrid.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			DetailGrid.SelectionMode=
				global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			DetailGrid.ShowEditingIcon=false;
			DetailGrid.Size=new global::System.Drawing.Size(323,122);
			DetailGrid.StandardTab=true;
			DetailGrid.TabIndex=0;
			DetailGrid.SelectionChanged+=this.ApplyFilterFromSelection;
			DetailGrid.Enter+=this.HighlightSelectedRows;
			DetailGrid.Leave+=this.HighlightSelectedRows;
			//
			// DetailIdColumn
			//
			DetailIdColumn.DataPropertyName=global::App.Messages.StringTable.GetString(136110);
			DetailIdColumn.HeaderText=global::App.Messages.StringTable.GetString(136146);
			DetailIdColumn.Name=global::App.Messages.StringTable.GetString(136154);
			DetailIdColumn.ReadOnly=true;
			DetailIdColumn.Visible=false;
			//
			// noteColumn
			//
			noteColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			noteColumn.DataPropertyName=global::App.Messages.StringTable.GetString(136155);
			noteColumn.HeaderText=global::App.Messages.StringTable.GetString(136204);
			noteColumn.Name=global::App.Messages.StringTable.GetString(136233);
			noteColumn.ReadOnly=true;
			//
			// toolFlow
			//
			toolFlow.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			toolFlow.Controls.Add(stopButton);
			toolFlow.Controls.Add(refreshButton);
			toolFlow.Controls.Add(abortButton);
			toolFlow.Controls.Add(connectButton2);
			toolFlow.Controls.Add(hintPanel);
			toolFlow.FlowDirection=global::System.Windows.Forms.FlowDirection.RightToLeft;
			toolFlow.Location=new global::System.Drawing.Point(329,113);
			toolFlow.Margin=new global::System.Windows.Forms.Padding(0);
			toolFlow.Name=global::App.Messages.StringTable.GetString(136244);
			toolFlow.Size=new global::System.Drawing.Size(512,46);
			toolFlow.TabIndex=25;
			toolFlow.WrapContents=false;
			//
			// stopButton
			//
			stopButton.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			stopButton.AutoSize=true;
			stopButton.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			stopButton.FlatAppearance.BorderSize=2;
			stopButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(136276),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			stopButton.ForeColor=global::System.Drawing.Color.DarkGreen;
			stopButton.ImageKey=global::App.Messages.StringTable.GetString(136304);
			stopButton.ImageList=iconList;
			stopButton.Location=new global::System.Drawing.Point(431,0);
			stopButton.Margin=new global::System.Windows.Forms.Padding(0);
			stopButton.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			stopButton.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			stopButton.Name=global::App.Messages.StringTable.GetString(136343);
			stopButton.Size=new global::System.Drawing.Size(81,46);
			stopButton.TabIndex=2;
			stopButton.Tag=global::Resources2.FeatureFlags.GetString2(67340);
			stopButton.Text=global::Resources2.FeatureFlags.GetString2(308);
			stopButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			stopButton.UseVisualStyleBackColor=false;
			stopButton.Click+=this.StartScan;
			//
			// iconList
			//
			iconList.ImageStream=
				((global::System.Windows.Forms.ImageListStreamer)(resources.GetObject(
					global::App.Messages.StringTable.GetString(136383)
				)));
			iconList.TransparentColor=global::System.Drawing.Color.Transparent;
			iconList.Images.SetKeyName(0,global::App.Messages.StringTable.GetString(136430));
			iconList.Images.SetKeyName(1,global::App.Messages.StringTable.GetString(136464));
			iconList.Images.SetKeyName(2,global::App.Messages.StringTable.GetString(136481));
			iconList.Images.SetKeyName(3,global::App.Messages.StringTable.GetString(136512));
			iconList.Images.SetKeyName(4,global::App.Messages.StringTable.GetString(136560));
			iconList.Images.SetKeyName(5,global::App.Messages.StringTable.GetString(136576));
			iconList.Images.SetKeyName(6,global::App.Messages.StringTable.GetString(136609));
			iconList.Images.SetKeyName(7,global::App.Messages.StringTable.GetString(136619));
			iconList.Images.SetKeyName(8,global::App.Messages.StringTable.GetString(136628));
			iconList.Images.SetKeyName(9,global::App.Messages.StringTable.GetString(136629));
			iconList.Images.SetKeyName(10,global::App.Messages.StringTable.GetString(136662));
			iconList.Images.SetKeyName(11,global::App.Messages.StringTable.GetString(136668));
			iconList.Images.SetKeyName(12,global::App.Messages.StringTable.GetString(136706));
			iconList.Images.SetKeyName(13,global::App.Messages.StringTable.GetString(136713));
			iconList.Images.SetKeyName(14,global::App.Messages.StringTable.GetString(136737));
			iconList.Images.SetKeyName(15,global::App.Messages.StringTable.GetString(136753));
			iconList.Images.SetKeyName(16,global::App.Messages.StringTable.GetString(136802));
			iconList.Images.SetKeyName(17,global::App.Messages.StringTable.GetString(136809));
			iconList.Images.SetKeyName(18,global::App.Messages.StringTable.GetString(136834));
			iconList.Images.SetKeyName(19,global::App.Messages.StringTable.GetString(136867));
			iconList.Images.SetKeyName(20,global::App.Messages.StringTable.GetString(136905));
			iconList.Images.SetKeyName(21,global::App.Messages.StringTable.GetString(136908));
			iconList.Images.SetKeyName(22,global::App.Messages.StringTable.GetString(136957));
			iconList.Images.SetKeyName(23,global::App.Messages.StringTable.GetString(136990));
			//
			// refreshButton
			//
			refreshButton.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			refreshButton.AutoSize=true;
			refreshButton.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			refreshButton.FlatAppearance.BorderSize=2;
			refreshButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(137024),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			refreshButton.ForeColor=global::System.Drawing.Color.DarkGreen;
			refreshButton.ImageKey=global::App.Messages.StringTable.GetString(137056);
			refreshButton.ImageList=iconList;
			refreshButton.Location=new global::System.Drawing.Point(343,0);
			refreshButton.Margin=new global::System.Windows.Forms.Padding(
				0,0,8,0
			);
			refreshButton.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			refreshButton.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			refreshButton.Name=global::App.Messages.StringTable.GetString(137086);
			refreshButton.Size=new global::System.Drawing.Size(80,46);
			refreshButton.TabIndex=3;
			refreshButton.Tag=global::Resources2.FeatureFlags.GetString2(67344);
			refreshButton.Text=global::Resources2.FeatureFlags.GetString2(67064);
			refreshButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			refreshButton.UseVisualStyleBackColor=false;
			refreshButton.Visible=false;
			refreshButton.Click+=this.OpenSettingsDialog;
			//
			// abortButton
			//
			abortButton.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			abortButton.AutoSize=true;
			abortButton.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			abortButton.FlatAppearance.BorderSize=2;
			abortButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(137119),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			abortButton.ForeColor=global::System.Drawing.Color.DarkGreen;
			abortButton.ImageKey=global::App.Messages.StringTable.GetString(137140);
			abortButton.ImageList=iconList;
			abortButton.Location=new global::System.Drawing.Point(216,0);
			abortButton.Margin=new global::System.Windows.Forms.Padding(
				0,0,8,0
			);
			abortButton.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			abortButton.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			abortButton.Name=global::App.Messages.StringTable.GetString(137177);
			abortButton.Size=new global::System.Drawing.Size(119,46);
			abortButton.TabIndex=4;
			abortButton.Tag=global::Resources2.FeatureFlags.GetString2(67344);
			abortButton.Text=global::Resources2.FeatureFlags.GetString2(67244);
			abortButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			abortButton.UseVisualStyleBackColor=false;
			abortButton.Click+=this.OpenOptions;
			//
			// connectButton2
			//
			connectButton2.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			connectButton2.AutoSize=true;
			connectButton2.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			connectButton2.FlatAppearance.BorderSize=2;
			connectButton2.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(137204),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			connectButton2.ForeColor=global::System.Drawing.Color.DarkGreen;
			connectButton2.ImageKey=global::App.Messages.StringTable.GetString(137244);
			connectButton2.ImageList=iconList;
			connectButton2.Location=new global::System.Drawing.Point(94,0);
			connectButton2.Margin=new global::System.Windows.Forms.Padding(
				0,0,8,0
			);
			connectButton2.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			connectButton2.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			connectButton2.Name=global::App.Messages.StringTable.GetString(137253);
			connectButton2.Size=new global::System.Drawing.Size(114,46);
			connectButton2.TabIndex=5;
			connectButton2.Tag=global::Resources2.FeatureFlags.GetString2(67348);
			connectButton2.Text=global::Resources2.FeatureFlags.GetString2(67352);
			connectButton2.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			connectButton2.UseVisualStyleBackColor=false;
			connectButton2.Click+=this.MarkChangedAndSave;
			//
			// hintPanel
			//
			hintPanel.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			hintPanel.BackgroundImage=
				((global::System.Drawing.Image)(resources.GetObject(global::App.Messages.StringTable.GetString(137256))));
			hintPanel.BackgroundImageLayout=
				global::System.Windows.Forms.ImageLayout.None;
			hintPanel.Cursor=global::System.Windows.Forms.Cursors.Hand;
			hintPanel.Location=new global::System.Drawing.Point(40,0);
			hintPanel.Margin=new global::System.Windows.Forms.Padding(
				0,0,8,0
			);
			hintPanel.Name=global::App.Messages.StringTable.GetString(137257);
			hintPanel.Size=new global::System.Drawing.Size(46,46);
			hintPanel.TabIndex=26;
			hintPanel.Visible=false;
			hintPanel.Click+=this.ExportPdfReport;
			//
			// browseButton
			//
			browseButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Right)));
			browseButton.BackColor=global::System.Drawing.Color.Red;
			browseButton.FlatStyle=global::System.Windows.Forms.FlatStyle.Popup;
			browseButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(137279),8.064F,global::System.Drawing.FontStyle.Regular,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			browseButton.ForeColor=global::System.Drawing.Color.White;
			browseButton.Location=new global::System.Drawing.Point(395,176);
			browseButton.Name=global::App.Messages.StringTable.GetString(137316);
			browseButton.Size=new global::System.Drawing.Size(168,25);
			browseButton.TabIndex=24;
			browseButton.Tag=global::Resources2.FeatureFlags.GetString2(66588);
			browseButton.Text=global::App.Messages.StringTable.GetString(137353);
			browseButton.UseVisualStyleBackColor=false;
			browseButton.Visible=false;
			browseButton.Click+=this.ShowProgressAndLoad;
			//
			// loadButton
			//
			loadButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			loadButton.BackColor=global::System.Drawing.Color.Navy;
			loadButton.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			loadButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(137389),9F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			loadButton.ForeColor=global::System.Drawing.Color.White;
			loadButton.Location=new global::System.Drawing.Point(0,161);
			loadButton.Name=global::App.Messages.StringTable.GetString(137411);
			loadButton.Size=new global::System.Drawing.Size(216,27);
			loadButton.TabIndex=23;
			loadButton.Text=global::App.Messages.StringTable.GetString(137448);
			loadButton.UseVisualStyleBackColor=false;
			loadButton.Click+=this.OpenSettingsAndClose;
			//
			// titleLabel
			//
			titleLabel.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			titleLabel.AutoSize=true;
			titleLabel.Cursor=global::System.Windows.Forms.Cursors.Hand;
			titleLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(137486),10.94400F,
				global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			titleLabel.ForeColor=global::System.Drawing.Color.Navy;
			titleLabel.Location=new global::System.Drawing.Point(220,211);
			titleLabel.Name=global::App.Messages.StringTable.GetString(137514);
			titleLabel.Size=new global::System.Drawing.Size(247,26);
			titleLabel.TabIndex=22;
			titleLabel.Text=global::App.Messages.StringTable.GetString(137535);
			titleLabel.MouseClick+=this.OpenHelpOnClick;
			//
			// rightPanel
			//
			rightPanel.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			rightPanel.BackColor=global::System.Drawing.Color.Navy;
			rightPanel.Location=new global::System.Drawing.Point(222,168);
			rightPanel.Name=global::App.Messages.StringTable.GetString(137537);
			rightPanel.Size=new global::System.Drawing.Size(392,5);
			rightPanel.TabIndex=21;
			//
			// versionLabel
			//
			versionLabel.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			versionLabel.AutoSize=true;
			versionLabel.BackColor=global::System.Drawing.Color.Red;
			versionLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(137568),9.216000F,
				global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			versionLabel.ForeColor=global::System.Drawing.Color.White;
			versionLabel.Location=new global::System.Drawing.Point(224,192);
			versionLabel.Name=global::App.Messages.StringTable.GetString(137588);
			versionLabel.Size=new global::System.Drawing.Size(396,22);
			versionLabel.TabIndex=17;
			versionLabel.Tag=global::Resources2.FeatureFlags.GetString2(67356);
			versionLabel.Text=global::App.Messages.StringTable.GetString(137632);
			versionLabel.Visible=false;
			//
			// leftPanel
			//
			leftPanel.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Right)));
			leftPanel.BackgroundImage=
				((global::System.Drawing.Image)(resources.GetObject(global::App.Messages.StringTable.GetString(137657))));
			leftPanel.BackgroundImageLayout=
				global::System.Windows.Forms.ImageLayout.None;
			leftPanel.Controls.Add(keypadPanel);
			leftPanel.Location=new global::System.Drawing.Point(571,165);
			leftPanel.Name=global::App.Messages.StringTable.GetString(137670);
			leftPanel.Size=new global::System.Drawing.Size(270,70);
			leftPanel.TabIndex=20;
			//
			// keypadPanel
			//
			keypadPanel.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Right)));
			keypadPanel.BackColor=global::System.Drawing.Color.Navy;
			keypadPanel.Location=new global::System.Drawing.Point(130,5);
			keypadPanel.Name=global::App.Messages.StringTable.GetString(137681);
			keypadPanel.Size=new global::System.Drawing.Size(140,5);
			keypadPanel.TabIndex=26;
			//
			// startButton
			//
			startButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			startButton.FlatAppearance.BorderSize=2;
			startButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(137706),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			startButton.ImageKey=global::App.Messages.StringTable.GetString(137709);
			startButton.ImageList=iconList;
			startButton.Location=new global::System.Drawing.Point(0,189);
			startButton.Name=global::App.Messages.StringTable.GetString(137716);
			startButton.Size=new global::System.Drawing.Size(216,46);
			startButton.TabIndex=4;
			startButton.Tag=global::Resources2.FeatureFlags.GetString2(67360);
			startButton.Text=global::App.Messages.StringTable.GetString(137718);
			startButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			startButton.UseVisualStyleBackColor=false;
			startButton.Click+=this.RunSettingsDialog;
			//
			// modeLabel
			//
			modeLabel.AutoSize=true;
			modeLabel.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			modeLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(137762),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			modeLabel.ForeColor=global::System.Drawing.Color.DarkGreen;
			modeLabel.Location=new global::System.Drawing.Point(328,4);
			modeLabel.Name=global::App.Messages.StringTable.GetString(137797);
			modeLabel.Size=new global::System.Drawing.Size(222,33);
			modeLabel.TabIndex=2;
			modeLabel.Tag=global::Resources2.FeatureFlags.GetString2(67364);
			modeLabel.Text=global::App.Messages.StringTable.GetString(137830);
			modeLabel.TextAlign=global::System.Drawing.ContentAlignment.BottomLeft;
			//
			// keyLabel
			//
			keyLabel.AutoSize=true;
			keyLabel.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			keyLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(137876),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			keyLabel.ForeColor=global::System.Drawing.Color.DarkGreen;
			keyLabel.Location=new global::System.Drawing.Point(2,4);
			keyLabel.Name=global::App.Messages.StringTable.GetString(137893);
			keyLabel.Size=new global::System.Drawing.Size(116,33);
			keyLabel.TabIndex=0;
			keyLabel.Tag=global::Resources2.FeatureFlags.GetString2(67368);
			keyLabel.Text=global::App.Messages.StringTable.GetString(137928);
			keyLabel.TextAlign=global::System.Drawing.ContentAlignment.BottomLeft;
			//
			// infoTab
			//
			infoTab.BackColor=global::System.Drawing.Color.White;
			infoTab.Controls.Add(headerPanel);
			infoTab.Controls.Add(toolbarPanel);
			infoTab.Controls.Add(connectButton);
			infoTab.Controls.Add(GridOne);
			infoTab.ImageKey=global::App.Messages.StringTable.GetString(137977);
			infoTab.Location=new global::System.Drawing.Point(4,45);
			infoTab.Name=global::App.Messages.StringTable.GetString(138016);
			infoTab.Padding=new global::System.Windows.Forms.Padding(3);
			infoTab.Size=new global::System.Drawing.Size(850,413);
			infoTab.TabIndex=0;
			infoTab.Tag="";
			infoTab.Text=global::App.Messages.StringTable.GetString(138037);
			infoTab.UseVisualStyleBackColor=true;
			//
			// headerPanel
			//
			headerPanel.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			headerPanel.BackgroundImage=
				((global::System.Drawing.Image)(resources.GetObject(global::App.Messages.StringTable.GetString(138061))));
			headerPanel.BackgroundImageLayout=
				global::System.Windows.Forms.ImageLayout.Center;
			headerPanel.Location=new global::System.Drawing.Point(4,367);
			headerPanel.Name=global::App.Messages.StringTable.GetString(138103);
			headerPanel.Size=new global::System.Drawing.Size(242,44);
			headerPanel.TabIndex=16;
			//
			// toolbarPanel
			//
			toolbarPanel.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			toolbarPanel.BackColor=global::System.Drawing.Color.FromArgb(((int)(((byte)(240)))),((int)(((byte)(240)))),((int)(((byte)(192)))));
			toolbarPanel.Controls.Add(ecuLabel);
			toolbarPanel.Controls.Add(hintLabel);
			toolbarPanel.Location=new global::System.Drawing.Point(6,6);
			toolbarPanel.Name=global::App.Messages.StringTable.GetString(138150);
			toolbarPanel.Size=new global::System.Drawing.Size(838,88);
			toolbarPanel.TabIndex=14;
			//
			// ecuLabel
			//
			ecuLabel.AutoSize=true;
			ecuLabel.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			ecuLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(138186),19.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			ecuLabel.ForeColor=global::System.Drawing.Color.DarkGreen;
			ecuLabel.Location=new global::System.Drawing.Point(6,5);
			ecuLabel.Name=global::App.Messages.StringTable.GetString(138193);
			ecuLabel.Size=new global::System.Drawing.Size(632,46);
			ecuLabel.TabIndex=13;
			ecuLabel.Text=global::App.Messages.StringTable.GetString(138195);
			//
			// hintLabel
			//
			hintLabel.AutoSize=true;
			hintLabel.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			hintLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(138223),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			hintLabel.ForeColor=global::System.Drawing.Color.DarkGreen;
			hintLabel.Location=new global::System.Drawing.Point(9,49);
			hintLabel.Name=global::App.Messages.StringTable.GetString(138235);
			hintLabel.Size=new global::System.Drawing.Size(448,33);
			hintLabel.TabIndex=12;
			hintLabel.Text=global::App.Messages.StringTable.GetString(138255);
			//
			// connectButton
			//
			connectButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Right)));
			connectButton.AutoSize=true;
			connectButton.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			connectButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(138259),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			connectButton.ForeColor=global::System.Drawing.Color.Red;
			connectButton.ImageKey=global::App.Messages.StringTable.GetString(138305);
			connectButton.ImageList=iconList;
			connectButton.Location=new global::System.Drawing.Point(632,363);
			connectButton.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			connectButton.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			connectButton.Name=global::App.Messages.StringTable.GetString(138354);
			connectButton.Size=new global::System.Drawing.Size(212,46);
			connectButton.TabIndex=9;
			connectButton.Tag=global::Resources2.FeatureFlags.GetString2(15088);
			connectButton.Text=global::App.Messages.StringTable.GetString(138378);
			connectButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			connectButton.UseVisualStyleBackColor=false;
			connectButton.Click+=this.ShowScanError;
			//
			// GridOne
			//
			GridOne.AllowUserToAddRows=false;
			GridOne.AllowUserToDeleteRows=false;
			GridOne.AllowUserToResizeRows=false;
			GridOne.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			GridOne.AutoSizeRowsMode=
				global::System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			GridOne.BackgroundColor=global::System.Drawing.Color.White;
			GridOne.ColumnHeadersBorderStyle=
				global::System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			GridOne.ColumnHeadersHeightSizeMode=
				global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			GridOne.ColumnHeadersVisible=false;
			GridOne.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
			infoKeyColumn,
			lengthColumn,
			descriptionColumn});
			GridOne.Location=new global::System.Drawing.Point(6,100);
			GridOne.Name=global::App.Messages.StringTable.GetString(138406);
			GridOne.ReadOnly=true;
			GridOne.RowHeadersVisible=false;
			GridOne.RowTemplate.DefaultCellStyle.BackColor=
				global::System.Drawing.Color.White;
			GridOne.RowTemplate.DefaultCellStyle.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(138437),16.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			GridOne.RowTemplate.DefaultCellStyle.ForeColor=
				global::System.Drawing.Color.Navy;
			GridOne.RowTemplate.DefaultCellStyle.SelectionBackColor=
				global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			GridOne.RowTemplate.DefaultCellStyle.SelectionForeColor=
				global::System.Drawing.Color.Navy;
			GridOne.RowTemplate.Height=24;
			GridOne.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			GridOne.SelectionMode=
				global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			GridOne.ShowEditingIcon=false;
			GridOne.Size=new global::System.Drawing.Size(838,259);
			GridOne.TabIndex=1;
			GridOne.RowPrePaint+=this.ColorReportRows;
			//
			// infoKeyColumn
			//
			infoKeyColumn.DataPropertyName=global::App.Messages.StringTable.GetString(138440);
			infoKeyColumn.HeaderText=global::App.Messages.StringTable.GetString(138452);
			infoKeyColumn.Name=global::App.Messages.StringTable.GetString(138488);
			infoKeyColumn.ReadOnly=true;
			infoKeyColumn.Visible=false;
			//
			// lengthColumn
			//
			lengthColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			lengthColumn.DataPropertyName=global::App.Messages.StringTable.GetString(138497);
			lengthColumn.FillWeight=40F;
			lengthColumn.HeaderText=global::App.Messages.StringTable.GetString(138505);
			lengthColumn.Name=global::App.Messages.StringTable.GetString(138531);
			lengthColumn.ReadOnly=true;
			//
			// descriptionColumn
			//
			descriptionColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			descriptionColumn.DataPropertyName=global::App.Messages.StringTable.GetString(138534);
			descriptionColumn.FillWeight=60F;
			descriptionColumn.HeaderText=global::App.Messages.StringTable.GetString(138572);
			descriptionColumn.Name=global::App.Messages.StringTable.GetString(138574);
			descriptionColumn.ReadOnly=true;
			//
			// pendingTab
			//
			pendingTab.BackColor=global::System.Drawing.Color.White;
			pendingTab.Controls.Add(bottomFlow);
			pendingTab.Controls.Add(pendingSplit);
			pendingTab.Controls.Add(bodyPanel);
			pendingTab.ImageKey=global::App.Messages.StringTable.GetString(138575);
			pendingTab.Location=new global::System.Drawing.Point(4,45);
			pendingTab.Name=global::App.Messages.StringTable.GetString(138581);
			pendingTab.Padding=new global::System.Windows.Forms.Padding(3);
			pendingTab.Size=new global::System.Drawing.Size(850,413);
			pendingTab.TabIndex=2;
			pendingTab.Tag="";
			pendingTab.Text=global::App.Messages.StringTable.GetString(138618);
			pendingTab.UseVisualStyleBackColor=true;
			//
			// bottomFlow
			//
			bottomFlow.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			bottomFlow.Controls.Add(clearButton);
			bottomFlow.Controls.Add(applyButton);
			bottomFlow.FlowDirection=global::System.Windows.Forms.FlowDirection.RightToLeft;
			bottomFlow.Location=new global::System.Drawing.Point(252,365);
			bottomFlow.Name=global::App.Messages.StringTable.GetString(138623);
			bottomFlow.Size=new global::System.Drawing.Size(592,46);
			bottomFlow.TabIndex=19;
			bottomFlow.WrapContents=false;
			//
			// clearButton
			//
			clearButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Right)));
			clearButton.AutoSize=true;
			clearButton.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			clearButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(138663),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			clearButton.ImageKey=global::App.Messages.StringTable.GetString(138683);
			clearButton.ImageList=iconList;
			clearButton.Location=new global::System.Drawing.Point(368,0);
			clearButton.Margin=new global::System.Windows.Forms.Padding(0);
			clearButton.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			clearButton.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			clearButton.Name=global::App.Messages.StringTable.GetString(138719);
			clearButton.Size=new global::System.Drawing.Size(224,46);
			clearButton.TabIndex=2;
			clearButton.Tag=global::Resources2.FeatureFlags.GetString2(66592);
			clearButton.Text=global::App.Messages.StringTable.GetString(138757);
			clearButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			clearButton.UseVisualStyleBackColor=false;
			clearButton.Click+=this.RunProtocolSetup;
			//
			// applyButton
			//
			applyButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Right)));
			applyButton.AutoSize=true;
			applyButton.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			applyButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(138806),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			applyButton.ForeColor=global::System.Drawing.Color.Red;
			applyButton.ImageKey=global::App.Messages.StringTable.GetString(138813);
			applyButton.ImageList=iconList;
			applyButton.Location=new global::System.Drawing.Point(146,0);
			applyButton.Margin=new global::System.Windows.Forms.Padding(
				0,0,10,0
			);
			applyButton.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			applyButton.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			applyButton.Name=global::App.Messages.StringTable.GetString(138860);
			applyButton.Size=new global::System.Drawing.Size(212,46);
			applyButton.TabIndex=10;
			applyButton.Tag=global::Resources2.FeatureFlags.GetString2(15088);
			applyButton.Text=global::App.Messages.StringTable.GetString(138870);
			applyButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			applyButton.UseVisualStyleBackColor=false;
			applyButton.Click+=this.ShowScanError;
			//
			// pendingSplit
			//
			pendingSplit.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			pendingSplit.BackColor=global::System.Drawing.Color.Navy;
			pendingSplit.Location=new global::System.Drawing.Point(6,6);
			pendingSplit.Name=global::App.Messages.StringTable.GetString(138904);
			pendingSplit.Orientation=global::System.Windows.Forms.Orientation.Horizontal;
			//
			// pendingSplit.Panel1
			//
			pendingSplit.Panel1.BackColor=global::System.Drawing.Color.White;
			pendingSplit.Panel1.Controls.Add(checkGrid);
			//
			// pendingSplit.Panel2
			//
			pendingSplit.Panel2.BackColor=global::System.Drawing.Color.White;
			pendingSplit.Panel2.Controls.Add(pinBox);
			pendingSplit.Panel2.Controls.Add(searchBox);
			pendingSplit.Size=new global::System.Drawing.Size(838,353);
			pendingSplit.SplitterDistance=162;
			pendingSplit.TabIndex=18;
			//
			// checkGrid
			//
			checkGrid.AllowUserToAddRows=false;
			checkGrid.AllowUserToDeleteRows=false;
			checkGrid.AllowUserToResizeRows=false;
			checkGrid.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			checkGrid.AutoSizeRowsMode=
				global::System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			checkGrid.BackgroundColor=global::System.Drawing.Color.White;
			checkGrid.ColumnHeadersBorderStyle=
				global::System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			checkGrid.ColumnHeadersHeightSizeMode=
				global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			checkGrid.ColumnHeadersVisible=false;
			checkGrid.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
			timeColumn,
			rateColumn,
			stateColumn,
			commentColumn});
			checkGrid.Location=new global::System.Drawing.Point(0,0);
			checkGrid.MultiSelect=false;
			checkGrid.Name=global::App.Messages.StringTable.GetString(138938);
			checkGrid.ReadOnly=true;
			checkGrid.RowHeadersVisible=false;
			checkGrid.RowTemplate.DefaultCellStyle.BackColor=
				global::System.Drawing.Color.White;
			checkGrid.RowTemplate.DefaultCellStyle.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(138975),16.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			checkGrid.RowTemplate.DefaultCellStyle.ForeColor=
				global::System.Drawing.Color.Navy;
			checkGrid.RowTemplate.DefaultCellStyle.SelectionBackColor=
				global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			checkGrid.RowTemplate.DefaultCellStyle.SelectionForeColor=
				global::System.Drawing.Color.Navy;
			checkGrid.RowTemplate.Height=24;
			checkGrid.SelectionMode=
				global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			checkGrid.ShowEditingIcon=false;
			checkGrid.Size=new global::System.Drawing.Size(838,159);
			checkGrid.TabIndex=0;
			checkGrid.RowPrePaint+=this.ColorStatusRows;
			checkGrid.SelectionChanged+=this.RefreshDetails;
			//
			// timeColumn
			//
			timeColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			timeColumn.DataPropertyName=global::App.Messages.StringTable.GetString(138998);
			timeColumn.FillWeight=70F;
			timeColumn.HeaderText=global::App.Messages.StringTable.GetString(139033);
			timeColumn.MinimumWidth=500;
			timeColumn.Name=global::App.Messages.StringTable.GetString(139082);
			timeColumn.ReadOnly=true;
			timeColumn.SortMode=
				global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			//
			// rateColumn
			//
			rateColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
			rateColumn.DataPropertyName=global::App.Messages.StringTable.GetString(139087);
			rateColumn.HeaderText=global::App.Messages.StringTable.GetString(139136);
			rateColumn.Name=global::App.Messages.StringTable.GetString(139147);
			rateColumn.ReadOnly=true;
			rateColumn.Width=5;
			//
			// stateColumn
			//
			stateColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
			stateColumn.DataPropertyName=global::App.Messages.StringTable.GetString(139150);
			stateColumn.HeaderText=global::App.Messages.StringTable.GetString(139170);
			stateColumn.Name=global::App.Messages.StringTable.GetString(139177);
			stateColumn.ReadOnly=true;
			stateColumn.Width=5;
			//
			// commentColumn
			//
			commentColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
			commentColumn.DataPropertyName=global::App.Messages.StringTable.GetString(139179);
			commentColumn.HeaderText=global::App.Messages.StringTable.GetString(139223);
			commentColumn.Name=global::App.Messages.StringTable.GetString(139228);
			commentColumn.ReadOnly=true;
			commentColumn.Width=5;
			//
			// pinBox
			//
			pinBox.AcceptsReturn=true;
			pinBox.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			pinBox.BackColor=global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			pinBox.BorderStyle=global::System.Windows.Forms.BorderStyle.FixedSingle;
			pinBox.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(139277),9.792000F,
				global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			pinBox.ForeColor=global::System.Drawing.Color.DarkSlateBlue;
			pinBox.Location=new global::System.Drawing.Point(472,2);
			pinBox.Multiline=true;
			pinBox.Name=global::App.Messages.StringTable.GetString(139318);
			pinBox.ReadOnly=true;
			pinBox.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			pinBox.Size=new global::System.Drawing.Size(364,184);
			pinBox.TabIndex=2;
			//
			// searchBox
			//
			searchBox.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)));
			searchBox.BackColor=global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			searchBox.BorderStyle=global::System.Windows.Forms.BorderStyle.FixedSingle;
			searchBox.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(139350),9.792000F,
				global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			searchBox.ForeColor=global::System.Drawing.Color.DarkSlateBlue;
			searchBox.Location=new global::System.Drawing.Point(0,3);
			searchBox.Multiline=true;
			searchBox.Name=global::App.Messages.StringTable.GetString(139395);
			searchBox.ReadOnly=true;
			searchBox.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			searchBox.Size=new global::System.Drawing.Size(466,184);
			searchBox.TabIndex=1;
			//
			// bodyPanel
			//
			bodyPanel.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			bodyPanel.BackgroundImage=
				((global::System.Drawing.Image)(resources.GetObject(global::App.Messages.StringTable.GetString(139417))));
			bodyPanel.BackgroundImageLayout=
				global::System.Windows.Forms.ImageLayout.Center;
			bodyPanel.Location=new global::System.Drawing.Point(4,367);
			bodyPanel.Name=global::App.Messages.StringTable.GetString(139422);
			bodyPanel.Size=new global::System.Drawing.Size(242,44);
			bodyPanel.TabIndex=17;
			//
			// extendedTab
			//
			extendedTab.BackColor=global::System.Drawing.Color.White;
			extendedTab.Controls.Add(middleFlow);
			extendedTab.Controls.Add(lowerSplit);
			extendedTab.Controls.Add(footerPanel);
			extendedTab.ImageKey=global::App.Messages.StringTable.GetString(139467);
			extendedTab.Location=new global::System.Drawing.Point(4,45);
			extendedTab.Name=global::App.Messages.StringTable.GetString(139502);
			extendedTab.Size=new global::System.Drawing.Size(850,413);
			extendedTab.TabIndex=3;
			extendedTab.Tag="";
			extendedTab.Text=global::App.Messages.StringTable.GetString(139503);
			extendedTab.UseVisualStyleBackColor=true;
			//
			// middleFlow
			//
			middleFlow.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			middleFlow.Controls.Add(testButton);
			middleFlow.Controls.Add(cancelButton);
			middleFlow.FlowDirection=global::System.Windows.Forms.FlowDirection.RightToLeft;
			middleFlow.Location=new global::System.Drawing.Point(252,365);
			middleFlow.Name=global::App.Messages.StringTable.GetString(139518);
			middleFlow.Size=new global::System.Drawing.Size(592,46);
			middleFlow.TabIndex=30;
			middleFlow.WrapContents=false;
			//
			// testButton
			//
			testButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Right)));
			testButton.AutoSize=true;
			testButton.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			testButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(139541),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			testButton.ImageKey=global::App.Messages.StringTable.GetString(139563);
			testButton.ImageList=iconList;
			testButton.Location=new global::System.Drawing.Point(392,0);
			testButton.Margin=new global::System.Windows.Forms.Padding(0);
			testButton.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			testButton.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			testButton.Name=global::App.Messages.StringTable.GetString(139564);
			testButton.Size=new global::System.Drawing.Size(200,46);
			testButton.TabIndex=29;
			testButton.Tag=global::Resources2.FeatureFlags.GetString2(67372);
			testButton.Text=global::App.Messages.StringTable.GetString(139581);
			testButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			testButton.UseVisualStyleBackColor=false;
			testButton.Click+=this.ShowValueList;
			//
			// cancelButton
			//
			cancelButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Right)));
			cancelButton.AutoSize=true;
			cancelButton.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			cancelButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(139589),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			cancelButton.ForeColor=global::System.Drawing.Color.Red;
			cancelButton.ImageKey=global::App.Messages.StringTable.GetString(139590);
			cancelButton.ImageList=iconList;
			cancelButton.Location=new global::System.Drawing.Point(170,0);
			cancelButton.Margin=new global::System.Windows.Forms.Padding(
				0,0,10,0
			);
			cancelButton.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			cancelButton.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			cancelButton.Name=global::App.Messages.StringTable.GetString(139608);
			cancelButton.Size=new global::System.Drawing.Size(212,46);
			cancelButton.TabIndex=10;
			cancelButton.Tag=global::Resources2.FeatureFlags.GetString2(15088);
			cancelButton.Text=global::App.Messages.StringTable.GetString(139638);
			cancelButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			cancelButton.UseVisualStyleBackColor=false;
			cancelButton.Click+=this.ShowScanError;
			//
			// lowerSplit
			//
			lowerSplit.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			lowerSplit.BackColor=global::System.Drawing.Color.Navy;
			lowerSplit.Location=new global::System.Drawing.Point(6,6);
			lowerSplit.Name=global::App.Messages.StringTable.GetString(139660);
			//
			// lowerSplit.Panel1
			//
			lowerSplit.Panel1.BackColor=global::System.Drawing.Color.White;
			lowerSplit.Panel1.Controls.Add(GridTwo);
			//
			// lowerSplit.Panel2
			//
			lowerSplit.Panel2.BackColor=global::System.Drawing.Color.White;
			lowerSplit.Panel2.Controls.Add(noteLabel);
			lowerSplit.Panel2.Controls.Add(allButton);
			lowerSplit.Panel2.Controls.Add(nextStepButton);
			lowerSplit.Panel2.Controls.Add(AutoSelectCheck);
			lowerSplit.Panel2.Controls.Add(editCheck);
			lowerSplit.Panel2.Controls.Add(addressBox);
			lowerSplit.Panel2.Controls.Add(saveButton);
			lowerSplit.Panel2.Controls.Add(unlockButton);
			lowerSplit.Panel2.Controls.Add(logButton);
			lowerSplit.Size=new global::System.Drawing.Size(838,353);
			lowerSplit.SplitterDistance=592;
			lowerSplit.TabIndex=19;
			//
			// GridTwo
			//
			GridTwo.AllowUserToAddRows=false;
			GridTwo.AllowUserToDeleteRows=false;
			GridTwo.AllowUserToResizeRows=false;
			GridTwo.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			GridTwo.AutoSizeRowsMode=
				global::System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			GridTwo.BackgroundColor=global::System.Drawing.Color.White;
			GridTwo.ColumnHeadersBorderStyle=
				global::System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			GridTwo.ColumnHeadersHeightSizeMode=
				global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			GridTwo.ColumnHeadersVisible=false;
			GridTwo.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
			enabledColumn,
			minColumn,
			maxColumn});
			GridTwo.Location=new global::System.Drawing.Point(0,0);
			GridTwo.MultiSelect=false;
			GridTwo.Name=global::App.Messages.StringTable.GetString(139679);
			GridTwo.ReadOnly=true;
			GridTwo.RowHeadersVisible=false;
			GridTwo.RowTemplate.DefaultCellStyle.BackColor=
				global::System.Drawing.Color.White;
			GridTwo.RowTemplate.DefaultCellStyle.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(139707),16.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			GridTwo.RowTemplate.DefaultCellStyle.ForeColor=
				global::System.Drawing.Color.Navy;
			GridTwo.RowTemplate.DefaultCellStyle.SelectionBackColor=
				global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			GridTwo.RowTemplate.DefaultCellStyle.SelectionForeColor=
				global::System.Drawing.Color.Navy;
			GridTwo.RowTemplate.Height=24;
			GridTwo.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			GridTwo.SelectionMode=
				global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			GridTwo.ShowEditingIcon=false;
			GridTwo.Size=new global::System.Drawing.Size(589,353);
			GridTwo.StandardTab=true;
			GridTwo.TabIndex=0;
			GridTwo.CellClick+=this.OnGridCellClick;
			GridTwo.RowPrePaint+=this.OnRowPrePaint;
			GridTwo.SelectionChanged+=this.ShowSelectedNote;
			GridTwo.KeyUp+=this.OnRowKeyDown;
			GridTwo.KeyPress+=this.OnTypeAhead;
			//
			// enabledColumn
			//
			enabledColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			enabledColumn.DataPropertyName=global::App.Messages.StringTable.GetString(139755);
			enabledColumn.HeaderText=global::App.Messages.StringTable.GetString(139790);
			enabledColumn.MinimumWidth=40;
			enabledColumn.Name=global::App.Messages.StringTable.GetString(139812);
			enabledColumn.ReadOnly=true;
			enabledColumn.Resizable=global::System.Windows.Forms.DataGridViewTriState.True;
			enabledColumn.SortMode=
				global::System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			enabledColumn.Width=40;
			//
			// minColumn
			//
			minColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			minColumn.DataPropertyName=global::App.Messages.StringTable.GetString(139839);
			minColumn.FillWeight=65F;
			minColumn.HeaderText=global::App.Messages.StringTable.GetString(139886);
			minColumn.Name=global::App.Messages.StringTable.GetString(139924);
			minColumn.ReadOnly=true;
			//
			// maxColumn
			//
			maxColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			maxColumn.DataPropertyName=global::App.Messages.StringTable.GetString(139965);
			maxColumn.FillWeight=35F;
			maxColumn.HeaderText=global::App.Messages.StringTable.GetString(140013);
			maxColumn.Name=global::App.Messages.StringTable.GetString(140049);
			maxColumn.ReadOnly=true;
			maxColumn.SortMode=
				global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			//
			// noteLabel
			//
			noteLabel.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			noteLabel.AutoSize=true;
			noteLabel.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			noteLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(140079),8.064F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			noteLabel.ForeColor=global::System.Drawing.Color.Red;
			noteLabel.Location=new global::System.Drawing.Point(1,211);
			noteLabel.Name=global::App.Messages.StringTable.GetString(140082);
			noteLabel.Size=new global::System.Drawing.Size(262,19);
			noteLabel.TabIndex=30;
			noteLabel.Tag=global::Resources2.FeatureFlags.GetString2(66848);
			noteLabel.Text=global::App.Messages.StringTable.GetString(140128);
			noteLabel.Visible=false;
			//
			// allButton
			//
			allButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			allButton.AutoSize=true;
			allButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(140143),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			allButton.ImageKey=global::App.Messages.StringTable.GetString(140179);
			allButton.ImageList=iconList;
			allButton.Location=new global::System.Drawing.Point(103,307);
			allButton.Name=global::App.Messages.StringTable.GetString(140225);
			allButton.Size=new global::System.Drawing.Size(44,46);
			allButton.TabIndex=31;
			allButton.Tag=global::Resources2.FeatureFlags.GetString2(67376);
			allButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			allButton.UseVisualStyleBackColor=false;
			allButton.Click+=this.SelectAllRows;
			//
			// nextStepButton
			//
			nextStepButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			nextStepButton.AutoSize=true;
			nextStepButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(140242),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			nextStepButton.ImageKey=global::App.Messages.StringTable.GetString(140254);
			nextStepButton.ImageList=iconList;
			nextStepButton.Location=new global::System.Drawing.Point(153,307);
			nextStepButton.Name=global::App.Messages.StringTable.GetString(140280);
			nextStepButton.Size=new global::System.Drawing.Size(44,46);
			nextStepButton.TabIndex=30;
			nextStepButton.Tag=global::Resources2.FeatureFlags.GetString2(67380);
			nextStepButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			nextStepButton.UseVisualStyleBackColor=false;
			nextStepButton.Click+=this.ClearSelectionsAndFocus;
			//
			// AutoSelectCheck
			//
			AutoSelectCheck.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			AutoSelectCheck.Appearance=
				global::System.Windows.Forms.Appearance.Button;
			AutoSelectCheck.AutoSize=true;
			AutoSelectCheck.Enabled=false;
			AutoSelectCheck.ImageKey=global::App.Messages.StringTable.GetString(140286);
			AutoSelectCheck.ImageList=iconList;
			AutoSelectCheck.Location=new global::System.Drawing.Point(53,255);
			AutoSelectCheck.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			AutoSelectCheck.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			AutoSelectCheck.Name=global::App.Messages.StringTable.GetString(140324);
			AutoSelectCheck.Size=new global::System.Drawing.Size(168,46);
			AutoSelectCheck.TabIndex=28;
			AutoSelectCheck.Tag=global::Resources2.FeatureFlags.GetString2(67384);
			AutoSelectCheck.Text=global::App.Messages.StringTable.GetString(140372);
			AutoSelectCheck.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			AutoSelectCheck.UseVisualStyleBackColor=false;
			AutoSelectCheck.CheckedChanged+=this.FocusFaultGrid;
			//
			// editCheck
			//
			editCheck.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			editCheck.Appearance=
				global::System.Windows.Forms.Appearance.Button;
			editCheck.AutoSize=true;
			editCheck.Enabled=false;
			editCheck.ImageKey=global::App.Messages.StringTable.GetString(140409);
			editCheck.ImageList=iconList;
			editCheck.Location=new global::System.Drawing.Point(3,163);
			editCheck.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			editCheck.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			editCheck.Name=global::App.Messages.StringTable.GetString(140418);
			editCheck.Size=new global::System.Drawing.Size(246,46);
			editCheck.TabIndex=29;
			editCheck.Tag=global::Resources2.FeatureFlags.GetString2(67388);
			editCheck.Text=global::App.Messages.StringTable.GetString(140431);
			editCheck.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			editCheck.UseVisualStyleBackColor=false;
			editCheck.CheckedChanged+=this.OnAutoScrollChanged;
			//
			// addressBox
			//
			addressBox.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			addressBox.BackColor=global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			addressBox.BorderStyle=global::System.Windows.Forms.BorderStyle.FixedSingle;
			addressBox.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(140459),12F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			addressBox.ForeColor=global::System.Drawing.Color.DarkSlateBlue;
			addressBox.Location=new global::System.Drawing.Point(3,0);
			addressBox.Multiline=true;
			addressBox.Name=global::App.Messages.StringTable.GetString(140464);
			addressBox.ReadOnly=true;
			addressBox.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			addressBox.Size=new global::System.Drawing.Size(239,156);
			addressBox.TabIndex=1;
			//
			// saveButton
			//
			saveButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			saveButton.AutoSize=true;
			saveButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(140497),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			saveButton.ImageKey=global::App.Messages.StringTable.GetString(140500);
			saveButton.ImageList=iconList;
			saveButton.Location=new global::System.Drawing.Point(3,255);
			saveButton.Name=global::App.Messages.StringTable.GetString(140502);
			saveButton.Size=new global::System.Drawing.Size(44,46);
			saveButton.TabIndex=2;
			saveButton.Tag=global::Resources2.FeatureFlags.GetString2(67392);
			saveButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			saveButton.UseVisualStyleBackColor=false;
			saveButton.Click+=this.RefreshTableRows;
			//
			// unlockButton
			//
			unlockButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			unlockButton.AutoSize=true;
			unlockButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(140505),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			unlockButton.ImageKey=global::App.Messages.StringTable.GetString(140532);
			unlockButton.ImageList=iconList;
			unlockButton.Location=new global::System.Drawing.Point(53,307);
			unlockButton.Name=global::App.Messages.StringTable.GetString(140562);
			unlockButton.Size=new global::System.Drawing.Size(44,46);
			unlockButton.TabIndex=4;
			unlockButton.Tag=global::Resources2.FeatureFlags.GetString2(67396);
			unlockButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			unlockButton.UseVisualStyleBackColor=false;
			unlockButton.Click+=this.ExportRows;
			//
			// logButton
			//
			logButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			logButton.AutoSize=true;
			logButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(140587),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			logButton.ImageKey=global::App.Messages.StringTable.GetString(140613);
			logButton.ImageList=iconList;
			logButton.Location=new global::System.Drawing.Point(3,307);
			logButton.Name=global::App.Messages.StringTable.GetString(140615);
			logButton.Size=new global::System.Drawing.Size(44,46);
			logButton.TabIndex=3;
			logButton.Tag=global::Resources2.FeatureFlags.GetString2(67400);
			logButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			logButton.UseVisualStyleBackColor=false;
			logButton.Click+=this.RefreshRows;
			//
			// footerPanel
			//
			footerPanel.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			footerPanel.BackgroundImage=
				((global::System.Drawing.Image)(resources.GetObject(global::App.Messages.StringTable.GetString(140621))));
			footerPanel.BackgroundImageLayout=
				global::System.Windows.Forms.ImageLayout.Center;
			footerPanel.Location=new global::System.Drawing.Point(4,367);
			footerPanel.Name=global::App.Messages.StringTable.GetString(140632);
			footerPanel.Size=new global::System.Drawing.Size(242,44);
			footerPanel.TabIndex=18;
			//
			// dataTab
			//
			dataTab.BackColor=global::System.Drawing.Color.White;
			dataTab.Controls.Add(errorGrid);
			dataTab.Controls.Add(buttonFlow);
			dataTab.Controls.Add(controlPanel);
			dataTab.Controls.Add(middlePanel);
			dataTab.Controls.Add(graphPanel);
			dataTab.Controls.Add(gaugeLayout);
			dataTab.Controls.Add(gaugePanel);
			dataTab.ImageKey=global::App.Messages.StringTable.GetString(140651);
			dataTab.Location=new global::System.Drawing.Point(4,45);
			dataTab.Name=global::App.Messages.StringTable.GetString(140675);
			dataTab.Size=new global::System.Drawing.Size(850,413);
			dataTab.TabIndex=4;
			dataTab.Tag="";
			dataTab.Text=global::App.Messages.StringTable.GetString(140691);
			dataTab.UseVisualStyleBackColor=true;
			//
			// errorGrid
			//
			errorGrid.AllowUserToAddRows=false;
			errorGrid.AllowUserToDeleteRows=false;
			errorGrid.AllowUserToResizeRows=false;
			errorGrid.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			errorGrid.AutoSizeRowsMode=
				global::System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			errorGrid.BackgroundColor=global::System.Drawing.Color.White;
			errorGrid.ColumnHeadersHeightSizeMode=
				global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			errorGrid.ColumnHeadersVisible=false;
			errorGrid.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
			errorCodeColumn,
			errorTextColumn});
			errorGrid.Location=new global::System.Drawing.Point(545,6);
			errorGrid.MultiSelect=false;
			errorGrid.Name=global::App.Messages.StringTable.GetString(140695);
			errorGrid.RowHeadersVisible=false;
			errorGrid.RowTemplate.Height=24;
			errorGrid.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			errorGrid.ShowEditingIcon=false;
			errorGrid.Size=new global::System.Drawing.Size(300,273);
			errorGrid.StandardTab=true;
			errorGrid.TabIndex=29;
			errorGrid.Visible=false;
			//
			// errorCodeColumn
			//
			errorCodeColumn.DataPropertyName=global::Resources2.FeatureFlags.GetString2(67404);
			errorCodeColumn.HeaderText=global::App.Messages.StringTable.GetString(140731);
			errorCodeColumn.Name=global::App.Messages.StringTable.GetString(140746);
			errorCodeColumn.ReadOnly=true;
			errorCodeColumn.Width=30;
			//
			// errorTextColumn
			//
			errorTextColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			errorTextColumn.DataPropertyName=global::App.Messages.StringTable.GetString(140780);
			errorTextColumn.HeaderText=global::App.Messages.StringTable.GetString(140801);
			errorTextColumn.Name=global::App.Messages.StringTable.GetString(140826);
			//
			// buttonFlow
			//
			buttonFlow.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			buttonFlow.Controls.Add(gaugeLabel);
			buttonFlow.Controls.Add(openButton);
			buttonFlow.Controls.Add(LayoutSelector);
			buttonFlow.Controls.Add(dataLabel);
			buttonFlow.Controls.Add(closeButton);
			buttonFlow.Controls.Add(dataTypeBox);
			buttonFlow.Controls.Add(commandLabel);
			buttonFlow.Controls.Add(nextButton);
			buttonFlow.Controls.Add(ToleranceSelector);
			buttonFlow.Controls.Add(backButton);
			buttonFlow.Controls.Add(infoLabel);
			buttonFlow.Location=new global::System.Drawing.Point(252,285);
			buttonFlow.Name=global::App.Messages.StringTable.GetString(140862);
			buttonFlow.Size=new global::System.Drawing.Size(593,33);
			buttonFlow.TabIndex=28;
			//
			// gaugeLabel
			//
			gaugeLabel.AutoSize=true;
			gaugeLabel.Dock=global::System.Windows.Forms.DockStyle.Fill;
			gaugeLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(140892),10.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			gaugeLabel.Location=new global::System.Drawing.Point(3,0);
			gaugeLabel.Margin=new global::System.Windows.Forms.Padding(
				3,0,0,0
			);
			gaugeLabel.Name=global::App.Messages.StringTable.GetString(140904);
			gaugeLabel.Size=new global::System.Drawing.Size(91,38);
			gaugeLabel.TabIndex=20;
			gaugeLabel.Tag=global::Resources2.FeatureFlags.GetString2(67408);
			gaugeLabel.Text=global::App.Messages.StringTable.GetString(140937);
			gaugeLabel.TextAlign=global::System.Drawing.ContentAlignment.MiddleLeft;
			//
			// openButton
			//
			openButton.Dock=global::System.Windows.Forms.DockStyle.Fill;
			openButton.FlatAppearance.BorderSize=0;
			openButton.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			openButton.ImageKey=global::App.Messages.StringTable.GetString(140943);
			openButton.ImageList=iconList;
			openButton.Location=new global::System.Drawing.Point(94,0);
			openButton.Margin=new global::System.Windows.Forms.Padding(
				0
			);
			openButton.Name=global::App.Messages.StringTable.GetString(140948);
			openButton.Size=new global::System.Drawing.Size(33,38);
			openButton.TabIndex=26;
			openButton.UseVisualStyleBackColor=true;
			//
			// LayoutSelector
			//
			LayoutSelector.DropDownStyle=
				global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			LayoutSelector.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			LayoutSelector.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(140965),10.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			LayoutSelector.FormattingEnabled=true;
			LayoutSelector.Items.AddRange(new object[] {
			global::App.Messages.StringTable.GetString(140995),
			global::App.Messages.StringTable.GetString(141025),
			global::App.Messages.StringTable.GetString(141037),
			global::App.Messages.StringTable.GetString(141064),
			global::App.Messages.StringTable.GetString(141073)});
			LayoutSelector.Location=new global::System.Drawing.Point(130,3);
			LayoutSelector.Name=global::App.Messages.StringTable.GetString(141122);
			LayoutSelector.Size=new global::System.Drawing.Size(88,32);
			LayoutSelector.TabIndex=19;
			LayoutSelector.Tag=global::Resources2.FeatureFlags.GetString2(67408);
			LayoutSelector.SelectedIndexChanged+=this.OnChannelCountChanged;
			//
			// dataLabel
			//
			dataLabel.AutoSize=true;
			dataLabel.Dock=global::System.Windows.Forms.DockStyle.Fill;
			dataLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(141165),10.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			dataLabel.Location=new global::System.Drawing.Point(224,0);
			dataLabel.Margin=new global::System.Windows.Forms.Padding(
				3,0,0,0
			);
			dataLabel.Name=global::App.Messages.StringTable.GetString(141171);
			dataLabel.Size=new global::System.Drawing.Size(63,38);
			dataLabel.TabIndex=14;
			dataLabel.Tag=global::Resources2.FeatureFlags.GetString2(67412);
			dataLabel.Text=global::App.Messages.StringTable.GetString(141210);
			dataLabel.TextAlign=global::System.Drawing.ContentAlignment.MiddleLeft;
			//
			// closeButton
			//
			closeButton.Dock=global::System.Windows.Forms.DockStyle.Fill;
			closeButton.FlatAppearance.BorderSize=0;
			closeButton.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			closeButton.ImageKey=global::App.Messages.StringTable.GetString(141256);
			closeButton.ImageList=iconList;
			closeButton.Location=new global::System.Drawing.Point(287,0);
			closeButton.Margin=new global::System.Windows.Forms.Padding(
				0
			);
			closeButton.Name=global::App.Messages.StringTable.GetString(141290);
			closeButton.Size=new global::System.Drawing.Size(33,38);
			closeButton.TabIndex=27;
			closeButton.UseVisualStyleBackColor=true;
			//
			// dataTypeBox
			//
			dataTypeBox.DropDownStyle=
				global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			dataTypeBox.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			dataTypeBox.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(141294),10.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			dataTypeBox.FormattingEnabled=true;
			dataTypeBox.Items.AddRange(new object[] {
			global::App.Messages.StringTable.GetString(141317),
			global::App.Messages.StringTable.GetString(141338),
			global::App.Messages.StringTable.GetString(141376),
			global::App.Messages.StringTable.GetString(141411),
			global::App.Messages.StringTable.GetString(141452),
			global::App.Messages.StringTable.GetString(141458)});
			dataTypeBox.Location=new global::System.Drawing.Point(323,3);
			dataTypeBox.Name=global::App.Messages.StringTable.GetString(141501);
			dataTypeBox.Size=new global::System.Drawing.Size(105,32);
			dataTypeBox.TabIndex=2;
			dataTypeBox.Tag=global::Resources2.FeatureFlags.GetString2(67412);
			dataTypeBox.SelectedIndexChanged+=this.OnSelectionChanged;
			//
			// commandLabel
			//
			commandLabel.AutoSize=true;
			commandLabel.Dock=global::System.Windows.Forms.DockStyle.Fill;
			commandLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(141503),10.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			commandLabel.ImageAlign=global::System.Drawing.ContentAlignment.MiddleRight;
			commandLabel.ImageKey=global::App.Messages.StringTable.GetString(141542);
			commandLabel.Location=new global::System.Drawing.Point(434,0);
			commandLabel.Margin=new global::System.Windows.Forms.Padding(
				3,0,0,0
			);
			commandLabel.Name=global::App.Messages.StringTable.GetString(141576);
			commandLabel.Size=new global::System.Drawing.Size(72,38);
			commandLabel.TabIndex=7;
			commandLabel.Tag=global::Resources2.FeatureFlags.GetString2(67416);
			commandLabel.Text=global::App.Messages.StringTable.GetString(141588);
			commandLabel.TextAlign=global::System.Drawing.ContentAlignment.MiddleLeft;
			//
			// nextButton
			//
			nextButton.Dock=global::System.Windows.Forms.DockStyle.Fill;
			nextButton.FlatAppearance.BorderSize=0;
			nextButton.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			nextButton.ImageKey=global::App.Messages.StringTable.GetString(141610);
			nextButton.ImageList=iconList;
			nextButton.Location=new global::System.Drawing.Point(506,0);
			nextButton.Margin=new global::System.Windows.Forms.Padding(
				0
			);
			nextButton.Name=global::App.Messages.StringTable.GetString(141634);
			nextButton.Size=new global::System.Drawing.Size(33,38);
			nextButton.TabIndex=28;
			nextButton.UseVisualStyleBackColor=true;
			//
			// ToleranceSelector
			//
			ToleranceSelector.DropDownStyle=
				global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			ToleranceSelector.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			ToleranceSelector.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(141675),10.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			ToleranceSelector.FormattingEnabled=true;
			ToleranceSelector.Items.AddRange(new object[] {
			global::Resources2.FeatureFlags.GetString2(67420),
			global::Resources2.FeatureFlags.GetString2(67424),
			global::Resources2.FeatureFlags.GetString2(67428),
			global::Resources2.FeatureFlags.GetString2(67432),
			global::Resources2.FeatureFlags.GetString2(67436),
			global::Resources2.FeatureFlags.GetString2(67440),
			global::Resources2.FeatureFlags.GetString2(67444),
			global::Resources2.FeatureFlags.GetString2(67448),
			global::Resources2.FeatureFlags.GetString2(67452),
			global::Resources2.FeatureFlags.GetString2(67456),
			global::Resources2.FeatureFlags.GetString2(67460),
			global::Resources2.FeatureFlags.GetString2(67464)});
			ToleranceSelector.Location=new global::System.Drawing.Point(3,41);
			ToleranceSelector.Name=global::App.Messages.StringTable.GetString(141678);
			ToleranceSelector.Size=new global::System.Drawing.Size(72,32);
			ToleranceSelector.TabIndex=3;
			ToleranceSelector.Tag=global::Resources2.FeatureFlags.GetString2(67416);
			ToleranceSelector.SelectedIndexChanged+=this.ApplyScaleToPanels;
			//
			// backButton
			//
			backButton.Dock=global::System.Windows.Forms.DockStyle.Fill;
			backButton.FlatAppearance.BorderSize=0;
			backButton.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			backButton.ImageKey=global::App.Messages.StringTable.GetString(141697);
			backButton.ImageList=iconList;
			backButton.Location=new global::System.Drawing.Point(83,38);
			backButton.Margin=new global::System.Windows.Forms.Padding(
				5,0,0,0
			);
			backButton.Name=global::App.Messages.StringTable.GetString(141700);
			backButton.Size=new global::System.Drawing.Size(33,38);
			backButton.TabIndex=27;
			backButton.UseVisualStyleBackColor=true;
			//
			// infoLabel
			//
			infoLabel.AutoSize=true;
			infoLabel.Dock=global::System.Windows.Forms.DockStyle.Fill;
			infoLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(141741),10.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			infoLabel.Location=new global::System.Drawing.Point(119,38);
			infoLabel.Margin=new global::System.Windows.Forms.Padding(
				3,0,0,0
			);
			infoLabel.Name=global::App.Messages.StringTable.GetString(141759);
			infoLabel.Size=new global::System.Drawing.Size(58,38);
			infoLabel.TabIndex=26;
			infoLabel.Tag=global::Resources2.FeatureFlags.GetString2(67468);
			infoLabel.Text=global::App.Messages.StringTable.GetString(141805);
			infoLabel.TextAlign=global::System.Drawing.ContentAlignment.MiddleLeft;
			//
			// controlPanel
			//
			controlPanel.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			controlPanel.BorderStyle=global::System.Windows.Forms.BorderStyle.FixedSingle;
			controlPanel.Controls.Add(filterPanelD);
			controlPanel.Controls.Add(filterPanelB);
			controlPanel.Controls.Add(filterPanelC);
			controlPanel.Controls.Add(dockPanel);
			controlPanel.Controls.Add(digitButtonTwo);
			controlPanel.Controls.Add(filterBox);
			controlPanel.Controls.Add(readButton);
			controlPanel.Controls.Add(protocolLabel);
			controlPanel.Controls.Add(statusLabel);
			controlPanel.Location=new global::System.Drawing.Point(591,320);
			controlPanel.MinimumSize=new global::System.Drawing.Size(200,90);
			controlPanel.Name=global::App.Messages.StringTable.GetString(141828);
			controlPanel.Size=new global::System.Drawing.Size(254,90);
			controlPanel.TabIndex=27;
			//
			// filterPanelD
			//
			filterPanelD.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Right)));
			filterPanelD.BackColor=global::System.Drawing.Color.Green;
			filterPanelD.Location=new global::System.Drawing.Point(207,24);
			filterPanelD.Name=global::App.Messages.StringTable.GetString(141841);
			filterPanelD.Size=new global::System.Drawing.Size(10,10);
			filterPanelD.TabIndex=33;
			//
			// filterPanelB
			//
			filterPanelB.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Right)));
			filterPanelB.BackColor=global::System.Drawing.Color.Green;
			filterPanelB.Location=new global::System.Drawing.Point(217,24);
			filterPanelB.Name=global::App.Messages.StringTable.GetString(141886);
			filterPanelB.Size=new global::System.Drawing.Size(10,10);
			filterPanelB.TabIndex=32;
			//
			// filterPanelC
			//
			filterPanelC.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Right)));
			filterPanelC.BackColor=global::System.Drawing.Color.Green;
			filterPanelC.Location=new global::System.Drawing.Point(227,24);
			filterPanelC.Name=global::App.Messages.StringTable.GetString(141932);
			filterPanelC.Size=new global::System.Drawing.Size(10,10);
			filterPanelC.TabIndex=31;
			//
			// dockPanel
			//
			dockPanel.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Right)));
			dockPanel.BackColor=global::System.Drawing.Color.Green;
			dockPanel.Location=new global::System.Drawing.Point(237,24);
			dockPanel.Name=global::App.Messages.StringTable.GetString(141971);
			dockPanel.Size=new global::System.Drawing.Size(10,10);
			dockPanel.TabIndex=30;
			//
			// digitButtonTwo
			//
			digitButtonTwo.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Right)));
			digitButtonTwo.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(142000),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			digitButtonTwo.ImageKey=global::App.Messages.StringTable.GetString(142002);
			digitButtonTwo.ImageList=iconList;
			digitButtonTwo.Location=new global::System.Drawing.Point(3,10);
			digitButtonTwo.Name=global::App.Messages.StringTable.GetString(142022);
			digitButtonTwo.Size=new global::System.Drawing.Size(86,30);
			digitButtonTwo.TabIndex=29;
			digitButtonTwo.Tag=global::Resources2.FeatureFlags.GetString2(67472);
			digitButtonTwo.Text=global::App.Messages.StringTable.GetString(142053);
			digitButtonTwo.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			digitButtonTwo.UseVisualStyleBackColor=false;
			digitButtonTwo.Visible=false;
			digitButtonTwo.Click+=this.HandleNoOp;
			//
			// filterBox
			//
			filterBox.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			filterBox.BorderStyle=global::System.Windows.Forms.BorderStyle.FixedSingle;
			filterBox.ForeColor=global::System.Drawing.Color.Navy;
			filterBox.Location=new global::System.Drawing.Point(6,47);
			filterBox.MaximumSize=new global::System.Drawing.Size(
				0,35
			);
			filterBox.MinimumSize=new global::System.Drawing.Size(
				0,35
			);
			filterBox.Name=global::App.Messages.StringTable.GetString(142064);
			filterBox.Size=new global::System.Drawing.Size(78,35);
			filterBox.TabIndex=28;
			//
			// readButton
			//
			readButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Right)));
			readButton.AutoSize=true;
			readButton.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			readButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(142079),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			readButton.ImageKey=global::App.Messages.StringTable.GetString(142119);
			readButton.ImageList=iconList;
			readButton.Location=new global::System.Drawing.Point(89,40);
			readButton.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			readButton.MinimumSize=new global::System.Drawing.Size(
				160,46
			);
			readButton.Name=global::App.Messages.StringTable.GetString(142150);
			readButton.Size=new global::System.Drawing.Size(160,46);
			readButton.TabIndex=0;
			readButton.Tag=global::Resources2.FeatureFlags.GetString2(66804);
			readButton.Text=global::App.Messages.StringTable.GetString(142181);
			readButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			readButton.UseVisualStyleBackColor=false;
			readButton.Click+=this.ApplySpeedChange;
			//
			// protocolLabel
			//
			protocolLabel.AutoSize=true;
			protocolLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(142229),12F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			protocolLabel.ForeColor=global::System.Drawing.Color.Green;
			protocolLabel.Location=new global::System.Drawing.Point(3,4);
			protocolLabel.Name=global::App.Messages.StringTable.GetString(142234);
			protocolLabel.Size=new global::System.Drawing.Size(170,29);
			protocolLabel.TabIndex=11;
			protocolLabel.Text=global::App.Messages.StringTable.GetString(142281);
			protocolLabel.Visible=false;
			//
			// statusLabel
			//
			statusLabel.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Right)));
			statusLabel.AutoSize=true;
			statusLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(142325),12F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			statusLabel.ForeColor=global::System.Drawing.Color.Green;
			statusLabel.Location=new global::System.Drawing.Point(90,10);
			statusLabel.Name=global::App.Messages.StringTable.GetString(142346);
			statusLabel.Size=new global::System.Drawing.Size(65,29);
			statusLabel.TabIndex=15;
			statusLabel.Text=global::Resources2.FeatureFlags.GetString2(2540);
			statusLabel.TextAlign=global::System.Drawing.ContentAlignment.TopRight;
			//
			// middlePanel
			//
			middlePanel.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			middlePanel.BorderStyle=global::System.Windows.Forms.BorderStyle.FixedSingle;
			middlePanel.Controls.Add(eraseButton);
			middlePanel.Controls.Add(channelLabel);
			middlePanel.Controls.Add(SetSelector);
			middlePanel.Controls.Add(resetButton);
			middlePanel.Location=new global::System.Drawing.Point(252,320);
			middlePanel.Name=global::App.Messages.StringTable.GetString(142373);
			middlePanel.Size=new global::System.Drawing.Size(333,90);
			middlePanel.TabIndex=26;
			//
			// eraseButton
			//
			eraseButton.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			eraseButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(142386),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			eraseButton.ImageKey=global::App.Messages.StringTable.GetString(142389);
			eraseButton.ImageList=iconList;
			eraseButton.Location=new global::System.Drawing.Point(3,40);
			eraseButton.MaximumSize=new global::System.Drawing.Size(
				158,46
			);
			eraseButton.MinimumSize=new global::System.Drawing.Size(
				158,46
			);
			eraseButton.Name=global::App.Messages.StringTable.GetString(142417);
			eraseButton.Size=new global::System.Drawing.Size(158,46);
			eraseButton.TabIndex=5;
			eraseButton.Tag=global::Resources2.FeatureFlags.GetString2(67476);
			eraseButton.Text=global::App.Messages.StringTable.GetString(142462);
			eraseButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			eraseButton.UseVisualStyleBackColor=false;
			eraseButton.Click+=this.OnExportClick;
			//
			// channelLabel
			//
			channelLabel.AutoSize=true;
			channelLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(142480),12F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			channelLabel.Location=new global::System.Drawing.Point(3,8);
			channelLabel.Name=global::App.Messages.StringTable.GetString(142519);
			channelLabel.Size=new global::System.Drawing.Size(62,29);
			channelLabel.TabIndex=24;
			channelLabel.Tag=global::Resources2.FeatureFlags.GetString2(67480);
			channelLabel.Text=global::App.Messages.StringTable.GetString(142523);
			//
			// SetSelector
			//
			SetSelector.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			SetSelector.DropDownStyle=
				global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			SetSelector.FlatStyle=global::System.Windows.Forms.FlatStyle.Flat;
			SetSelector.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(142541),12F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			SetSelector.FormattingEnabled=true;
			SetSelector.Location=new global::System.Drawing.Point(88,4);
			SetSelector.MaximumSize=new global::System.Drawing.Size(
				239,0
			);
			SetSelector.MinimumSize=new global::System.Drawing.Size(
				239,0
			);
			SetSelector.Name=global::App.Messages.StringTable.GetString(142587);
			SetSelector.Size=new global::System.Drawing.Size(239,37);
			SetSelector.TabIndex=22;
			SetSelector.Tag=global::Resources2.FeatureFlags.GetString2(67480);
			SetSelector.SelectedIndexChanged+=this.OnChannelChanged;
			//
			// resetButton
			//
			resetButton.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			resetButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(142611),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			resetButton.ImageKey=global::App.Messages.StringTable.GetString(142614);
			resetButton.ImageList=iconList;
			resetButton.Location=new global::System.Drawing.Point(167,40);
			resetButton.MaximumSize=new global::System.Drawing.Size(
				160,46
			);
			resetButton.MinimumSize=new global::System.Drawing.Size(
				160,46
			);
			resetButton.Name=global::App.Messages.StringTable.GetString(142662);
			resetButton.Size=new global::System.Drawing.Size(160,46);
			resetButton.TabIndex=25;
			resetButton.Tag=global::Resources2.FeatureFlags.GetString2(67484);
			resetButton.Text=global::App.Messages.StringTable.GetString(142690);
			resetButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			resetButton.UseVisualStyleBackColor=false;
			resetButton.Click+=this.ImportCsvFile;
			//
			// graphPanel
			//
			graphPanel.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			graphPanel.BackgroundImage=
				((global::System.Drawing.Image)(resources.GetObject(global::App.Messages.StringTable.GetString(142727))));
			graphPanel.BackgroundImageLayout=
				global::System.Windows.Forms.ImageLayout.Center;
			graphPanel.Location=new global::System.Drawing.Point(4,367);
			graphPanel.Name=global::App.Messages.StringTable.GetString(142758);
			graphPanel.Size=new global::System.Drawing.Size(242,44);
			graphPanel.TabIndex=23;
			//
			// gaugeLayout
			//
			gaugeLayout.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			gaugeLayout.ColumnCount=1;
			gaugeLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(
				global::System.Windows.Forms.SizeType.Percent,100F));
			gaugeLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(
				global::System.Windows.Forms.SizeType.Absolute,20F));
			gaugeLayout.Location=new global::System.Drawing.Point(252,3);
			gaugeLayout.Name=global::App.Messages.StringTable.GetString(142768);
			gaugeLayout.RowCount=1;
			gaugeLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(
				global::System.Windows.Forms.SizeType.Percent,100F));
			gaugeLayout.Size=new global::System.Drawing.Size(593,279);
			gaugeLayout.TabIndex=18;
			gaugeLayout.Paint+=this.InvalidatePanels;
			//
			// gaugePanel
			//
			gaugePanel.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)));
			gaugePanel.AutoScroll=true;
			gaugePanel.CellBorderStyle=
				global::System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
			gaugePanel.ColumnCount=1;
			gaugePanel.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(
				global::System.Windows.Forms.SizeType.Percent,100F));
			gaugePanel.Location=new global::System.Drawing.Point(7,6);
			gaugePanel.Name=global::App.Messages.StringTable.GetString(142794);
			gaugePanel.RowCount=1;
			gaugePanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle(
				global::System.Windows.Forms.SizeType.Absolute,364F));
			gaugePanel.Size=new global::System.Drawing.Size(239,355);
			gaugePanel.TabIndex=21;
			//
			// auxTab
			//
			auxTab.BackColor=global::System.Drawing.Color.White;
			auxTab.Controls.Add(topFlow);
			auxTab.Controls.Add(gridSplit);
			auxTab.Controls.Add(gridPanelA);
			auxTab.ImageKey=global::App.Messages.StringTable.GetString(142835);
			auxTab.Location=new global::System.Drawing.Point(4,45);
			auxTab.Name=global::App.Messages.StringTable.GetString(142880);
			auxTab.Size=new global::System.Drawing.Size(850,413);
			auxTab.TabIndex=6;
			auxTab.Tag="";
			auxTab.Text=global::App.Messages.StringTable.GetString(142892);
			auxTab.UseVisualStyleBackColor=true;
			//
			// topFlow
			//
			topFlow.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			topFlow.Controls.Add(writeButton);
			topFlow.Controls.Add(actionButton);
			topFlow.Controls.Add(helpButton);
			topFlow.FlowDirection=global::System.Windows.Forms.FlowDirection.RightToLeft;
			topFlow.Location=new global::System.Drawing.Point(252,365);
			topFlow.Name=global::App.Messages.StringTable.GetString(142897);
			topFlow.Size=new global::System.Drawing.Size(592,46);
			topFlow.TabIndex=31;
			topFlow.WrapContents=false;
			//
			// writeButton
			//
			writeButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Right)));
			writeButton.AutoSize=true;
			writeButton.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			writeButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(142921),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			writeButton.ImageKey=global::App.Messages.StringTable.GetString(142941);
			writeButton.ImageList=iconList;
			writeButton.Location=new global::System.Drawing.Point(422,0);
			writeButton.Margin=new global::System.Windows.Forms.Padding(0);
			writeButton.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			writeButton.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			writeButton.Name=global::App.Messages.StringTable.GetString(142970);
			writeButton.Size=new global::System.Drawing.Size(170,46);
			writeButton.TabIndex=3;
			writeButton.Tag=global::Resources2.FeatureFlags.GetString2(66048);
			writeButton.Text=global::App.Messages.StringTable.GetString(142990);
			writeButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			writeButton.UseVisualStyleBackColor=false;
			writeButton.Click+=this.EditSelectedRecord;
			//
			// actionButton
			//
			actionButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Right)));
			actionButton.AutoSize=true;
			actionButton.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			actionButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(143012),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			actionButton.ImageKey=global::App.Messages.StringTable.GetString(143053);
			actionButton.ImageList=iconList;
			actionButton.Location=new global::System.Drawing.Point(252,0);
			actionButton.Margin=new global::System.Windows.Forms.Padding(
				0,0,10,0
			);
			actionButton.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			actionButton.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			actionButton.Name=global::App.Messages.StringTable.GetString(143095);
			actionButton.Size=new global::System.Drawing.Size(160,46);
			actionButton.TabIndex=2;
			actionButton.Tag=global::Resources2.FeatureFlags.GetString2(67488);
			actionButton.Text=global::App.Messages.StringTable.GetString(143138);
			actionButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			actionButton.UseVisualStyleBackColor=false;
			actionButton.Click+=this.OpenDetailDialog;
			//
			// helpButton
			//
			helpButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Right)));
			helpButton.AutoSize=true;
			helpButton.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			helpButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(143186),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			helpButton.ForeColor=global::System.Drawing.Color.Red;
			helpButton.ImageKey=global::App.Messages.StringTable.GetString(143207);
			helpButton.ImageList=iconList;
			helpButton.Location=new global::System.Drawing.Point(30,0);
			helpButton.Margin=new global::System.Windows.Forms.Padding(
				0,0,10,0
			);
			helpButton.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			helpButton.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			helpButton.Name=global::App.Messages.StringTable.GetString(143216);
			helpButton.Size=new global::System.Drawing.Size(212,46);
			helpButton.TabIndex=10;
			helpButton.Tag=global::Resources2.FeatureFlags.GetString2(15088);
			helpButton.Text=global::App.Messages.StringTable.GetString(143237);
			helpButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			helpButton.UseVisualStyleBackColor=false;
			helpButton.Click+=this.ShowScanError;
			//
			// gridSplit
			//
			gridSplit.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			gridSplit.BackColor=global::System.Drawing.Color.Navy;
			gridSplit.Location=new global::System.Drawing.Point(6,6);
			gridSplit.Name=global::App.Messages.StringTable.GetString(143277);
			//
			// gridSplit.Panel1
			//
			gridSplit.Panel1.BackColor=global::System.Drawing.Color.White;
			gridSplit.Panel1.Controls.Add(GridThree);
			//
			// gridSplit.Panel2
			//
			gridSplit.Panel2.BackColor=global::System.Drawing.Color.White;
			gridSplit.Panel2.Controls.Add(compareGrid);
			gridSplit.Panel2.Controls.Add(detailTextBox);
			gridSplit.Size=new global::System.Drawing.Size(838,353);
			gridSplit.SplitterDistance=494;
			gridSplit.TabIndex=20;
			//
			// GridThree
			//
			GridThree.AllowUserToAddRows=false;
			GridThree.AllowUserToDeleteRows=false;
			GridThree.AllowUserToResizeRows=false;
			GridThree.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			GridThree.AutoSizeRowsMode=
				global::System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			GridThree.BackgroundColor=global::System.Drawing.Color.White;
			GridThree.ColumnHeadersBorderStyle=
				global::System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			GridThree.ColumnHeadersHeightSizeMode=
				global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			GridThree.ColumnHeadersVisible=false;
			GridThree.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
			checkColumn,
			fieldColumn,
			formatColumn});
			GridThree.Location=new global::System.Drawing.Point(0,0);
			GridThree.MultiSelect=false;
			GridThree.Name=global::App.Messages.StringTable.GetString(143311);
			GridThree.ReadOnly=true;
			GridThree.RowHeadersVisible=false;
			GridThree.RowTemplate.DefaultCellStyle.BackColor=
				global::System.Drawing.Color.White;
			GridThree.RowTemplate.DefaultCellStyle.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(143331),16.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			GridThree.RowTemplate.DefaultCellStyle.ForeColor=
				global::System.Drawing.Color.Navy;
			GridThree.RowTemplate.DefaultCellStyle.SelectionBackColor=
				global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			GridThree.RowTemplate.DefaultCellStyle.SelectionForeColor=
				global::System.Drawing.Color.Navy;
			GridThree.RowTemplate.Height=24;
			GridThree.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			GridThree.SelectionMode=
				global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			GridThree.ShowEditingIcon=false;
			GridThree.Size=new global::System.Drawing.Size(491,353);
			GridThree.StandardTab=true;
			GridThree.TabIndex=0;
			GridThree.SelectionChanged+=this.HandleSelectionChanged;
			//
			// checkColumn
			//
			checkColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			checkColumn.DataPropertyName=global::App.Messages.StringTable.GetString(143366);
			checkColumn.HeaderText=global::App.Messages.StringTable.GetString(143415);
			checkColumn.Name=global::App.Messages.StringTable.GetString(143443);
			checkColumn.ReadOnly=true;
			checkColumn.Resizable=global::System.Windows.Forms.DataGridViewTriState.True;
			checkColumn.SortMode=
				global::System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			checkColumn.Visible=false;
			//
			// fieldColumn
			//
			fieldColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			fieldColumn.DataPropertyName=global::App.Messages.StringTable.GetString(143444);
			fieldColumn.FillWeight=70F;
			fieldColumn.HeaderText=global::App.Messages.StringTable.GetString(143470);
			fieldColumn.Name=global::App.Messages.StringTable.GetString(143504);
			fieldColumn.ReadOnly=true;
			fieldColumn.SortMode=
				global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			//
			// formatColumn
			//
			formatColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			formatColumn.DataPropertyName=global::App.Messages.StringTable.GetString(143527);
			formatColumn.FillWeight=30F;
			formatColumn.HeaderText=global::App.Messages.StringTable.GetString(143534);
			formatColumn.Name=global::App.Messages.StringTable.GetString(143542);
			formatColumn.ReadOnly=true;
			formatColumn.SortMode=
				global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			formatColumn.Visible=false;
			//
			// compareGrid
			//
			compareGrid.AllowUserToAddRows=false;
			compareGrid.AllowUserToDeleteRows=false;
			compareGrid.AllowUserToResizeRows=false;
			compareGrid.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			compareGrid.AutoSizeRowsMode=
				global::System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
			compareGrid.BackgroundColor=global::System.Drawing.Color.White;
			compareGrid.ColumnHeadersBorderStyle=
				global::System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			compareGrid.ColumnHeadersHeightSizeMode=
				global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			compareGrid.ColumnHeadersVisible=false;
			compareGrid.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
			selectColumn,
			idColumn,
			unitColumn});
			compareGrid.Location=new global::System.Drawing.Point(3,217);
			compareGrid.MultiSelect=false;
			compareGrid.Name=global::App.Messages.StringTable.GetString(143559);
			compareGrid.ReadOnly=true;
			compareGrid.RowHeadersVisible=false;
			compareGrid.RowTemplate.DefaultCellStyle.BackColor=
				global::System.Drawing.Color.White;
			compareGrid.RowTemplate.DefaultCellStyle.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(143571),10.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			compareGrid.RowTemplate.DefaultCellStyle.ForeColor=
				global::System.Drawing.Color.Navy;
			compareGrid.RowTemplate.DefaultCellStyle.SelectionBackColor=
				global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			compareGrid.RowTemplate.DefaultCellStyle.SelectionForeColor=
				global::System.Drawing.Color.Navy;
			compareGrid.RowTemplate.Height=24;
			compareGrid.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			compareGrid.SelectionMode=
				global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			compareGrid.ShowEditingIcon=false;
			compareGrid.Size=new global::System.Drawing.Size(337,136);
			compareGrid.StandardTab=true;
			compareGrid.TabIndex=2;
			compareGrid.Tag=global::Resources2.FeatureFlags.GetString2(66672);
			//
			// selectColumn
			//
			selectColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			selectColumn.DataPropertyName=global::App.Messages.StringTable.GetString(143614);
			selectColumn.HeaderText=global::App.Messages.StringTable.GetString(143615);
			selectColumn.MinimumWidth=40;
			selectColumn.Name=global::App.Messages.StringTable.GetString(143653);
			selectColumn.ReadOnly=true;
			selectColumn.Resizable=global::System.Windows.Forms.DataGridViewTriState.True;
			selectColumn.SortMode=
				global::System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			selectColumn.Visible=false;
			selectColumn.Width=40;
			//
			// idColumn
			//
			idColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			idColumn.DataPropertyName=global::App.Messages.StringTable.GetString(143681);
			idColumn.FillWeight=70F;
			idColumn.HeaderText=global::App.Messages.StringTable.GetString(143687);
			idColumn.Name=global::App.Messages.StringTable.GetString(143735);
			idColumn.ReadOnly=true;
			//
			// unitColumn
			//
			unitColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			unitColumn.DataPropertyName=global::App.Messages.StringTable.GetString(143744);
			unitColumn.FillWeight=30F;
			unitColumn.HeaderText=global::App.Messages.StringTable.GetString(143767);
			unitColumn.Name=global::App.Messages.StringTable.GetString(143806);
			unitColumn.ReadOnly=true;
			unitColumn.SortMode=
				global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			//
			// detailTextBox
			//
			detailTextBox.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			detailTextBox.BackColor=global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			detailTextBox.BorderStyle=global::System.Windows.Forms.BorderStyle.FixedSingle;
			detailTextBox.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(143838),12F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			detailTextBox.ForeColor=global::System.Drawing.Color.DarkSlateBlue;
			detailTextBox.Location=new global::System.Drawing.Point(3,0);
			detailTextBox.Multiline=true;
			detailTextBox.Name=global::App.Messages.StringTable.GetString(143887);
			detailTextBox.ReadOnly=true;
			detailTextBox.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			detailTextBox.Size=new global::System.Drawing.Size(334,211);
			detailTextBox.TabIndex=1;
			//
			// gridPanelA
			//
			gridPanelA.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			gridPanelA.BackgroundImage=
				((global::System.Drawing.Image)(resources.GetObject(global::App.Messages.StringTable.GetString(143913))));
			gridPanelA.BackgroundImageLayout=
				global::System.Windows.Forms.ImageLayout.Center;
			gridPanelA.Location=new global::System.Drawing.Point(4,367);
			gridPanelA.Name=global::App.Messages.StringTable.GetString(143959);
			gridPanelA.Size=new global::System.Drawing.Size(242,44);
			gridPanelA.TabIndex=19;
			//
			// hookTab
			//
			hookTab.BackColor=global::System.Drawing.Color.White;
			hookTab.Controls.Add(sideFlow);
			hookTab.Controls.Add(innerSplit);
			hookTab.Controls.Add(gridPanelB);
			hookTab.ImageKey=global::App.Messages.StringTable.GetString(144006);
			hookTab.Location=new global::System.Drawing.Point(4,45);
			hookTab.Name=global::App.Messages.StringTable.GetString(144017);
			hookTab.Size=new global::System.Drawing.Size(850,413);
			hookTab.TabIndex=7;
			hookTab.Tag="";
			hookTab.Text=global::App.Messages.StringTable.GetString(144041);
			hookTab.UseVisualStyleBackColor=true;
			//
			// sideFlow
			//
			sideFlow.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			sideFlow.Controls.Add(compareButton);
			sideFlow.Controls.Add(resetAllButton);
			sideFlow.FlowDirection=global::System.Windows.Forms.FlowDirection.RightToLeft;
			sideFlow.Location=new global::System.Drawing.Point(252,365);
			sideFlow.Name=global::App.Messages.StringTable.GetString(144089);
			sideFlow.Size=new global::System.Drawing.Size(592,46);
			sideFlow.TabIndex=32;
			sideFlow.WrapContents=false;
			//
			// compareButton
			//
			compareButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Right)));
			compareButton.AutoSize=true;
			compareButton.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			compareButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(144093),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			compareButton.ImageKey=global::App.Messages.StringTable.GetString(144137);
			compareButton.ImageList=iconList;
			compareButton.Location=new global::System.Drawing.Point(422,0);
			compareButton.Margin=new global::System.Windows.Forms.Padding(
				0
			);
			compareButton.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			compareButton.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			compareButton.Name=global::App.Messages.StringTable.GetString(144165);
			compareButton.Size=new global::System.Drawing.Size(170,46);
			compareButton.TabIndex=22;
			compareButton.Tag=global::Resources2.FeatureFlags.GetString2(67492);
			compareButton.Text=global::App.Messages.StringTable.GetString(144202);
			compareButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			compareButton.UseVisualStyleBackColor=false;
			compareButton.Click+=this.OnActionClick;
			//
			// resetAllButton
			//
			resetAllButton.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Right)));
			resetAllButton.AutoSize=true;
			resetAllButton.AutoSizeMode=
				global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			resetAllButton.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(144206),13.8F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			resetAllButton.ForeColor=global::System.Drawing.Color.Red;
			resetAllButton.ImageKey=global::App.Messages.StringTable.GetString(144217);
			resetAllButton.ImageList=iconList;
			resetAllButton.Location=new global::System.Drawing.Point(200,0);
			resetAllButton.Margin=new global::System.Windows.Forms.Padding(
				0,0,10,0
			);
			resetAllButton.MaximumSize=new global::System.Drawing.Size(
				0,46
			);
			resetAllButton.MinimumSize=new global::System.Drawing.Size(
				0,46
			);
			resetAllButton.Name=global::App.Messages.StringTable.GetString(144241);
			resetAllButton.Size=new global::System.Drawing.Size(212,46);
			resetAllButton.TabIndex=10;
			resetAllButton.Tag=global::Resources2.FeatureFlags.GetString2(15088);
			resetAllButton.Text=global::App.Messages.StringTable.GetString(144267);
			resetAllButton.TextImageRelation=global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
			resetAllButton.UseVisualStyleBackColor=false;
			resetAllButton.Click+=this.ShowScanError;
			//
			// innerSplit
			//
			innerSplit.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			innerSplit.BackColor=global::System.Drawing.Color.Navy;
			innerSplit.Location=new global::System.Drawing.Point(6,6);
			innerSplit.Name=global::App.Messages.StringTable.GetString(144281);
			//
			// innerSplit.Panel1
			//
			innerSplit.Panel1.BackColor=global::System.Drawing.Color.White;
			innerSplit.Panel1.Controls.Add(GridFour);
			//
			// innerSplit.Panel2
			//
			innerSplit.Panel2.BackColor=global::System.Drawing.Color.White;
			innerSplit.Panel2.Controls.Add(inputBox);
			innerSplit.Size=new global::System.Drawing.Size(838,353);
			innerSplit.SplitterDistance=437;
			innerSplit.TabIndex=21;
			//
			// GridFour
			//
			GridFour.AllowUserToAddRows=false;
			GridFour.AllowUserToDeleteRows=false;
			GridFour.AllowUserToResizeRows=false;
			GridFour.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			GridFour.AutoSizeRowsMode=
				global::System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			GridFour.BackgroundColor=global::System.Drawing.Color.White;
			GridFour.ColumnHeadersBorderStyle=
				global::System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			GridFour.ColumnHeadersHeightSizeMode=
				global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			GridFour.ColumnHeadersVisible=false;
			GridFour.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
			lockColumn,
			sortColumn,
			priorityColumn});
			GridFour.Location=new global::System.Drawing.Point(0,0);
			GridFour.MultiSelect=false;
			GridFour.Name=global::App.Messages.StringTable.GetString(144326);
			GridFour.ReadOnly=true;
			GridFour.RowHeadersVisible=false;
			GridFour.RowTemplate.DefaultCellStyle.BackColor=
				global::System.Drawing.Color.White;
			GridFour.RowTemplate.DefaultCellStyle.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(144362),16.2F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			GridFour.RowTemplate.DefaultCellStyle.ForeColor=
				global::System.Drawing.Color.Navy;
			GridFour.RowTemplate.DefaultCellStyle.SelectionBackColor=
				global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			GridFour.RowTemplate.DefaultCellStyle.SelectionForeColor=
				global::System.Drawing.Color.Navy;
			GridFour.RowTemplate.Height=24;
			GridFour.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			GridFour.SelectionMode=
				global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			GridFour.ShowEditingIcon=false;
			GridFour.Size=new global::System.Drawing.Size(434,353);
			GridFour.StandardTab=true;
			GridFour.TabIndex=0;
			GridFour.RowPrePaint+=this.FormatRowColors;
			GridFour.SelectionChanged+=this.ShowSelectedRowText;
			//
			// lockColumn
			//
			lockColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			lockColumn.DataPropertyName=global::App.Messages.StringTable.GetString(144383);
			lockColumn.HeaderText=global::App.Messages.StringTable.GetString(144385);
			lockColumn.Name=global::App.Messages.StringTable.GetString(144398);
			lockColumn.ReadOnly=true;
			lockColumn.Resizable=global::System.Windows.Forms.DataGridViewTriState.True;
			lockColumn.SortMode=
				global::System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			lockColumn.Visible=false;
			//
			// sortColumn
			//
			sortColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			sortColumn.DataPropertyName=global::App.Messages.StringTable.GetString(144419);
			sortColumn.FillWeight=70F;
			sortColumn.HeaderText=global::App.Messages.StringTable.GetString(144423);
			sortColumn.Name=global::App.Messages.StringTable.GetString(144433);
			sortColumn.ReadOnly=true;
			sortColumn.SortMode=
				global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			//
			// priorityColumn
			//
			priorityColumn.AutoSizeMode=
				global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			priorityColumn.DataPropertyName=global::App.Messages.StringTable.GetString(144480);
			priorityColumn.FillWeight=30F;
			priorityColumn.HeaderText=global::App.Messages.StringTable.GetString(144522);
			priorityColumn.Name=global::App.Messages.StringTable.GetString(144528);
			priorityColumn.ReadOnly=true;
			priorityColumn.SortMode=
				global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			priorityColumn.Visible=false;
			//
			// inputBox
			//
			inputBox.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			inputBox.BackColor=global::System.Drawing.Color.FromArgb(((int)(((byte)(248)))),((int)(((byte)(248)))),((int)(((byte)(168)))));
			inputBox.BorderStyle=global::System.Windows.Forms.BorderStyle.FixedSingle;
			inputBox.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(144548),12F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			inputBox.ForeColor=global::System.Drawing.Color.DarkSlateBlue;
			inputBox.Location=new global::System.Drawing.Point(3,0);
			inputBox.Multiline=true;
			inputBox.Name=global::App.Messages.StringTable.GetString(144563);
			inputBox.ReadOnly=true;
			inputBox.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			inputBox.Size=new global::System.Drawing.Size(394,353);
			inputBox.TabIndex=1;
			//
			// gridPanelB
			//
			gridPanelB.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)));
			gridPanelB.BackgroundImage=
				((global::System.Drawing.Image)(resources.GetObject(global::App.Messages.StringTable.GetString(144573))));
			gridPanelB.BackgroundImageLayout=
				global::System.Windows.Forms.ImageLayout.Center;
			gridPanelB.Location=new global::System.Drawing.Point(4,367);
			gridPanelB.Name=global::App.Messages.StringTable.GetString(144585);
			gridPanelB.Size=new global::System.Drawing.Size(242,44);
			gridPanelB.TabIndex=20;
			//
			// homeTab
			//
			homeTab.BackColor=global::System.Drawing.Color.White;
			homeTab.Controls.Add(commandBox);
			homeTab.ImageKey=global::App.Messages.StringTable.GetString(144603);
			homeTab.Location=new global::System.Drawing.Point(4,45);
			homeTab.Name=global::App.Messages.StringTable.GetString(144647);
			homeTab.Padding=new global::System.Windows.Forms.Padding(3);
			homeTab.Size=new global::System.Drawing.Size(850,413);
			homeTab.TabIndex=1;
			homeTab.Tag="";
			homeTab.Text=global::Resources2.FeatureFlags.GetString2(67496);
			homeTab.UseVisualStyleBackColor=true;
			//
			// commandBox
			//
			commandBox.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			commandBox.Location=new global::System.Drawing.Point(6,6);
			commandBox.Multiline=true;
			commandBox.Name=global::App.Messages.StringTable.GetString(144685);
			commandBox.ScrollBars=global::System.Windows.Forms.ScrollBars.Vertical;
			commandBox.Size=new global::System.Drawing.Size(838,401);
			commandBox.TabIndex=0;
			//
			// mainMenu
			//
			mainMenu.Enabled=false;
			mainMenu.ImageScalingSize=new global::System.Drawing.Size(
				24,24
			);
			mainMenu.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
			fileMenu});
			mainMenu.Location=new global::System.Drawing.Point(0,0);
			mainMenu.Name=global::App.Messages.StringTable.GetString(144721);
			mainMenu.Size=new global::System.Drawing.Size(826,28);
			mainMenu.TabIndex=1;
			mainMenu.Text=global::App.Messages.StringTable.GetString(144745);
			mainMenu.Visible=false;
			//
			// fileMenu
			//
			fileMenu.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
			helpMenu});
			fileMenu.Name=global::App.Messages.StringTable.GetString(144777);
			fileMenu.Size=new global::System.Drawing.Size(50,24);
			fileMenu.Text=global::App.Messages.StringTable.GetString(144780);
			//
			// helpMenu
			//
			helpMenu.Name=global::App.Messages.StringTable.GetString(144795);
			helpMenu.Size=new global::System.Drawing.Size(123,30);
			helpMenu.Text=global::App.Messages.StringTable.GetString(144806);
			//
			// refreshTimer
			//
			refreshTimer.Interval=300;
			refreshTimer.Tick+=this.OnScanTimerTick;
			//
			// pendingTimer
			//
			pendingTimer.Interval=1000;
			pendingTimer.Tick+=this.RefreshScanResults;
			//
			// SaveDialog
			//
			SaveDialog.DefaultExt=global::App.Messages.StringTable.GetString(144830);
			SaveDialog.Filter=global::App.Messages.StringTable.GetString(144834);
			SaveDialog.RestoreDirectory=true;
			SaveDialog.Title=global::App.Messages.StringTable.GetString(144847);
			//
			// SearchTimer
			//
			SearchTimer.Tick+=this.OnTimerTick;
			//
			// progressLabel
			//
			progressLabel.AutoSize=true;
			progressLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(144886),24F,global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			progressLabel.ForeColor=global::System.Drawing.Color.Navy;
			progressLabel.Location=new global::System.Drawing.Point(7,6);
			progressLabel.Name=global::App.Messages.StringTable.GetString(144911);
			progressLabel.Size=new global::System.Drawing.Size(417,56);
			progressLabel.TabIndex=3;
			progressLabel.Text=global::App.Messages.StringTable.GetString(144951);
			progressLabel.TextAlign=global::System.Drawing.ContentAlignment.MiddleCenter;
			progressLabel.VisibleChanged+=this.UpdateScanRate;
			//
			// OpenDialog
			//
			OpenDialog.DefaultExt=global::App.Messages.StringTable.GetString(144991);
			OpenDialog.Filter=global::App.Messages.StringTable.GetString(145005);
			OpenDialog.RestoreDirectory=true;
			OpenDialog.Title=global::App.Messages.StringTable.GetString(145008);
			//
			// tooltip
			//
			tooltip.AutoPopDelay=20000;
			tooltip.BackColor=global::System.Drawing.Color.White;
			tooltip.ForeColor=global::System.Drawing.Color.Navy;
			tooltip.InitialDelay=500;
			tooltip.IsBalloon=true;
			tooltip.ReshowDelay=100;
			//
			// actionPanel
			//
			actionPanel.Anchor=((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Bottom)
									|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			actionPanel.Controls.Add(progressLabel);
			actionPanel.Location=new global::System.Drawing.Point(0,0);
			actionPanel.Name=global::App.Messages.StringTable.GetString(145050);
			actionPanel.Size=new global::System.Drawing.Size(40,33);
			actionPanel.TabIndex=4;
			actionPanel.Visible=false;
			//
			// dateLabel
			//
			dateLabel.Anchor=((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Right)));
			dateLabel.AutoSize=true;
			dateLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(145054),7.488F,
				global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			dateLabel.ForeColor=global::System.Drawing.Color.Red;
			dateLabel.Location=new global::System.Drawing.Point(660,3);
			dateLabel.MaximumSize=new global::System.Drawing.Size(200,0);
			dateLabel.MinimumSize=new global::System.Drawing.Size(200,0);
			dateLabel.Name=global::App.Messages.StringTable.GetString(145076);
			dateLabel.Size=new global::System.Drawing.Size(200,36);
			dateLabel.TabIndex=5;
			dateLabel.Tag=global::Resources2.FeatureFlags.GetString2(66116);
			dateLabel.Text=global::App.Messages.StringTable.GetString(145079);
			dateLabel.TextAlign=global::System.Drawing.ContentAlignment.TopRight;
			dateLabel.Visible=false;
			//
			// userLabel
			//
			userLabel.AutoSize=true;
			userLabel.Location=new global::System.Drawing.Point(3,3);
			userLabel.Margin=new global::System.Windows.Forms.Padding(3);
			userLabel.Name=global::App.Messages.StringTable.GetString(145117);
			userLabel.Size=new global::System.Drawing.Size(107,20);
			userLabel.ForeColor=global::System.Drawing.Color.DarkBlue;
			userLabel.TabIndex=6;
			userLabel.Text=global::App.Messages.StringTable.GetString(145136);
			//
			// statusMessageLabel
			//
			statusMessageLabel.AutoSize=true;
			statusMessageLabel.Location=new global::System.Drawing.Point(3,3);
			statusMessageLabel.Margin=new global::System.Windows.Forms.Padding(3);
			statusMessageLabel.Name=global::App.Messages.StringTable.GetString(145164);
			statusMessageLabel.Size=new global::System.Drawing.Size(107,20);
			statusMessageLabel.TabIndex=6;
			statusMessageLabel.Text=global::App.Messages.StringTable.GetString(145187);
			//
			// innerPanelD
			//
			innerPanelD.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			innerPanelD.BackColor=global::System.Drawing.SystemColors.ControlLight;
			innerPanelD.Controls.Add(dateLabel);
			innerPanelD.Controls.Add(footerFlow);
			innerPanelD.Location=new global::System.Drawing.Point(0,480);
			innerPanelD.Name=global::App.Messages.StringTable.GetString(145224);
			innerPanelD.Size=new global::System.Drawing.Size(882,24);
			innerPanelD.TabIndex=7;
			//
			// footerFlow
			//
			footerFlow.Anchor=((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top|global::System.Windows.Forms.AnchorStyles.Left)
									|global::System.Windows.Forms.AnchorStyles.Right)));
			footerFlow.Controls.Add(userLabel);
			footerFlow.Controls.Add(statusMessageLabel);
			footerFlow.Controls.Add(alertLabel);
			footerFlow.Location=new global::System.Drawing.Point(19,0);
			footerFlow.Margin=new global::System.Windows.Forms.Padding(0);
			footerFlow.Name=global::App.Messages.StringTable.GetString(145225);
			footerFlow.Size=new global::System.Drawing.Size(841,24);
			footerFlow.TabIndex=7;
			footerFlow.WrapContents=false;
			//
			// alertLabel
			//
			alertLabel.AutoSize=true;
			alertLabel.Font=new global::System.Drawing.Font(
				global::App.Messages.StringTable.GetString(145244),7.488F,
				global::System.Drawing.FontStyle.Bold,
				global::System.Drawing.GraphicsUnit.Point,((byte)(204))
			);
			alertLabel.ForeColor=global::System.Drawing.Color.Red;
			alertLabel.Location=new global::System.Drawing.Point(123,3);
			alertLabel.Margin=new global::System.Windows.Forms.Padding(
				10,3,3,3
			);
			alertLabel.Name=global::App.Messages.StringTable.GetString(145262);
			alertLabel.Size=new global::System.Drawing.Size(436,18);
			alertLabel.TabIndex=9;
			alertLabel.Tag=global::Resources2.FeatureFlags.GetString2(15096);
			alertLabel.Text=global::App.Messages.StringTable.GetString(145290);
			//
			// MainForm
			//
			AutoScaleMode=global::System.Windows.Forms.AutoScaleMode.None;
			BackColor=global::System.Drawing.Color.White;
			this.ClientSize=new global::System.Drawing.Size(882,504);
			this.Controls.Add(innerPanelD);
			this.Controls.Add(actionPanel);
			this.Controls.Add(mainTabs);
			this.Controls.Add(mainMenu);
			this.Icon=
				((global::System.Drawing.Icon)(resources.GetObject(global::App.Messages.StringTable.GetString(145328)))
			);
			this.KeyPreview=true;
			this.MainMenuStrip=mainMenu;
			this.MinimumSize=new global::System.Drawing.Size(800,500);
			Name=global::App.Messages.StringTable.GetString(145363);
			Text=global::App.Messages.StringTable.GetString(145379);
			this.WindowState=global::System.Windows.Forms.FormWindowState.Maximized;
			FormClosing+=this.OnFormClosing;
			Shown+=this.OnFormLoad;
			KeyUp+=this.HandleKeyDown;
			mainTabs.ResumeLayout(false);
			diagTab.ResumeLayout(false);
			mainSplit.Panel1.ResumeLayout(false);
			mainSplit.Panel1.PerformLayout();
			mainSplit.Panel2.ResumeLayout(false);
			mainSplit.Panel2.PerformLayout();
			mainSplit.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)
				SubGrid).EndInit();
			((global::System.ComponentModel.ISupportInitialize)
				ParameterGrid).EndInit();
			((global::System.ComponentModel.ISupportInitialize)
				MainGrid).EndInit();
			((global::System.ComponentModel.ISupportInitialize)
				DetailGrid).EndInit();
			toolFlow.ResumeLayout(false);
			toolFlow.PerformLayout();
			leftPanel.ResumeLayout(false);
			infoTab.ResumeLayout(false);
			infoTab.PerformLayout();
			toolbarPanel.ResumeLayout(false);
			toolbarPanel.PerformLayout();
			((global::System.ComponentModel.ISupportInitialize)
				GridOne).EndInit();
			pendingTab.ResumeLayout(false);
			bottomFlow.ResumeLayout(false);
			bottomFlow.PerformLayout();
			pendingSplit.Panel1.ResumeLayout(false);
			pendingSplit.Panel2.ResumeLayout(false);
			pendingSplit.Panel2.PerformLayout();
			pendingSplit.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)
				checkGrid).EndInit();
			extendedTab.ResumeLayout(false);
			middleFlow.ResumeLayout(false);
			middleFlow.PerformLayout();
			lowerSplit.Panel1.ResumeLayout(false);
			lowerSplit.Panel2.ResumeLayout(false);
			lowerSplit.Panel2.PerformLayout();
			lowerSplit.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)
				GridTwo).EndInit();
			dataTab.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)
				errorGrid).EndInit();
			buttonFlow.ResumeLayout(false);
			buttonFlow.PerformLayout();
			controlPanel.ResumeLayout(false);
			controlPanel.PerformLayout();
			middlePanel.ResumeLayout(false);
			middlePanel.PerformLayout();
			auxTab.ResumeLayout(false);
			topFlow.ResumeLayout(false);
			topFlow.PerformLayout();
			gridSplit.Panel1.ResumeLayout(false);
			gridSplit.Panel2.ResumeLayout(false);
			gridSplit.Panel2.PerformLayout();
			gridSplit.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)
				GridThree).EndInit();
			((global::System.ComponentModel.ISupportInitialize)
				compareGrid).EndInit();
			hookTab.ResumeLayout(false);
			sideFlow.ResumeLayout(false);
			sideFlow.PerformLayout();
			innerSplit.Panel1.ResumeLayout(false);
			innerSplit.Panel2.ResumeLayout(false);
			innerSplit.Panel2.PerformLayout();
			innerSplit.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)
				GridFour).EndInit();
			homeTab.ResumeLayout(false);
			homeTab.PerformLayout();
			mainMenu.ResumeLayout(false);
			mainMenu.PerformLayout();
			actionPanel.ResumeLayout(false);
			actionPanel.PerformLayout();
			innerPanelD.ResumeLayout(false);
			innerPanelD.PerformLayout();
			footerFlow.ResumeLayout(false);
			footerFlow.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
			}
		}
	}
}
