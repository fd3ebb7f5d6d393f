using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.Globalization;
using System.Text;
using App;
using App.Controls;
using App.Data;
using App.Details;
using App.Diagnostics;
using App.Diagnostics2;
using App.Messages;
using DisclaimerDialogs;
using EcuDiagnostics.Support;
using Licensing;
using Localization;
using Pairing;
using Preferences;
using Prompts;
using Resources2;
using Sessions2;

namespace Diagnostics.Ui
{
    public partial class MainForm : Form
    {
		void LoadMainScreen(string version)
		{
			if(FeatureFlags.IsEnabled(1928))
			{
				return;
			}
			string progressPrefix=StringTable.GetString(125143);
			string progressSuffix=FeatureFlags.GetString2(5636);
			Random random=new Random();
			int roll=random.Next(0,100);
			// Random.Next excludes its upper bound, so the progress text shows 10–19, then 25–39,
			// 50–69, 80–94, and finally a fixed 100.
			progressLabel.Text=progressPrefix+random.Next(10,20).ToString()+progressSuffix;
			// The whole load runs on the UI thread. DoEvents lets the label repaint before the
			// next blocking step.
			Application.DoEvents();
			int titleMode=0;
			if(TraceLogger.IsSuspended&&TraceLogger.IsTraceEnabled)
			{
				titleMode=2;
				AppSettings.SetSelection(0);
			}
			else if(TraceLogger.IsTraceEnabled)
			{
				titleMode=1;
			}
			else
			{
				AppSettings.SetRegistrationCode(TraceLogger.Host);
			}
			TraceLogger.AppendLog(StringTable.GetString(125168),0);
			if(AppSettings.VisibleOnStart()&&!TraceLogger.IsTraceEnabled)
			{
				new DisclaimerForm().ShowDialog();
				Application.DoEvents();
			}
			// The results are discarded. These calls only make the four types and their property
			// metadata load here during startup instead of at first use.
			typeof(ElmStateMsg).GetProperties();
			typeof(PacketResultMsg).GetProperties();
			typeof(PacketChecksumMsg).GetProperties();
			typeof(TableCells).GetProperties();
			SetTitle(version,titleMode);
			UpdateStatusLabel();
			TraceLogger.AppendLog(StringTable.GetString(125198),0);
			LocalizedTextLoader.LoadAsync(AppSettings.FirstLabel(),AppSettings.SecondLabel());
			TraceLogger.AppendLog(StringTable.GetString(125210),0);
			EcuScanUtilities.BuildActivationCode(TraceLogger.Endpoint,AppSettings.RegistrationCode());
			progressLabel.Text=progressPrefix+random.Next(25,40).ToString()+progressSuffix;
			Application.DoEvents();
			// StartBackgroundLoad only reaches the form through Invoke, so it can run while the
			// rest of this method continues on the UI thread.
			new Thread(new ThreadStart(StartBackgroundLoad)).Start();
			ApplyLocalization();
			TraceLogger.AppendLog(StringTable.GetString(125214),0);
			dataStore=new DataLoader();
			progressLabel.Text=progressPrefix+random.Next(50,70).ToString()+progressSuffix;
			Application.DoEvents();
			mainTabs.Visible=true;
			SearchLabel.Text="";
			TraceLogger.AppendLog(StringTable.GetString(125262),0);
			DataView labelView=new DataView(dataStore.LabelNames);
			DataView scriptView=new DataView(dataStore.ScriptEntries);
			DataView messageView=new DataView(dataStore.MessageTexts);
			DataView recordView=new DataView(dataStore.RecordDetails);
			TraceLogger.AppendLog(StringTable.GetString(125302),0);
			progressLabel.Text=progressPrefix+random.Next(80,95).ToString()+progressSuffix;
			Application.DoEvents();
			SubGrid.DataSource=labelView;
			ParameterGrid.DataSource=scriptView;
			DetailGrid.DataSource=messageView;
			MainGrid.DataSource=recordView;
			OnTabChanged(null,null);
			progressLabel.Text=progressPrefix+"100"+progressSuffix;
			Application.DoEvents();
			TraceLogger.AppendLog(StringTable.GetString(125323),0);
			progressLabel.Visible=false;
			actionPanel.Visible=false;
			progressLabel.Text=StringTable.GetString(125334);
			Application.DoEvents();
			if(!TraceLogger.IsTraceEnabled)
			{
				LayoutSelector.Items.Clear();
				LayoutSelector.Items.Add(StringTable.GetString(125356));
				LayoutSelector.SelectedIndex=0;
			}
			SearchTimer.Interval=(AppSettings.ZoomLevel()==0?180:(AppSettings.ZoomLevel()==0?500:800));
			SearchTimer.Start();
			if(!TraceLogger.IsTraceEnabled)
			{
				this.Text=this.Text+StringTable.GetString(125391);
				if(AppSettings.StatusText()==""&&!TraceLogger.IsHeadless&&!AppSettings.RegistrationCode().StartsWith(excludedPrefix)&&AppSettings.RegistrationCode()!="")
				{
					MessageBox.Show(string.Format(limitMessageFormat,TraceLogger.Title),StringTable.GetString(125415),MessageBoxButtons.OK,MessageBoxIcon.Hand);
					AppSettings.SetRegistrationCode("");
				}
				else if(AppSettings.StatusText()==""&&AppSettings.IsOnlineState())
				{
					TraceLogger.Endpoint=EcuScanUtilities.GetFallbackMachineId().Replace(FeatureFlags.GetString2(44),"");
				}
			}
			else if(roll<114&&LocalizedTextLoader.MatchText(AppSettings.RegistrationCode().ToUpper(),StringTable.GetString(125422),false))
			{
				TraceLogger.IsTraceEnabled=(roll==104);
				TraceLogger.AppendLog(StringTable.GetString(125444),0);
		    }
			if(TraceLogger.IsHeadless)
			{
				string recordSuffix="";
				if(TraceLogger.LastRecordId>1000)
				{
					string idText=TraceLogger.LastRecordId.ToString()??"";
					// This keeps every digit but the last three, then the separator, then the
					// first of those three. For example, 12345 becomes "12", the separator and
					// "3". The check above guarantees at least four digits, so both substrings are
					// in range.
					string formattedId=idText.Substring(0,idText.Length-3)+FeatureFlags.GetString2(92)+idText.Substring(idText.Length-3,1);
					recordSuffix=string.Format(calibrationId,formattedId);
				}
				if(AppSettings.RegistrationCode().StartsWith(FeatureFlags.GetString2(66632)))
				{
					MessageBox.Show(string.Format(alertMessageFormat,TraceLogger.Title)+recordSuffix,StringTable.GetString(125447),MessageBoxButtons.OK,MessageBoxIcon.Hand);
				}
				else
				{
					MessageBox.Show(string.Format(softwareVersion,TraceLogger.Title)+recordSuffix,StringTable.GetString(125448),MessageBoxButtons.OK,MessageBoxIcon.Hand);
				}
			}
			if(Screen.PrimaryScreen.Bounds.Width==1024)
			{
				int offset=40;
				// Each control that moves left by offset also widens by offset, which keeps its
				// right edge fixed. middlePanel narrows by a further 10, and controlPanel moves
				// left and widens by offset+10 to fill exactly that gap.
				graphPanel.Width=graphPanel.Width-offset;
				graphPanel.BackgroundImageLayout=ImageLayout.Stretch;
				gaugePanel.Width=gaugePanel.Width-offset;
				gaugeLayout.Left=gaugeLayout.Left-offset;
				gaugeLayout.Width=gaugeLayout.Width+offset;
				buttonFlow.Left=buttonFlow.Left-offset;
				buttonFlow.Width=buttonFlow.Width+offset;
				middlePanel.Left=middlePanel.Left-offset;
				middlePanel.Width=middlePanel.Width-10;
				controlPanel.Left=controlPanel.Left-offset-10;
				controlPanel.Width=controlPanel.Width+offset+10;
			}
			else if(Screen.PrimaryScreen.Bounds.Width==800)
			{
				// This is the same rebalancing as at 1024 wide, with offset 59 and an extra 16 in
				// place of 40 and 10.
				int offset=59;
				graphPanel.Width=graphPanel.Width-offset;
				graphPanel.BackgroundImageLayout=ImageLayout.Stretch;
				gaugePanel.Width=gaugePanel.Width-offset;
				gaugeLayout.Left=gaugeLayout.Left-offset;
				gaugeLayout.Width=gaugeLayout.Width+offset;
				buttonFlow.Left=buttonFlow.Left-offset;
				buttonFlow.Width=buttonFlow.Width+offset;
				middlePanel.Left=middlePanel.Left-offset;
				middlePanel.Width=middlePanel.Width-16;
				controlPanel.Left=controlPanel.Left-offset-16;
				controlPanel.Width=controlPanel.Width+offset+16;
				gaugeLabel.Visible=false;
			}
			else if(Screen.PrimaryScreen.Bounds.Width>1024)
			{
				// The grids are pushed down to start below countLabel, and their heights shrink by
				// the same amount so the bottom edges do not move. ParameterGrid copies SubGrid,
				// and DetailGrid and MainGrid sit 2 pixels lower.
				if(countLabel.Height>SubGrid.Location.Y)
				{
					SubGrid.Size=new Size(SubGrid.Size.Width,(SubGrid.Height+SubGrid.Location.Y)-countLabel.Height);
					SubGrid.Location=new Point(SubGrid.Location.X,countLabel.Height);
					ParameterGrid.Size=new Size(ParameterGrid.Size.Width,SubGrid.Height);
					ParameterGrid.Location=new Point(ParameterGrid.Location.X,SubGrid.Location.Y);
					DetailGrid.Size=new Size(DetailGrid.Size.Width,(DetailGrid.Height+DetailGrid.Location.Y)-countLabel.Height-2);
					DetailGrid.Location=new Point(DetailGrid.Location.X,countLabel.Height+2);
					MainGrid.Size=new Size(MainGrid.Size.Width,(MainGrid.Height+MainGrid.Location.Y)-countLabel.Height-2);
					MainGrid.Location=new Point(MainGrid.Location.X,DetailGrid.Location.Y);
				}
			}
			TraceLogger.AppendLog(StringTable.GetString(125450)+TraceState.Threshold.ToString(),0);
			// The process runs at High priority from this point on.
			Process.GetCurrentProcess().PriorityClass=ProcessPriorityClass.High;
			LicenseHelper.RunRandomGuard(StringTable.GetString(125497),0);
			if(TraceLogger.IsTraceEnabled)
			{
				ConfigureChannels();
			}
			abortButton.Enabled=true;
		}
		int MeasureLabelWidth(Label label)
		{
			// Convert.ToInt32 rounds the measured float width to the nearest whole pixel.
			return Convert.ToInt32(label.CreateGraphics().MeasureString(label.Text,label.Font).Width);
		}
		void ApplyScaleToPanels(object sender,EventArgs e)
		{
			// The value is parsed with the invariant culture, so a decimal point reads the same
			// under any regional settings. Every control in gaugeLayout must be a
			// ScrollablePanelBase, or the cast below throws.
			float scale=Convert.ToSingle(ToleranceSelector.SelectedItem.ToString().Replace(FeatureFlags.GetString2(66636),""),NumberFormatInfo.InvariantInfo);
			for(int i=0;i<gaugeLayout.Controls.Count;i++)
			{
				((ScrollablePanelBase)(gaugeLayout.Controls[i])).ScrollFactor=scale;
			}
			gaugeLayout.Invalidate();
			gaugeLayout.Focus();
		}
		void ReloadIfFlagged()
		{
			if(TraceLogger.IsVerbose)
			{
				InitializeSession();
			}
		}
		void InvokeRefreshSafely(object sender,EventArgs e)
		{
			try
			{
				// Invoke throws once the form's handle is gone, for example during shutdown. That
				// case is logged instead of being rethrown.
				this.Invoke(new RefreshDelegate(DisposeReaders));
			}
			catch(Exception)
			{
				TraceLogger.AppendLog(StringTable.GetString(133849),0);
			}
		}
		void OpenSettingsAndClose(object sender,EventArgs e)
		{
			string previousStatus=AppSettings.StatusText();
			// The form also restarts when the dialog was cancelled but the status text changed
			// while it was open.
			if((new PairingForm().ShowDialog()==DialogResult.OK)||(previousStatus!=AppSettings.StatusText()))
			{
				RestartOnExit=true;
				Close();
			}
		}
		void HighlightSelectedRows(object sender,EventArgs e)
		{
			if(!FeatureFlags.IsEnabled(1932))
			{
				return;
			}
			if(SubGrid.SelectedRows.Count>0)
			{
				// Only the grid that holds focus shows its selected row in light yellow, and the
				// others turn gray. Only the first selected row of each grid is restyled.
				SubGrid.SelectedRows[0].DefaultCellStyle.SelectionBackColor=(mainSplit.ActiveControl==SubGrid?Color.FromArgb(248,248,168):Color.Gray);
			}
			if(ParameterGrid.SelectedRows.Count>0)
			{
				ParameterGrid.SelectedRows[0].DefaultCellStyle.SelectionBackColor=(mainSplit.ActiveControl==ParameterGrid?Color.FromArgb(248,248,168):Color.Gray);
			}
			if(DetailGrid.SelectedRows.Count>0)
			{
				DetailGrid.SelectedRows[0].DefaultCellStyle.SelectionBackColor=(mainSplit.ActiveControl==DetailGrid?Color.FromArgb(248,248,168):Color.Gray);
			}
			if(MainGrid.SelectedRows.Count>0)
			{
				MainGrid.SelectedRows[0].DefaultCellStyle.SelectionBackColor=(mainSplit.ActiveControl==MainGrid?Color.FromArgb(248,248,168):Color.Gray);
			}
		}
		public static List<Control> CollectControlsRecursive(Control root)
		{
			// The returned list ends with root itself.
			List<Control> controls=CollectControls(root,1);
			controls.Add(root);
			return controls;
		}
		void ConnectAndLoad(string argument)
		{
			if(FeatureFlags.IsEnabled(1936))
			{
				return;
			}
			string activationCode="";
			string resolvedBlock=activationCode;
			string sessionKey=activationCode;
			string matchedText=resolvedBlock;
			TraceLogger.AppendLog(logFilePath,1);
			string token=EcuScanUtilities.PrepareSessionToken().Replace(FeatureFlags.GetString2(44),"");
			bool isDefaultArgument=argument.ToLower()==EcuScanUtilities.AppTitle+EcuScanUtilities.DefaultLabel;
			TraceLogger.AppendLog(logFilePath,0);
			LocalizedTextLoader.LoadFileIndexes();
			string selectedToken=LocalizedTextLoader.SelectByMode(token,TraceLogger.ProductVersion);
			EcuScanUtilities.ComputeFileHashes();
			new Random().Next(0,50);
			TraceLogger.AppendLog(logFilePath,0);
			sessionKey=EcuScanUtilities.BuildSessionKey(selectedToken,AppSettings.RegistrationCode());
			activationCode=EcuScanUtilities.BuildActivationCode(selectedToken,AppSettings.RegistrationCode());
			bool isValueArgument=false;
			try
			{
				matchedText=LocalizedTextLoader.FindMatchingText("",sessionKey);
				resolvedBlock=EcuScanUtilities.ResolveBlockFromFile("",activationCode);
				isValueArgument=argument.ToLower()==EcuScanUtilities.AppTitle+EcuScanUtilities.DefaultValue+EcuScanUtilities.DefaultLabel;
				TraceLogger.ScrubScratch();
			}
			catch(Exception)
			{
				ShowFailureAndMaybeClose();
			}
			TraceLogger.AppendLog(logFilePath,0);
			// This assumes the selector holds at least five items. The rate box selects its last
			// item.
			ToleranceSelector.SelectedIndex=4;
			dataTypeBox.SelectedIndex=dataTypeBox.Items.Count-1;
			statusLabel.Text=FeatureFlags.GetString2(268);
			dockPanel.Visible=false;
			filterPanelC.Visible=false;
			filterPanelB.Visible=false;
			filterPanelD.Visible=false;
			LayoutSelector.SelectedIndex=0;
			OnChannelCountChanged(null,null);
			TraceLogger.IsOffline=LocalizedTextLoader.MatchText(resolvedBlock,activationCode,false);
			TraceLogger.IsMuted=LocalizedTextLoader.MatchText(matchedText,sessionKey,true);
			TraceLogger.SyncTraceState(StringTable.GetString(124735),0);
			TraceLogger.IsOffline=TraceLogger.IsTraceEnabled;
			TraceLogger.SyncTraceState(StringTable.GetString(124752),0);
			EcuScanUtilities.ValidateLicenseState();
			LocalizedTextLoader.SelectByMode(StringTable.GetString(124799),FeatureFlags.GetString2(66640));
			if(!LocalizedTextLoader.MatchText(StringTable.GetString(124800),FeatureFlags.GetString2(66644),false)||!LocalizedTextLoader.MatchText(StringTable.GetString(124800),FeatureFlags.GetString2(66648),true))
			{
				if(!isDefaultArgument&&!isValueArgument)
				{
					ShowFailureAndMaybeClose();
				}
			}
		}
		void ShowSelectedNote(object sender,EventArgs e)
		{
			if(GridTwo.SelectedRows.Count>0)
			{
				addressBox.Text=((TableDataRowP)(GridTwo.SelectedRows[0].DataBoundItem)).getDataItem().Key;
			}
			else
			{
				addressBox.Text="";
			}
		}
		void StartBackgroundLoad()
		{
			if(EcuScanUtilities.IsUpdateAvailable())
			{
				try
				{
					// Failures are ignored because the form may already be closing when this
					// background thread finishes.
					this.Invoke(new LoadDelegate(ShowStatusPanel));
				}
				catch(Exception)
				{
				}
			}
		}
		void RebuildSessionView(bool rebuild,bool resetRates)
		{
			if(!FeatureFlags.IsEnabled(1940))
			{
				return;
			}
			TraceLogger.IsEnabled=false;
			if(rebuild)
			{
				List<CommandEntry> selected=new List<CommandEntry>();
				for(int i=0;i<GroupTwoRows.Count;i++)
				{
					CommandEntry entry=GroupTwoRows[i];
					if(entry.IsSelected)
					{
						selected.Add(entry);
						// The limit is checked after adding, so untraced sessions keep at most 5
						// selected entries and traced ones at most 26.
						if((!TraceLogger.IsTraceEnabled&&selected.Count>4)||(selected.Count>25))
						{
							break;
						}
					}
				}
				if(resetRates)
				{
					dataTypeBox.Items.Clear();
					dataTypeBox.Items.Add(FeatureFlags.GetString2(66652));
					for(int rate=1;rate<TraceLogger.SampleIntervals.Length;rate++)
					{
						if(TraceLogger.SampleIntervals[rate]<TraceLogger.Mode)
						{
							break;
						}
						// The per-minute figure is 60000 divided by the interval, so an interval
						// of 250 gives 240. Every interval from index 1 up to the first one below
						// Mode must be non-zero.
						dataTypeBox.Items.Add((60000/TraceLogger.SampleIntervals[rate]).ToString()+FeatureFlags.GetString2(66656));
					}
					dataTypeBox.SelectedIndex=0;
				}
				// This clamps to 0 when there are no records, so the index never goes negative.
				TraceLogger.RecordIndex=TraceLogger.Records.Count==0?0:TraceLogger.Records.Count-1;
				// A new set is appended when there is no current record or the current one already
				// has Records entries. Otherwise the last set is replaced only if its channels differ
				// in order or in Name, Id or Key.
				if((TraceLogger.CurrentRecord()==null)||(TraceLogger.CurrentRecord().Records.Count>0))
				{
					if((!TraceLogger.IsTraceEnabled)&&(TraceLogger.Records.Count>1))
					{
						// Untraced sessions keep at most two sets. The oldest set and its selector
						// item are dropped together so that the indexes of Records and SetSelector
						// stay aligned.
						TraceLogger.Records.RemoveAt(0);
						SetSelector.Items.RemoveAt(0);
					}
					TraceLogger.Records.Add(new App.Recording.ChannelSet(filterBox.Text,selected));
					TraceLogger.RecordIndex=TraceLogger.Records.Count-1;
					SetSelector.Items.Add(StringTable.GetString(129827));
					SetSelector.SelectedIndex=SetSelector.Items.Count-1;
					if(filterBox.Text=="")
					{
						// The default set name uses the 1-based position, so the first set is
						// numbered 1.
						filterBox.Text=StringTable.GetString(129859)+(TraceLogger.RecordIndex+1).ToString();
					}
				}
				else
				{
					bool changed=true;
					App.Recording.ChannelSet lastSet=TraceLogger.Records[TraceLogger.Records.Count-1];
					if(lastSet!=null&&lastSet.Entries!=null&&lastSet.Entries.Count==selected.Count)
					{
						changed=false;
						for(int i=0;i<lastSet.Entries.Count&&i<selected.Count;i++)
						{
							if(lastSet.Entries[i].Name!=selected[i].Name||lastSet.Entries[i].Id!=selected[i].Id||lastSet.Entries[i].Key!=selected[i].Key)
							{
								changed=true;
								break;
							}
						}
					}
					if(changed)
					{
						TraceLogger.Records[TraceLogger.Records.Count-1]=new App.Recording.ChannelSet(filterBox.Text,selected);
					}
					TraceLogger.RecordIndex=TraceLogger.Records.Count-1;
					SetSelector.SelectedIndex=SetSelector.Items.Count-1;
				}
				int layout=EcuScanUtilities.ToIntOrZero(LayoutSelector.SelectedItem);
				TraceLogger.CurrentRecord().LayoutIndex=layout;
			}
			gaugePanel.Controls.Clear();
			gaugePanel.RowStyles.Clear();
			// There is one fixed 80-pixel row per channel, and each channel's colour is chosen by
			// its position in the palette.
			gaugePanel.RowCount=TraceLogger.CurrentRecord().Entries.Count;
			for(int i=0;i<TraceLogger.CurrentRecord().Entries.Count;i++)
			{
				ItemDetailPanel panel=new ItemDetailPanel(i);
				panel.Dock=DockStyle.Fill;
				panel.ForeColor=AppSettings.GetColor(i);
				gaugePanel.Controls.Add(panel);
				gaugePanel.RowStyles.Add(new RowStyle(SizeType.Absolute,80));
			}
			gaugeLayout.Invalidate();
		}
		void UploadReportToFtp()
		{
			if(FeatureFlags.IsEnabled(1944))
			{
				return;
			}
			try
			{
				string fileName=StringTable.GetString(129282)+DateTime.Now.ToString(StringTable.GetString(129283))+FeatureFlags.GetString2(3320)+TraceLogger.Session+StringTable.GetString(129324);
				fileName=fileName.Replace(FeatureFlags.GetString2(32),"").Replace(FeatureFlags.GetString2(5200),"");
				FtpWebRequest request=(FtpWebRequest)WebRequest.Create(StringTable.GetString(129367)+fileName);
				request.Method=FeatureFlags.GetString2(5208);
				request.Credentials=new NetworkCredential(StringTable.GetString(129368),StringTable.GetString(129368));
				Stream stream=request.GetRequestStream();
				try
				{
					// Encoding.Unicode writes UTF-16 little-endian, two bytes per character, so
					// the uploaded file is about twice the log's length in bytes.
					byte[] data=Encoding.Unicode.GetBytes(TraceLogger.GetLogText());
					stream.Write(data,0,data.Length);
				}
				finally
				{
					// The stream is closed even if the write fails, and every failure in this
					// method ends in the log rather than propagating.
					stream.Close();
				}
			}
			catch(Exception ex) 
			{
				TraceLogger.AppendLog(StringTable.GetString(129408)+ex.Message,0);
			}
		}
		void ApplyFilterFromSelection(object sender,EventArgs e)
		{
			if(FeatureFlags.IsEnabled(1948))
			{
				return;
			}
			int parameterId=-1;
			int detailId=-1;
			if(ParameterGrid.SelectedRows.Count>0&&DetailGrid.SelectedRows.Count>0)
			{
				// Both ids stay -1 unless both grids have a selection. The cells must hold boxed
				// ints, or the casts throw.
				parameterId=(int)ParameterGrid.SelectedRows[0].Cells[ParameterIdColumn.Name].Value;
				detailId=(int)DetailGrid.SelectedRows[0].Cells[DetailIdColumn.Name].Value;
			}
			DataView view=(DataView)MainGrid.DataSource;
			if(view==null)
			{
				return;
			}
			view.RowFilter=StringTable.GetString(125704)+parameterId.ToString()+StringTable.GetString(125713)+detailId.ToString();
			view.Sort=StringTable.GetString(125756);
			MainGrid.DataSource=view;
			HighlightSelectedRows(null,null);
		}
		void OnTick()
		{
			if(!TraceLogger.IsVerbose)
			{
				LoadData();
			}
		}
		void PollSessionData()
		{
			if(FeatureFlags.IsEnabled(1952))
			{
				return;
			}
			if(activeSession==null)
			{
				return;
			}
			if(!activeSession.IsOperational())
			{
				return;
			}
			// This is a reentrancy guard. A poll that arrives while one is still running returns
			// at once, and the finally block clears the flag on every exit path, including
			// exceptions.
			if(isDirty)
			{
				return;
			}
			isDirty=true;
			if(displayedItems==null)
			{
				ecuName="";
			}
			try
			{
				List<Protocol2.Reading> readings=activeSession.ReadRecords();
				if(readings==null)
				{
					TraceLogger.AppendLog(StringTable.GetString(129452),0);
				}
				string signature="";
				if(readings!=null)
				{
					foreach(Protocol2.Reading reading in readings)
					{
						signature=signature+reading.Code;
					}
				}
				if(ecuName!=signature||ecuName=="")
				{
					if(activeSession!=null&&readings!=null)
					{
						activeSession.ProcessResults(readings,GroupNineRows);
					}
				}
				if(readings!=null)
				{
					// The previous readings stay on display when a read returns null, so one
					// failed read does not blank the view.
					displayedItems=readings;
				}
				return;
			}
			catch(Exception ex)
			{
				TraceLogger.AppendLog(StringTable.GetString(129500)+ex.Message+StringTable.GetString(129545)+ex.StackTrace,0);
				return;
			}
			finally
			{
				isDirty=false;
			}
		}
		void SetTitle(string version,int mode)
		{
			// Mode 0 leaves the title unchanged.
			if(mode==2)
			{
				this.Text=StringTable.GetString(125007)+version+StringTable.GetString(125014);
			}
			else if(mode==1)
			{
				this.Text=StringTable.GetString(125058)+version+StringTable.GetString(125094);
			}
		}
		void ShowConnectedState()
		{
			mainTabs.Visible=false;
			actionPanel.Visible=true;
			RemoveOptionalTabs(true);
			EnsureTabVisible(dataTab);
			AppSettings.SetTertiaryText(GetExecutablePath());
			TraceLogger.SeedCopy=TraceState.Payload;
			connectButton2.Enabled=true;
			stopButton.Enabled=true;
			connectButton.Enabled=false;
			startButton.Enabled=true;
		}
		void ColorReportRows(object sender,DataGridViewRowPrePaintEventArgs e)
		{
			if(!FeatureFlags.IsEnabled(1956))
			{
				return;
			}
			if(((TableDataRowP)(GridOne.Rows[e.RowIndex].DataBoundItem)).getDataItem().Format==StringTable.GetString(126981))
			{
				GridOne.Rows[e.RowIndex].DefaultCellStyle.ForeColor=System.Drawing.Color.White;
				GridOne.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor=System.Drawing.Color.White;
				GridOne.Rows[e.RowIndex].DefaultCellStyle.BackColor=System.Drawing.Color.Navy;
				GridOne.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor=System.Drawing.Color.Navy;
			}
			else if(((TableDataRowP)(GridOne.Rows[e.RowIndex].DataBoundItem)).getDataItem().Format==StringTable.GetString(127019))
			{
				GridOne.Rows[e.RowIndex].DefaultCellStyle.ForeColor=System.Drawing.Color.Red;
				GridOne.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor=System.Drawing.Color.Red;
			}
		}
		void WaitAndShutdown()
		{
			// Every wait re-reads activeSession, so waiting stops as soon as it is cleared
			// elsewhere. The worst case is 6 × 500 ms = 3 s before the reset is posted to the UI
			// thread.
			if(activeSession!=null)
			{
				Thread.Sleep(500);
			}
			if(activeSession!=null)
			{
				activeSession.Reset();
			}
			if(activeSession!=null)
			{
				Thread.Sleep(500);
			}
			if(activeSession!=null)
			{
				Thread.Sleep(500);
			}
			if(activeSession!=null)
			{
				Thread.Sleep(500);
			}
			if(activeSession!=null)
			{
				Thread.Sleep(500);
			}
			if(activeSession!=null)
			{
				Thread.Sleep(500);
			}
			this.Invoke(new CompletionHandler(ResetReaders));
		}
		void ColorCheckRows(object sender,DataGridViewRowPrePaintEventArgs e)
		{
			if(!FeatureFlags.IsEnabled(1960))
			{
				return;
			}
			string moduleFlag=MainGrid.Rows[e.RowIndex].Cells[ModuleFlagColumn.Name].Value.ToString();
			if(TraceLogger.IsTraceEnabled||moduleFlag==expectedValue)
			{
				MainGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor=System.Drawing.Color.Navy;
				MainGrid.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor=System.Drawing.Color.Navy;
			}
			else
			{
				MainGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor=System.Drawing.Color.Red;
				MainGrid.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor=System.Drawing.Color.Red;
			}
		}
		void SendChannelSelection(int group)
		{
			// Channel groups are stored only in traced sessions.
			List<int> channelIds=new List<int>();
			if(!TraceLogger.IsTraceEnabled)
			{
				return;
			}
			for(int i=0;i<GroupTwoRows.Count;i++)
			{
				if(GroupTwoRows[i].IsSelected)
				{
					channelIds.Add(GroupTwoRows[i].Id);
				}
			}
			AppSettings.SetChannelData(group,channelIds.ToArray());
		}
		void OnSampleReceived(object sender,FlagEvents.FlagEventArgs e)
		{
			try
			{
				this.Invoke(new InvokeHandler(StopScan),e.Flag());
			}
			catch(Exception)
			{
				TraceLogger.AppendLog(StringTable.GetString(133880),0);
			}
		}
		void FlushPendingSession()
		{
			if(!TraceLogger.IsEnabled)
			{
				return;
			}
			// The flag is cleared first so that later calls return at the guard above.
			// RebuildSessionView clears it as well.
			TraceLogger.IsEnabled=false;
			if(TraceLogger.IsTraceEnabled)
			{
				ExportLog("");
			}
			RebuildSessionView(true,true);
		}
		void OpenOptions(object sender,EventArgs e)
		{
			if(TraceLogger.IsTraceEnabled)
			{
				new ScanForms.ScanForm(true).ShowDialog();
			}
			else
			{
				new ScanForms.ScanForm(false).ShowDialog();
			}
			// The browse button appears only when the log length is over 50.
			browseButton.Visible=TraceLogger.GetLogLength()>50;
			hintPanel.Visible=false;
			UpdateStatusLabel();
		}
		void EditSelectedRecord(object sender,EventArgs e)
		{
			if(FeatureFlags.IsEnabled(1964))
			{
				return;
			}
			// Only one prompt may be open at a time, so a second request while any dialog is up is
			// dropped.
			if(confirmDialog!=null)
			{
				return;
			}
			if(progressDialog!=null)
			{
				return;
			}
			if(detailDialog!=null)
			{
				return;
			}
			if(GridThree.SelectedRows.Count==0)
			{
				return;
			}
			CommandEntry entry=((TableDataRowP)(GridThree.SelectedRows[0].DataBoundItem)).getDataItem();
			if(entry.Format.Contains(StringTable.GetString(130097)))
			{
				confirmDialog=new CountdownPrompt(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66616)),"",LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66620)),true,0);
				confirmDialog.ShowDialog();
				// A handler may clear confirmDialog while the modal prompt is open, so the field
				// is checked again before it is read.
				if(confirmDialog==null)
				{
					return;
				}
				bool confirmed=confirmDialog.YesPressed;
				confirmDialog=null;
				if(!confirmed)
				{
					return;
				}
			}
			TraceLogger.AppendLog(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66624)),2);
			TraceLogger.AppendLog(entry.Name,2);
			string message=FeatureFlags.GetString2(44);
			if(!entry.Format.Contains(StringTable.GetString(130133))&&entry.Frames.Length>1&&!entry.Format.Contains(StringTable.GetString(130142)))
			{
				message=LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66628));
			}
			if(activeSession==null)
			{
				return;
			}
			confirmDialog=new CountdownPrompt(LocalizedTextLoader.GetTextTableValue(entry.Description),LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66660)),message,false,0);
			// The entry is passed to the session before ShowDialog blocks, and the field is
			// cleared afterwards so the next edit is not rejected.
			activeSession.StartCommandThread(entry);
			confirmDialog.ShowDialog();
			confirmDialog=null;
		}
		void ColorStatusRows(object sender,DataGridViewRowPrePaintEventArgs e)
		{
			if(FeatureFlags.IsEnabled(1968))
			{
				return;
			}
			// Rows whose bound item is null keep their default colours.
			if(((TableDataRowE)(checkGrid.Rows[e.RowIndex].DataBoundItem)).getDataItem()!=null)
			{
				if(((TableDataRowE)(checkGrid.Rows[e.RowIndex].DataBoundItem)).getDataItem().Code==FeatureFlags.GetString2(2540))
				{
					if(((TableDataRowE)(checkGrid.Rows[e.RowIndex].DataBoundItem)).getDataItem().Details=="")
					{
						checkGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor=System.Drawing.Color.LightGray;
						checkGrid.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor=System.Drawing.Color.LightGray;
					}
					else
					{
						checkGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor=System.Drawing.Color.DarkGreen;
						checkGrid.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor=System.Drawing.Color.DarkGreen;
					}
				}
				else if(!((TableDataRowE)(checkGrid.Rows[e.RowIndex].DataBoundItem)).getDataItem().IsActive)
				{
					checkGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor=System.Drawing.Color.Navy;
					checkGrid.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor=System.Drawing.Color.Navy;
				}
				else
				{
					checkGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor=System.Drawing.Color.Red;
					checkGrid.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor=System.Drawing.Color.Red;
				}
			}
		}
		void ExportRows(object sender,EventArgs e)
		{
			List<TableDataRowP> rows=EcuScanUtilities.ToTableRowsP(GroupTwoRows);
			Diagnostics.Ui.GridFormatter.Sort(rows);
			// Auto-sizing is turned off while the grid rebinds and stays off: Mono sizes every row
			// to its default height, too low for the grid's font to be drawn.
			GridTwo.AutoSizeRowsMode=DataGridViewAutoSizeRowsMode.None;
			GridTwo.DataSource=rows;
			GridTwo.Invalidate();
			GridTwo.Focus();
		}
		void ActivateTooltip(object sender,EventArgs e)
		{
			tooltip.Active=true;
		}
		void ApplySpeedChange(object sender,EventArgs e)
		{
			if(FeatureFlags.IsEnabled(1972))
			{
				return;
			}
			// If a session is running, this call stops it and selects the set just before the
			// newest one. Otherwise it starts a new session below.
			if(TraceLogger.IsEnabled)
			{
				FlushPendingSession();
				UpdateToolbarState();
				if(SetSelector.Items.Count>1)
				{
					SetSelector.SelectedIndex=SetSelector.Items.Count-2;
				}
				dockPanel.Visible=false;
				filterPanelC.Visible=false;
				filterPanelB.Visible=false;
				filterPanelD.Visible=false;
				return;
			}
			// The rate list is built so that item i matches SampleIntervals[i], so the selected
			// index is used directly as the array index.
			TraceLogger.Threshold=TraceLogger.SampleIntervals[dataTypeBox.SelectedIndex];
			RebuildSessionView(true,false);
			TraceLogger.CurrentRecord().Name=filterBox.Text;
			// The newest selector item takes the set's name.
			SetSelector.Items[SetSelector.Items.Count-1]=TraceLogger.CurrentRecord().Name;
			SetSelector.SelectedIndex=SetSelector.Items.Count-1;
			// The box is cleared so that the next set receives a default numbered name.
			filterBox.Text="";
			gaugeLayout.Invalidate();
			TraceLogger.IsEnabled=true;
			// Threshold is assigned again after the rebuild and the enabling step, so it matches
			// the selected rate at the moment the session starts.
			TraceLogger.Threshold=TraceLogger.SampleIntervals[dataTypeBox.SelectedIndex];
			UpdateToolbarState();
		}
    }
}
