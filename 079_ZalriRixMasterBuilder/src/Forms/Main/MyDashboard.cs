/*
 * Hosts a two-column dashboard of panel controls: it builds the panels from the user's saved
 * layout rows or from a default set, lets the user drag panels by their title bars, add, remove,
 * refresh, print and copy them, and offers to save the layout on close. Each panel exists twice,
 * as a control in _dashboardPanels and as a DashboardPanelItem in
 * DashboardPanelManager.DefInstance, joined by PanelGUID equal to DashboardDefaultReference, so
 * most methods must update both. Positions come from COLUMNZEROLEFTBORDER, _column1Left (derived
 * from the widest column-0 panel), _TopPanelsTopBuffer and PANELVERTICALPBORDER, and panels in a
 * column are numbered by LocationID from 0. A drag runs TitleMouseDown, then
 * MyDashboard_MouseMove, then MyDashboard_Paint, which picks the drop slot and draws the insertion
 * line, then MyDashboard_MouseUp, which calls ShufflePanels. Scrolling moves every panel by a
 * pixel amount scaled from a 0–100 scroll-bar range to the virtual content size.
 */
#region Imports

using System;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels;
using ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.AP;
using ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.AR;
using ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.GL;
using ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.Reporting.CodedReports;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using Timer = System.Windows.Forms.Timer;
#endregion Imports

namespace ZalriRix.MasterBuilder.Forms.Main
{

	public class MyDashboard : VbxForm
{
	
	
#region Upgrade Support 
		/// <summary>
		/// Lazily created shared instance handed out by DefInstance; it is replaced whenever it is
		/// null or has been disposed.
		/// </summary>
		private static MyDashboard m_DefInstance; 
		/// <summary>
		/// True only while the DefInstance getter runs the constructor, so the constructor knows to
		/// register itself as the shared instance.
		/// </summary>
		private static bool m_InitializingDefInstance; 
		/// <summary>
		/// Returns the shared dashboard, creating a new one when there is none or the previous one
		/// was disposed, so a closed dashboard is never handed back to a caller.
		/// </summary>
		public static MyDashboard DefInstance
		{ 
			get 
			{ 
				if (m_DefInstance == null || m_DefInstance.IsDisposed) 
				{ 
					m_InitializingDefInstance = true; 
					m_DefInstance = new MyDashboard(); 
					m_InitializingDefInstance = false; 
					m_DefInstance.mHasDefInstance = true; 
				} 
				return m_DefInstance; 
			} 			 
			// Assigning null lets the next get build a fresh form.
			set 
			{ 
				m_DefInstance = value; 
			} 
		} 
#endregion
#region Constants

#endregion

#region Variables

		/// <summary>
		/// Panel controls on the form in the order they were added; each matches one
		/// DashboardPanelItem in the manager by PanelGUID. Refresh, print, stop-query and lookup
		/// loops walk this list.
		/// </summary>
		private List<IDashboard> _dashboardPanels = new List<IDashboard>();
		/// <summary>
		/// Default references of panels removed in this session; SaveDashboardLayout deletes their
		/// dshdft and dshprf rows. It is cleared only when layout changes are cancelled.
		/// </summary>
		private List<string> _panelsToRemove = new List<string>();
	//THIS IS THE AMOUNT THAT THE LEFT OF COLUMN 0 IS OFFSET FROM THE LEFT BORDER
		//	WHICH IS AFFECTED BY SCALING
		private int _column1Left = -1000;

		//THIS CONSTANT IS THE AMOUNT PIXELS ADJUSTED LEFT FROM THE LEFT BORDER OF COLUMN 0
		//	WHICH IS AFFECTED BY SCALING
		private int COLUMNZEROLEFTBORDER = (int)(15 * GlobalConstants.dpiFactor);

		//THIS CONSTANT IS THE AMOUNT PIXELS ADJUSTED RIGHT FROM RIGHT EDGE OF THE WIDEST PANEL
		//	IN COLUMN 0, WHERE COLUMN 1 BEGINS.  IT IS AFFECTED BY SCALING
		private int COLUMNZERORIGHTBORDER = (int)(25 * GlobalConstants.dpiFactor);

		//THIS CONSTANT IS THE AMOUNT OF SPACE BETWEEN PANELS IN THE VERTICAL, WHICH IS AFFECTED BY 
		//	SCALING
		private int PANELVERTICALPBORDER = (int)(10 * GlobalConstants.dpiFactor);
		
		/// <summary>
		/// Command toolbar; ConfigureToolBar cuts it down to refresh and print, and its height is
		/// part of _TopPanelsTopBuffer.
		/// </summary>
		public MBToolBar mbToolBar1;

		/// <summary>
		/// Set when a title bar is pressed and cleared on mouse up; while it is set, Paint shades
		/// the current panel dark gray and the other panels stay light gray.
		/// </summary>
		private bool _IsHighlightingPanel;
		/// <summary>
		/// Becomes true on the first accepted mouse move after a title press; it tells Paint to
		/// draw drop feedback and MouseUp to apply the move.
		/// </summary>
		private bool _IsMovingPanel;
		/// <summary>
		/// Where the dragged control's top-left should be, computed in MyDashboard_MouseMove as
		/// pointer position minus press offset; Paint moves the control there and tests it against
		/// column and panel edges.
		/// </summary>
		private int _movedPanelLocationX;
		private int _movedPanelLocationY;

		/// <summary>
		/// Pointer position within the panel title reported by TitleMouseDown; subtracting it keeps
		/// the grab point under the pointer during the drag.
		/// </summary>
		private int _originalMouseDownX;
		private int _originalMouseDownY;

		/// <summary>
		/// Last pointer position accepted by MyDashboard_MouseMove; repeats are ignored, and Paint
		/// uses it to find the nearest panel and to auto-scroll near the bottom edge.
		/// </summary>
		private Point _mouseLocation;

		/// <summary>
		/// Control counterpart of DashboardPanelManager.DefInstance.CurrentPanel, resolved by
		/// SetCurrentPanel; MouseUp sets it back to null, and Paint returns early while it is null.
		/// </summary>
		private IDashboard CurrentPanel;
		/// <summary>
		/// Top-left of the slot Paint chose for the dragged panel; Paint resets it to (0,0) on each
		/// pass, and MouseUp treats (0,0) as no drop target and returns the panel to its old place.
		/// </summary>
		private Point _movedPanelPoint;
		/// <summary>
		/// Set by GetNearestPanel when the pointer is past the middle of _nearestPanel, which means
		/// the drop goes after that panel (LocationID + 1) rather than into its slot.
		/// </summary>
		private bool _moveIsPastMidPoint;

		/// <summary>
		/// Set by Paint when it forced the scroll bar to the top or to the bottom during a drag;
		/// they steer which fallback slot Paint picks.
		/// </summary>
		private bool _moveToTop;
		private bool _moveToBottom;
		/// <summary>
		/// Y at which the first panel of each column sits when scrolled to the top: header height
		/// plus toolbar height plus 35 scaled pixels, set in MyDashboard_Load. With a 28-pixel
		/// header, a 27-pixel toolbar and dpiFactor 1 it is 90.
		/// </summary>
		private int _TopPanelsTopBuffer;

		/// <summary>
		/// Panel nearest the pointer during a drag, from GetNearestPanel or replaced by Paint's
		/// fallback cases; ShufflePanels reads its LocationID to number the dropped panel.
		/// </summary>
		private DashboardPanelItem _nearestPanel;

		/// <summary>
		/// Distance of the last user scroll in scroll-bar units, old value minus new, so scrolling
		/// down gives a negative number and moves the panels up.
		/// </summary>
		private int _lastVScroll;
		private int _lastHScroll;

		/// <summary>
		/// Set around code that assigns VScroll.Value or HScroll.Value; ValueChanged then measures
		/// the change from the old value instead of from the last user scroll distance.
		/// </summary>
		private bool _isManualVScroll;
		private bool _isManualHScroll;

		/// <summary>
		/// Height of the taller column and width of the wide panels in pixels; scroll-bar units
		/// from 0 to Maximum are scaled to these when panels are moved.
		/// </summary>
		private int _VScrollVirtualMaxHeight;
		private int _HScrollVirtualMaxWidth;

		/// <summary>
		/// Scroll value seen by the previous ValueChanged call, used to measure programmatic
		/// changes.
		/// </summary>
		private int _oldVScrollValue;
		private int _oldHScrollValue;

		/// <summary>
		/// Unsaved layout changes exist; set by moves, adds and removes, cleared by cancelling, and
		/// checked in MyDashboard_FormClosed to offer a save.
		/// </summary>
		private bool Changes;

		/// <summary>
		/// Designer caption captured in MyDashboard_Load, from which the title is rebuilt to fit
		/// the window width.
		/// </summary>
		private string formBasicCaption = string.Empty;

		/// <summary>
		/// Passed to the selection form by Mnu_AddremoveContent_Click; its add, remove and
		/// remove-all events reach OnAddPanel, OnRemovePanel and OnRemoveAllPanel once
		/// MyDashboard_Shown has subscribed.
		/// </summary>
		private DashboardPanelPreviewManager _previewManager = new DashboardPanelPreviewManager();

		/// <summary>
		/// Set by MyDashboard_MouseMove when the pointer is above _TopPanelsTopBuffer by at most
		/// one pixel; Paint then offers the slot above the first panel of the column.
		/// </summary>
		private bool _topOfPanelMovedAboveTopBorder;

		/// <summary>
		/// While true, OnRemovePanel and OnRemoveAllPanel ignore requests; it is set during the
		/// first build, refresh, cancel and adds so panels are not removed while they are built or
		/// filled.
		/// </summary>
		private bool _isAddingPanel;

		/// <summary>
		/// Set at the start of MyDashboard_FormClosing; the populate loops in MyDashboard_Shown and
		/// Paint stop as soon as it is true.
		/// </summary>
		private bool _isClosingForm;

		#endregion

		#region Methods
		/// <summary>
		/// Win32 GetActiveWindow, which returns the active window attached to the calling thread's
		/// message queue; MyDashboard_FormClosing compares it with this form's handle.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
		public static extern int GetActiveWindow();

		/// <summary>
		/// Moves focus to the first drill zone of the panel the manager marks current; callers must
		/// set that panel first, because SetCurrentPanel only looks it up.
		/// </summary>
		private void SetCurrentZoneToFirst()
		{	
      SetCurrentPanel();
			CurrentPanel.SetToFirstDrillZone();	
		}

		/// <summary>
		/// Same as SetCurrentZoneToFirst but lands on the last drill zone, used when tabbing
		/// backwards into a panel.
		/// </summary>
		private void SetCurrentZoneToLast()
		{
			SetCurrentPanel();
			CurrentPanel.SetToLastDrillZone();	
		}

		/// <summary>
		/// Reads the current user's dshprf rows and sorts them into two lists keyed by location
		/// number, one per column; each value is the panel's reference and type text joined by a
		/// comma, which LoadLayoutPreference splits again. Any column number other than 0 goes to
		/// column one. When two rows of a column share a location number, the first one read is
		/// kept and later ones are dropped. hasMyAlertUserPref is only ever set to true here, never
		/// back to false.
		/// </summary>
		private void GetDashboardUserPreferences(ref SortedList<int,string> sortedPanelsColumnZero,
			ref SortedList<int,string> sortedPanelsColumnOne, 
			ref bool hasMyAlertUserPref)
		{
			sortedPanelsColumnZero.Clear();
			sortedPanelsColumnOne.Clear();

			string sDashboardDefaultReference = string.Empty;
			// The user name is padded to 128 characters and its single quotes are doubled before
			// it is placed in the string literal.
			string sqlString = "Select dftref,colnum,locnum,pnltyp from dshprf where Ucase$(usrnme) = '"
				+ MBString.Str_Pad_Wrd(GlobalConstants.CurUsr, 128, false).Replace("'", "''") + " '";
			string [] aPreferenceData = new string[5];
			
			RowData dashboardLayout = DatabaseConnection.singleton.Database.ReadData(sqlString);
			List<string> dashboardFields = dashboardLayout.GetFieldData();
			
			//Data will be returned in PRIMARY KEY order
			//Since there are two PRIMARY KEYS, with DFTREF being one, we will have to determine which 
			//of the two panel groups we are processing using the COLNUM field, and then using the LOCNUM
			//field to create a sorted list, with only LOCNUM as the KEY

			foreach (string dashboardRecord in dashboardFields) 
			{
				// Elements 1 to 4 are read in the order of the selected columns: dftref, colnum,
				// locnum and pnltyp; element 0 is not read.
				aPreferenceData = MBString.ConvertToStringArray(dashboardRecord);

				string defaultRef = aPreferenceData[1];
				int colNum = (int)MBString.Str_Num_Val(aPreferenceData[2]);
				int locNum = (int)MBString.Str_Num_Val(aPreferenceData[3]);
				// The numbers are converted with Str_Num_Val and cast, while the raw type text is
				// what goes into the list value.
				eDashboardPanelType panelType = (eDashboardPanelType)(int)MBString.Str_Num_Val(aPreferenceData[4]);

				if (panelType == eDashboardPanelType.MyAlerts)
				{
					hasMyAlertUserPref = true; 
				}

				if (colNum == 0)
				{
					if (!sortedPanelsColumnZero.ContainsKey(locNum))
					{
						sortedPanelsColumnZero.Add(locNum, (defaultRef + "," + aPreferenceData[4]));

					}
				}
				else
				{
					if (!sortedPanelsColumnOne.ContainsKey(locNum))
					{
						sortedPanelsColumnOne.Add(locNum, (defaultRef + "," + aPreferenceData[4]));
					}
				}

			}
		}

		/// <summary>
		/// Writes one dshprf row per panel in the manager with user, reference, type, column and
		/// location, then deletes the rows of removed panels, all in one transaction committed at
		/// the end. On an SQL error the error is logged and shown and Commit is never reached. With
		/// no panels left, the user is told that the default layout returns, because AddPanels
		/// falls back to CreateSystemDefaultPanels when no rows are found.
		/// </summary>
		private void SaveDashboardLayout()
		{
			if (DashboardPanelManager.DefInstance.DashboardPanels.Count == 0)
			{
				MBMessageBox.mbMsgBox("The next time your dashboard is displayed, it will have the system default dashboard layout.");
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						// Keyed by default reference, so references must be unique: Dictionary.Add
						// throws ArgumentException on a repeat.
						Dictionary<string, List<RecordDataInfo>> dashboardPanelUpdates = new Dictionary<string,List<RecordDataInfo>>();

						foreach (DashboardPanelItem panelItem in DashboardPanelManager.DefInstance.DashboardPanels)
						{
							List<RecordDataInfo> fileInfoList = new List<RecordDataInfo>();

							string usrNme = MBString.Str_Pad_Wrd(GlobalConstants.CurUsr, 128, false);
							fileInfoList.Add(new RecordDataInfo("usrnme", usrNme));
							fileInfoList.Add(new RecordDataInfo("dftref", panelItem.DashboardDefaultReference));
							fileInfoList.Add(new RecordDataInfo("pnltyp", ((int)panelItem.DashboardPanelType).ToString()));
							fileInfoList.Add(new RecordDataInfo("colnum", panelItem.ColumnID.ToString()));
							fileInfoList.Add(new RecordDataInfo("locnum", panelItem.LocationID.ToString()));

							dashboardPanelUpdates.Add(panelItem.DashboardDefaultReference, fileInfoList);
						}

						foreach (KeyValuePair<string, List<RecordDataInfo>> dashboardPanelUpdateItem in dashboardPanelUpdates)
						{
							// Each row is written through IsUpdatedRecord with dftref as the key
							// field.
							MiddleMan.IsUpdatedRecord(transaction, "dshprf", dashboardPanelUpdateItem.Value, dashboardPanelUpdateItem.Key, "dftref");	
						}

						// Runs inside the same transaction, so removals and updates commit
						// together.
						DeleteRemovedPanelsFromDefaults(transaction);
						
						transaction.Commit();
					}
				}
				catch(NorveTor.SQL.Exceptions.SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}

		/// <summary>
		/// Places the saved panels: column 0 at COLUMNZEROLEFTBORDER and column 1 at the current
		/// _column1Left, each stacked below the previous one in ascending saved location order.
		/// Panels whose group fails the security check are skipped, and each placed panel takes the
		/// next location number in its column, so saved numbers 2, 5 and 9 become 0, 1 and 2.
		/// Column 1 left edges are corrected afterwards by AddPanels, since _column1Left is only
		/// recomputed once all panels exist.
		/// </summary>
		private void LoadLayoutPreference(Connection connection, SortedList<int,string> sortedPanelsColumnZero, 
			SortedList<int,string> sortedPanelsColumnOne, bool hasMyAlertUserPref)
		{
			// Meet the minimum panel requirements, My Alerts panel
			if (!hasMyAlertUserPref)
			{
				if (UserHasAlerts(connection))
				{
					AddPanel(connection, false, eDashboardPanelType.MyAlerts, 0, 0, COLUMNZEROLEFTBORDER, _TopPanelsTopBuffer, "");
				}
			}

			foreach (KeyValuePair<int,string> item in sortedPanelsColumnZero)
			{
				//colNum is always zero for this sorted list	
				int colNum = 0;

				int locationNumber = item.Key;
				string panelData = item.Value;

				// Str_Nxt_Stx returns the text up to the next comma and shortens panelData, so two
				// calls yield the reference and then the type.
				string panelDefaultReference = MBString.Str_Nxt_Stx(ref panelData, ",");
				string panelTypeString = MBString.Str_Nxt_Stx(ref panelData, ",");

				if (locationNumber < 0) 
				{
					locationNumber = 0; 
				}

				eDashboardPanelType panelType = (eDashboardPanelType)(int)MBString.Str_Num_Val(panelTypeString);
				eDashboardPanelGroup panelGroup = DashboardPanelManager.DefInstance.GetPanelGroupFromPanelType(panelType);
				
				if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(panelGroup))
				{	
					//Column Zero
					int panelTop = 0;
					int panelLeft = 0;
				
					panelLeft = COLUMNZEROLEFTBORDER;

					// The number of panels already in the column is both the new panel's location
					// number and the location of the panel above it.
					int panelCount = DashboardPanelManager.DefInstance.PanelsInColumn(colNum);

					if (panelCount == 0)
					{
						//Column 0 panels start below the Dashboard Title
						panelTop = _TopPanelsTopBuffer;
					}
					else
					{
						DashboardPanelItem panelAboveItem = DashboardPanelManager.DefInstance.GetPanelByID(panelCount - 1, colNum);
						if (panelAboveItem != null)
						{
							// Top of the new panel is the bottom of the one above plus the gap;
							// e.g. a panel at Y 90 with height 200 and a 10-pixel gap puts the
							// next one at 300.
							panelTop = panelAboveItem.LocationY + panelAboveItem.Height + PANELVERTICALPBORDER;
						}
					}				

					// isSingleAdd is false, so no data is loaded here; MyDashboard_Shown and the
					// cancel handler populate every panel afterwards.
					AddPanel(connection, false, panelType, colNum, panelCount, panelLeft, panelTop, panelDefaultReference);
				}
			}

			foreach (KeyValuePair<int,string> item in sortedPanelsColumnOne)
			{
					
				//Column One
				int columnNumber = 1;
			
				int locationNumber = item.Key;
				string panelData = item.Value;

				string panelDefaultReference = MBString.Str_Nxt_Stx(ref panelData, ",");
				string panelTypeString = MBString.Str_Nxt_Stx(ref panelData, ",");

				if (locationNumber < 0) 
				{
					locationNumber = 0; 
				}

				eDashboardPanelType panelType = (eDashboardPanelType)(int)MBString.Str_Num_Val(panelTypeString);
				eDashboardPanelGroup panelGroup = DashboardPanelManager.DefInstance.GetPanelGroupFromPanelType(panelType);

				if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(panelGroup))
				{
					int panelTop = 0;
					int panelLeft = 0;

					// Column 1 uses whatever _column1Left holds now, which may still be its
					// starting value of -1000; AddPanels moves these panels to the real edge.
					panelLeft = _column1Left;

					int panelCount = DashboardPanelManager.DefInstance.PanelsInColumn(columnNumber);

					if (panelCount == 0)
					{
						//Column 1 panels start below the Dashboard Title
						panelTop = _TopPanelsTopBuffer;
					}
					else
					{
						DashboardPanelItem panelAboveItem = DashboardPanelManager.DefInstance.GetPanelByID(panelCount - 1, columnNumber);
						if (panelAboveItem != null)
						{
							panelTop = panelAboveItem.LocationY + panelAboveItem.Height + PANELVERTICALPBORDER;
						}
					}

					AddPanel(connection, false, panelType, columnNumber, panelCount, panelLeft, panelTop, panelDefaultReference);
				}
			}
		}
		

		/// <summary>
		/// Builds the first-time layout from security groups: column 0 gets MyAlerts when the user
		/// has alerts, CashAccounts and CashPosition for general ledger, then
		/// OutstandingChangeOrders for jobs; column 1 gets PayableAging, ReceivableAging,
		/// IncomeFromOperations and UnderBilledJobs for payables, receivables, general ledger and
		/// jobs. Each panel takes location count in its column, below the previous panel plus the
		/// gap, or at the top buffer when the column is empty. panelTop is shared by both columns
		/// and only overwritten when a panel above is found.
		/// </summary>
		private void CreateSystemDefaultPanels(Connection connection)
		{
			int panelCountColumn0 = 0;
			int panelCountColumn1 = 0;

			int panelTop = 0;

			// Provisional column-1 edge of 325 scaled pixels used while the defaults are placed;
			// AddPanels replaces it from the widest column-0 panel.
			_column1Left = (int)(325f * GlobalConstants.dpiFactor);

			// When user opens the dashboard for the first time and the system is freshly installed,
			// if the user has alerts, add My Alert panel for the user

			if (UserHasAlerts(connection))
			{
				panelCountColumn0++; 
				AddPanel(connection, false, eDashboardPanelType.MyAlerts, 0, 0, COLUMNZEROLEFTBORDER, _TopPanelsTopBuffer,"");
			}
			//GL
			if (DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
				DashboardPanelItem panelAboveItem = null;
				if (panelCountColumn0 == 0)
				{
					panelCountColumn0++; 
					AddPanel(connection, false, eDashboardPanelType.CashAccounts, 0, 0, COLUMNZEROLEFTBORDER, _TopPanelsTopBuffer, "");
				}
				else
				{
					panelAboveItem = DashboardPanelManager.DefInstance.GetPanelByID(panelCountColumn0 - 1, 0);
					if (panelAboveItem != null)
					{
						panelTop = panelAboveItem.LocationY + panelAboveItem.Height + PANELVERTICALPBORDER;
					}

					panelCountColumn0++; 
					AddPanel(connection, false, eDashboardPanelType.CashAccounts, 0, panelCountColumn0 - 1, COLUMNZEROLEFTBORDER, panelTop, "");
				}

				// CashPosition always follows CashAccounts, so it goes below whichever panel was
				// just added.
				panelAboveItem = DashboardPanelManager.DefInstance.GetPanelByID(panelCountColumn0 - 1, 0);
				if (panelAboveItem != null)
				{
					panelTop = panelAboveItem.LocationY + panelAboveItem.Height + PANELVERTICALPBORDER;
				}

				panelCountColumn0++;
				AddPanel(connection, false, eDashboardPanelType.CashPosition, 0, panelCountColumn0 - 1, COLUMNZEROLEFTBORDER, panelTop, "");

			}

			if(DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Jobs))
			{
				if (panelCountColumn0 == 0)
				{
					//Outstanding Change Orders
					panelCountColumn0++;
					AddPanel(connection, false, eDashboardPanelType.OutstandingChangeOrders, 0, 0, COLUMNZEROLEFTBORDER, _TopPanelsTopBuffer, "");
				}
				else
				{
					DashboardPanelItem panelAboveItem = DashboardPanelManager.DefInstance.GetPanelByID(panelCountColumn0-1, 0);
					if (panelAboveItem != null)
					{
						panelTop = panelAboveItem.LocationY + panelAboveItem.Height + PANELVERTICALPBORDER;
					}

					//Outstanding Change Orders
					panelCountColumn0++;
					AddPanel(connection, false, eDashboardPanelType.OutstandingChangeOrders, 0, panelCountColumn0 - 1, COLUMNZEROLEFTBORDER, panelTop, "");
				}
			}


			//Column one starts here
			if(DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Payables))
			{
				
				panelCountColumn1++;
				AddPanel(connection, false, eDashboardPanelType.PayableAging, 1, 0, _column1Left, _TopPanelsTopBuffer, "");
				
			}	 
			if(DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Receivables))
			{
				// Column 1 stacks the same way: below its last panel when there is one, otherwise
				// at the top buffer.
				if (panelCountColumn1 > 0)
				{
					DashboardPanelItem panelAboveItem = DashboardPanelManager.DefInstance.GetPanelByID(panelCountColumn1 - 1, 1);
					if (panelAboveItem != null)
					{
						panelTop = panelAboveItem.LocationY + panelAboveItem.Height + PANELVERTICALPBORDER;
					}
				}
				else
				{
					panelTop = _TopPanelsTopBuffer;
				}

				panelCountColumn1++;
				AddPanel(connection, false, eDashboardPanelType.ReceivableAging, 1, panelCountColumn1 - 1, _column1Left, panelTop, "");
			
			}
			if(DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.GeneralLedger))
			{
				if (panelCountColumn1 > 0)
				{
					DashboardPanelItem panelAboveItem = DashboardPanelManager.DefInstance.GetPanelByID(panelCountColumn1 - 1, 1);
					if (panelAboveItem != null)
					{
						panelTop = panelAboveItem.LocationY + panelAboveItem.Height + PANELVERTICALPBORDER;
					}
				}
				else
				{
					panelTop = _TopPanelsTopBuffer;
				}

				panelCountColumn1++;
				AddPanel(connection, false, eDashboardPanelType.IncomeFromOperations, 1, panelCountColumn1 - 1, _column1Left, panelTop, "");	
			}
			if(DashboardPanelManager.DefInstance.PanelGroupSecurityAccessGranted(eDashboardPanelGroup.Jobs))
			{
				if (panelCountColumn1 > 0)
				{
					DashboardPanelItem panelAboveItem = DashboardPanelManager.DefInstance.GetPanelByID(panelCountColumn1 - 1, 1);
					if (panelAboveItem != null)
					{
						panelTop = panelAboveItem.LocationY + panelAboveItem.Height + PANELVERTICALPBORDER;
					}
				}
				else
				{
					panelTop = _TopPanelsTopBuffer;
				}

				panelCountColumn1++;
				AddPanel(connection, false, eDashboardPanelType.UnderBilledJobs, 1, panelCountColumn1 - 1, _column1Left, panelTop, "");
			}
		}

		/// <summary>
		/// True when at least one alerts row matches the current user; the name is uppercased,
		/// padded to 128 characters and quote-escaped before it goes into the query.
		/// </summary>
		private bool UserHasAlerts(Connection connection)
		{
			// Find out if user has any saved alerts
			string sSql = "Select recnum From alerts Where Ucase$(usrnme) = '"
				+ MBString.Str_Pad_Wrd( GlobalConstants.CurUsr.ToUpper(), 128).Replace("'", "''") + " '";

			decimal count = MiddleMan.Dbs_Qry_Cnt(connection, sSql);
			if (count > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Updates only the model item of the manager's current panel: adjusted and unadjusted
		/// position, rectangle, column and location number. The control itself is placed by the
		/// caller.
		/// </summary>
		private void MoveCurrentPanelToNewLocation(int newX, int newY, int newColumn, int newLocationInColumn)
		{
			DashboardPanelManager.DefInstance.CurrentPanel.LocationX = newX;
			DashboardPanelManager.DefInstance.CurrentPanel.LocationXUnadjusted = newX;
			DashboardPanelManager.DefInstance.CurrentPanel.LocationY = newY;
			DashboardPanelManager.DefInstance.CurrentPanel.LocationYUnadjusted = newY;

			DashboardPanelManager.DefInstance.CurrentPanel.Rectangle = new Rectangle(newX, newY,
					DashboardPanelManager.DefInstance.CurrentPanel.Width, 
					DashboardPanelManager.DefInstance.CurrentPanel.Height);

			DashboardPanelManager.DefInstance.CurrentPanel.ColumnID = newColumn;
			DashboardPanelManager.DefInstance.CurrentPanel.LocationID = newLocationInColumn;
		}

		/// <summary>
		/// Moves a panel one slot down (isInsert) or up in its column and moves its control to
		/// match. The shift is DashboardPanelManager.DefInstance.CurrentPanel.Height plus the gap,
		/// so callers set CurrentPanel to the panel being inserted or removed first; e.g. removing
		/// a 200-pixel panel with a 10-pixel gap lifts each panel below by 210 and lowers its
		/// LocationID by 1.
		/// </summary>
		private void MovePanelToNewLocation(DashboardPanelItem panel, bool isInsert)
		{
			if(isInsert)
			{
				panel.LocationID++;
				panel.LocationY+= PANELVERTICALPBORDER + DashboardPanelManager.DefInstance.CurrentPanel.Height;

				//Caller needs to make call to invalidate
			}
			else
			{
				panel.LocationID--;
				panel.LocationY-= DashboardPanelManager.DefInstance.CurrentPanel.Height + PANELVERTICALPBORDER;

				//Caller needs to make call to invalidate
			}

			// A column-1 panel is also snapped to the current column-1 edge, which may have moved
			// when column 0's widest panel changed.
			if (panel.ColumnID == 1 && panel.LocationX != _column1Left)
			{
				panel.LocationX = _column1Left;
				panel.LocationXUnadjusted = _column1Left;
			}

			// The unadjusted Y is reset to the new, already scrolled Y.
			panel.LocationYUnadjusted = panel.LocationY;

			panel.Rectangle = new Rectangle(panel.LocationX, panel.LocationY, panel.Width, panel.Height);

			DashboardPanel panelControl = GetPanelControl(panel.DashboardDefaultReference);
			if (panelControl != null)
			{
				panelControl.Location = new Point(panel.LocationX, panel.LocationY);
			}
		}

		/// <summary>
		/// Applies a finished drag to the layout model. First the current panel gets its new column
		/// and location from _nearestPanel and _moveIsPastMidPoint; a changed X means a column
		/// change, decided by comparing the X with _column1Left, while an unchanged X keeps the
		/// column. Then panels that now share a slot are pushed down one after another. Finally the
		/// old column is compacted: by gap filling when the panel moved within its column, or by
		/// lifting every panel below the old slot when it left the column.
		/// </summary>
		private void ShufflePanels(int newX, int newY)
		{
			//At this point:
			//The panel to be moved has it's new column and location number, and it's location
			//is adjusted to reflect the new location, but the rest of the panels don't know about that
			//The panel to be moved may be in a different location than it was before

			int column = DashboardPanelManager.DefInstance.CurrentPanel.ColumnID;
			// Column and location from before the move, needed later to compact the column the
			// panel left.
			int locationNumberInColumn = DashboardPanelManager.DefInstance.CurrentPanel.LocationID;

			bool locationOfMovedPanelChanged = false;
			bool needToMoveBackToOriginalLocation = false;

			// Paint sets the drop X to a panel's or a column's left edge, so a different X means
			// the slot is in the other column.
			if (DashboardPanelManager.DefInstance.CurrentPanel.LocationX != newX)
			{
				needToMoveBackToOriginalLocation = true;

				if (newX < _column1Left)
				{
					if (_nearestPanel != null)
					{
						// Past the midpoint the panel goes after the nearest panel, before it the
						// panel takes that panel's slot, and with no nearest panel it goes first
						// in the column.
						if (_moveIsPastMidPoint)
						{
							MoveCurrentPanelToNewLocation(newX, newY, 0, _nearestPanel.LocationID + 1);
						}
						else
						{
							MoveCurrentPanelToNewLocation(newX, newY, 0, _nearestPanel.LocationID);
						}
					}
					else
					{
						MoveCurrentPanelToNewLocation(newX, newY, 0, 0);
					}
				}
				else
				{
					//Column 1
					if (_nearestPanel != null)
					{
						if (_moveIsPastMidPoint)
						{
							MoveCurrentPanelToNewLocation(newX, newY, 1, _nearestPanel.LocationID + 1);
						}
						else
						{
							MoveCurrentPanelToNewLocation(newX, newY, 1, _nearestPanel.LocationID);
						}
					}
					else
					{
						MoveCurrentPanelToNewLocation(newX, newY, 1, 0);
					}
				}
			}
			else
			{
				//Column is same as CurrentPanel.Column, unless column change is totally equal to zero,
				//which is legal

				//It is possible that the user drag a panel to y at value just below:
				//	-panel to insert after, or overlapping - next panel top
				//	-panel to insert before, or overlapping - next panel bottom
				//It is also possible that the user dragged a panel from colmun 1 to column 1 without
				//moving the x axis underneath the column 0 border
				//We have no nearest panel in the latter situation
				//Since we're always testing for the y-axis crossing the mid-point of the nearest panel,
				//and since the mouse-event handler logic always fires on mouse move, we should always
				//be able to tell where we are:
				//If Y < last mid-point, then we have mouse position previous to the top of the panel
				//If Y > last mid-point and < this mid-point, then we are between two panels, and the 
				//	location is to be determined by the most recent _moveIsPastMidPoint value
				//If Y > last mid-point and > this mid-point then we're near the bottom of the panel: 
				//	the next iteration will have Y > mid-point and < new mid-point, but with the new
				//	_moveIsPastMidPoint value

				if (_moveIsPastMidPoint)
				{
					//Then we need to move to the nearest panel Location +1

					MoveCurrentPanelToNewLocation(newX, newY, 
							DashboardPanelManager.DefInstance.CurrentPanel.ColumnID,
							_nearestPanel.LocationID + 1);

					// Same-column drops past the midpoint count as a location change, so the hole
					// left behind is closed further down.
					locationOfMovedPanelChanged = true;
				}
				else
				{
					//Is the nearest panel below the current panel?
					if (_nearestPanel.LocationID > DashboardPanelManager.DefInstance.CurrentPanel.LocationID)
					{
						locationOfMovedPanelChanged = true;
					}

					// Before the midpoint the panel takes the nearest panel's own location number;
					// that panel then conflicts and is pushed down in the loop below.
					MoveCurrentPanelToNewLocation(newX, newY, 
							DashboardPanelManager.DefInstance.CurrentPanel.ColumnID,
							_nearestPanel.LocationID);
				}
			}

			//We now move any panels out of the way that need to be moved

			DashboardPanelItem conflictingPanel = 
					DashboardPanelManager.DefInstance.GetConflictingPanelInColumn(
					DashboardPanelManager.DefInstance.CurrentPanel.DashboardDefaultReference,
					DashboardPanelManager.DefInstance.CurrentPanel.ColumnID,
					DashboardPanelManager.DefInstance.CurrentPanel.LocationID);

			// Each pushed panel may collide with the next one, so the search repeats from the
			// panel just moved until its slot is free; every push moves a panel down by the
			// dragged panel's height plus the gap.
			while (conflictingPanel!=null)
			{
				MovePanelToNewLocation(conflictingPanel, true);

				conflictingPanel = 
					DashboardPanelManager.DefInstance.GetConflictingPanelInColumn(
					conflictingPanel.DashboardDefaultReference,
					conflictingPanel.ColumnID,
					conflictingPanel.LocationID);
			}			

			//Finally, fill in any gaps where the
			//panel was left in a different location

			if (locationOfMovedPanelChanged)
			{
				// FindGapInLocationID reports a missing location number; the panel just after it
				// moves up one slot, and the scan repeats until no gap is left.
				int emptySlotLocationID = FindGapInLocationID(column);

				while (emptySlotLocationID > -1)
				{
					DashboardPanelItem pseudoNearestPanel = DashboardPanelManager.DefInstance.GetPanelByID(emptySlotLocationID + 1, column);

					if (pseudoNearestPanel != null)
					{
						MovePanelToNewLocation(pseudoNearestPanel, false);
					}

					emptySlotLocationID = FindGapInLocationID(column);
				}
			}
			else
			{
				// Leaving the old column leaves a hole: each panel below the old slot is lifted
				// one place, and if column 0 lost its widest panel, column 1 moves to the new
				// edge.
				if (needToMoveBackToOriginalLocation)
				{
					//The panel left its original column: move the panels below its old location up
					//and realign column 1 if the widest panel in column 0 changed
					int original_Column1_Left = _column1Left;

					int widestColumn = DashboardPanelManager.DefInstance.GetWidthOfLargestPanelInColumnZero();

					if (widestColumn > 0)
					{
						// E.g. a widest column-0 panel of 300 pixels at dpiFactor 1 gives 300 + 15
						// + 25 = 340.
						this._column1Left = widestColumn + COLUMNZEROLEFTBORDER + COLUMNZERORIGHTBORDER;
					}

					int nextLocationID = locationNumberInColumn + 1;
					DashboardPanelItem panelBelow = DashboardPanelManager.DefInstance.GetPanelByID(nextLocationID, column);

					while (panelBelow != null)
					{
						MovePanelToNewLocation(panelBelow, false);

						nextLocationID++;
						panelBelow = DashboardPanelManager.DefInstance.GetPanelByID(nextLocationID, column);
					}

					if (original_Column1_Left != _column1Left)
					{
						AdjustColumn1PanelsLeftPosition();
					}
				}
			}
		}

		/// <summary>
		/// Renders a panel control, including its children, into a new bitmap of its full size; the
		/// caller owns and disposes the bitmap.
		/// </summary>
		private Bitmap ConvertPanelToBitmap(DashboardPanel control)
		{        
			Bitmap bmp = new Bitmap(control.Width, control.Height);       
			control.DrawToBitmap(bmp, new Rectangle(0,0,control.Width, control.Height));       
			return bmp;     
		}
        
		/// <summary>
		/// Points CurrentPanel at the control whose PanelGUID equals the reference of the manager's
		/// current item; with no current item, or no match, CurrentPanel keeps its previous value.
		/// </summary>
		private void SetCurrentPanel()
		{
			if (DashboardPanelManager.DefInstance.CurrentPanel != null)
			{
				foreach (IDashboard panel in _dashboardPanels)
				{
					if (panel.PanelGUID == DashboardPanelManager.DefInstance.CurrentPanel.DashboardDefaultReference)
					{
						CurrentPanel = panel;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns the first control of the given type in list order, or null; with several panels
		/// of one type only the earliest added is found.
		/// </summary>
		private IDashboard GetPanel(eDashboardPanelType panelType)
		{
            IDashboard returnPanel = null;

			foreach (IDashboard panel in _dashboardPanels)
			{
				if (panel.DashboardPanelType == panelType)
				{
					returnPanel = panel;
					break;
				}
			}

			return returnPanel;
		}
		
		/// <summary>
		/// Finds the control whose PanelGUID matches the reference, or returns null when none does.
		/// </summary>
		private DashboardPanel GetPanelControl(string panelDefaultRef)
		{
			DashboardPanel dashboardPanelObj = null;

			foreach (IDashboard panel in _dashboardPanels)
			{
				if (panel.PanelGUID == panelDefaultRef)
				{
					dashboardPanelObj = (DashboardPanel) panel;
					break;
				}
			}

			return dashboardPanelObj;
		}

		/// <summary>
		/// Removes the first matching control from _dashboardPanels only; the caller removes it
		/// from Controls. Breaking right after Remove matters, because continuing a foreach over a
		/// List&lt;T&gt; after changing it throws InvalidOperationException.
		/// </summary>
		private void RemoveDashboardPanel(string panelDefaultRef)
		{
			foreach (IDashboard panel in _dashboardPanels)
			{
				if (panel.PanelGUID == panelDefaultRef)
				{
					_dashboardPanels.Remove(panel);
				break;
				}
			}
		}

		/// <summary>
		/// Moves every column-1 panel whose X differs from _column1Left onto that edge, updating
		/// model position, rectangle and control Left. Called whenever _column1Left is recomputed.
		/// </summary>
		private void AdjustColumn1PanelsLeftPosition()
		{
			foreach (DashboardPanelItem panelItem in DashboardPanelManager.DefInstance.DashboardPanels)
			{
				if (panelItem.ColumnID == 1 && panelItem.LocationX != _column1Left)
				{
					panelItem.LocationX = _column1Left;
					panelItem.LocationXUnadjusted = _column1Left;
				
					panelItem.Rectangle = new Rectangle(panelItem.LocationX, panelItem.LocationY, panelItem.Width, panelItem.Height);

					DashboardPanel panelControl = GetPanelControl(panelItem.DashboardDefaultReference);
					if (panelControl != null)
					{
						panelControl.Left = _column1Left;
					}
				}
			}
		}

		/// <summary>
		/// Returns the highest location number from 0 to count-1 that has no panel in the column,
		/// or -1 when the numbers are contiguous. E.g. IDs 0, 2, 3 give count 3 and return 1; after
		/// the panel at 2 moves up, IDs 0, 1, 3 return 2; after the next move, -1.
		/// </summary>
		private int FindGapInLocationID(int columnID)
		{
			int missingPanelLocationID = -1;
            int numberInColumn = DashboardPanelManager.DefInstance.PanelsInColumn(columnID);

			for(int n = 0; n < numberInColumn;n++)
			{
				DashboardPanelItem panelItem = DashboardPanelManager.DefInstance.GetPanelByID(n, columnID);
				if (panelItem == null)
				{
					missingPanelLocationID = n;
				}
			}

			return missingPanelLocationID;
		}

		/// <summary>
		/// Shades every panel except the one being dragged light gray, or restores them to white;
		/// does nothing while CurrentPanel is null.
		/// </summary>
		private void SetBorderColor(bool highlight)
		{
			foreach (IDashboard panel in _dashboardPanels)
			{
				if (CurrentPanel != null && panel.PanelGUID != CurrentPanel.PanelGUID)
				{
					if (highlight)
					{
						((DashboardPanel)panel).BackColor = Color.LightGray;
					}
					else
					{
						((DashboardPanel)panel).BackColor = Color.White;
					}
				}
			}

		}

		#region Scroll methods

		/// <summary>
		/// When the current panel is outside the visible area, scrolls it into view: its unscrolled
		/// offset below the top buffer, as a fraction of the virtual height, becomes the same
		/// fraction of the scroll range. E.g. unadjusted Y 700, buffer 90, virtual height 1200 and
		/// Maximum 100: 610 / 1200 ≈ 0.51, so Value becomes 50.
		/// </summary>
		private void AdjustScroll()
		{
			if (!IsCurrentPanelVisible())
			{
				double scrollRatio = (DashboardPanelManager.DefInstance.CurrentPanel.LocationYUnadjusted - _TopPanelsTopBuffer) / (double)_VScrollVirtualMaxHeight;
				
				//Scale up:
				int virtualVScrollValue = (int)(scrollRatio * VScroll.Maximum);
				// The manual flag makes VScroll_ValueChanged take the pixel shift from the old
				// scroll value, which moves all panels.
				_isManualVScroll = true;
				VScroll.Value = virtualVScrollValue;
				_isManualVScroll = false;
			}
		}

		/// <summary>
		/// Visible means the top is not above the top buffer and the bottom is not below the client
		/// area.
		/// </summary>
		private bool IsCurrentPanelVisible()
		{
			bool isVisible = true;

			int currentPanelYPosition = DashboardPanelManager.DefInstance.CurrentPanel.LocationY;
			int panelHeight = DashboardPanelManager.DefInstance.CurrentPanel.Height;

			if ((currentPanelYPosition - _TopPanelsTopBuffer) < 0)
			{
				isVisible = false;
			}
			if ((currentPanelYPosition + panelHeight) > this.ClientRectangle.Height)
			{
				isVisible = false;
			}

			return isVisible;
		}

		/// <summary>
		/// False if the first panel of either column has scrolled above the top buffer; this keeps
		/// the vertical bar shown while content is scrolled down.
		/// </summary>
		private bool TopPanelIsVisible()
		{
			bool isVisible = true;

			DashboardPanelItem panel0ItemColumn0, panel0ItemColumn1;

			panel0ItemColumn0 = DashboardPanelManager.DefInstance.GetPanelByID(0,0);
			panel0ItemColumn1 = DashboardPanelManager.DefInstance.GetPanelByID(0,1);

			if (panel0ItemColumn0 != null)
			{
				if (panel0ItemColumn0.LocationY < _TopPanelsTopBuffer)
				{
					isVisible = false;
				}
			}
			if (isVisible)
			{
				if (panel0ItemColumn1 != null)
				{
					if (panel0ItemColumn1.LocationY < _TopPanelsTopBuffer)
					{
						isVisible = false;
					}
				}
			}
			return isVisible;
		}

		/// <summary>
		/// Recomputes scroll metrics after a layout or size change. The vertical virtual height is
		/// the taller column's height; LargeChange is that column's average panel height as a share
		/// of the range, and SmallChange a quarter of it. The vertical bar shows when content is
		/// taller than the area below the top buffer or when the top panels are scrolled off. The
		/// horizontal bar is only handled when dpiFactor is not 1.
		/// </summary>
		private void SetScrollValues()
		{
			int panelColumn1Count = 0;

			_VScrollVirtualMaxHeight = GetTotalHeightOfLargestColumn(ref panelColumn1Count);

			int averagePanelHeight = 0;
			double percent = 0;
			int largeChange = 0;

			if (DashboardPanelManager.DefInstance.DashboardPanels.Count > 0)
			{
				// E.g. column height 460 with 3 panels: average 153, 153 / 460 ≈ 0.33, so
				// LargeChange is 33 on the 0–100 range and SmallChange 8.
				averagePanelHeight = _VScrollVirtualMaxHeight/panelColumn1Count;
				percent = averagePanelHeight / (double)_VScrollVirtualMaxHeight;

				largeChange = (int)(VScroll.Maximum * percent);
			}
			else
			{
				_VScrollVirtualMaxHeight = 0;
			}
			
			// Stretches the vertical bar from its top to the bottom of the client area when there
			// is room.
			if (this.ClientRectangle.Height - VScroll.Top > 0)
			{
				VScroll.Height = this.ClientRectangle.Height - VScroll.Top;
			}

			int vScrollVirtualViewHeight = 0;
			if (this.ClientRectangle.Height - _TopPanelsTopBuffer > 0)
			{
				vScrollVirtualViewHeight = this.ClientRectangle.Height - _TopPanelsTopBuffer;
			}
		   
			VScroll.LargeChange = largeChange;
			VScroll.SmallChange = largeChange/4;

			if (vScrollVirtualViewHeight < _VScrollVirtualMaxHeight || !TopPanelIsVisible()) 
			{
				VScroll.Visible = true;
			}
			else
			{
				VScroll.Visible = false;
			}
			if(GlobalConstants.dpiFactor!=1)
			{
				//Horizontal Scrollbar
				_HScrollVirtualMaxWidth = GetTotalWidthOfWidePanels();
				// Half the wide-panel width is the large step; e.g. width 1169 gives 584, 584 /
				// 1169 ≈ 0.4996, so LargeChange 49 and SmallChange 12.
				int panelLargeChange = _HScrollVirtualMaxWidth / 2;
				double panelsPercent = 0;

				if (_HScrollVirtualMaxWidth > 0)
				{
					panelsPercent = panelLargeChange / (double)_HScrollVirtualMaxWidth;
				}

				int DashboardPanelsLargeChange = (int) (HScroll.Maximum * panelsPercent);

				if (this.ClientRectangle.Width - HScroll.Left > 0)
				{
					int VScrollWidth = 0;

					if (VScroll.Visible)
					{
						VScrollWidth = VScroll.Width;
					}

					// The horizontal bar leaves room for the vertical bar when that one is shown.
					HScroll.Width = this.ClientRectangle.Width - HScroll.Left - VScrollWidth;
				}

				HScroll.LargeChange = DashboardPanelsLargeChange;
				HScroll.SmallChange = DashboardPanelsLargeChange / 4;

				if (this.ClientRectangle.Width < _HScrollVirtualMaxWidth)
				{
					HScroll.Visible = true;
				}
				else
				{
					HScroll.Visible = false;
				}
			}
		}

		/// <summary>
		/// Chooses where a new panel goes in the given column: the column's left edge, a location
		/// number equal to its panel count, and a top just below the last panel plus the gap. If
		/// the column is empty, or its last panel can't be found by location number, the panel goes
		/// to location 0 at the top buffer.
		/// </summary>
		private void GetAddPanelLocation(ref int left, ref int top, ref int locationID, int colID, int panelCountcolumn0, int panelCountcolumn1)
		{
			if (colID == 0)
			{
				left = COLUMNZEROLEFTBORDER;
						
				if (panelCountcolumn0 > 0)
				{
							
					DashboardPanelItem panelItem = 
						DashboardPanelManager.DefInstance.GetPanelByID(panelCountcolumn0 - 1, 0);

					if (panelItem != null)
					{
						top = panelItem.LocationY + panelItem.Height + PANELVERTICALPBORDER; 

						locationID = panelCountcolumn0;
					}
					else
					{
						top =_TopPanelsTopBuffer;
						locationID = 0;
					}

				}
				else
				{
					locationID = 0;
					top = _TopPanelsTopBuffer;
				}
				return;
			}
				
			left = _column1Left;

			if (panelCountcolumn1 > 0)
			{
						
				DashboardPanelItem panelItem = 
					DashboardPanelManager.DefInstance.GetPanelByID(panelCountcolumn1 - 1, 1);

				if (panelItem != null)
				{
					top = panelItem.LocationY + panelItem.Height + PANELVERTICALPBORDER; 

					locationID = panelCountcolumn1;
				}
				else
				{
					top =_TopPanelsTopBuffer;
					locationID = 0;
				}
			}

			else
			{
						
				locationID = 0;
				top = _TopPanelsTopBuffer;
			}
		}

		/// <summary>
		/// Adds up each column's heights, counting the gap for every panel whose location number is
		/// above 0, then returns the taller total and that column's panel count through panelCount;
		/// one more gap is subtracted when that column has more than one panel. E.g. column 0
		/// heights 200, 150 and 100 with a 10-pixel gap: 200 + 160 + 110 = 470, minus 10 gives 460.
		/// On a tie column 1 is chosen.
		/// </summary>
		private int GetTotalHeightOfLargestColumn(ref int panelCount)
		{
			int columnZeroHeight = 0;
			int columnOneHeight = 0;

			int panelCountColumnZero = 0;
			int panelCountColumnOne = 0;

			int greatestColumnHeight = 0;


			foreach (DashboardPanelItem panelItem in DashboardPanelManager.DefInstance.DashboardPanels)
			{
				int itemHeight = panelItem.Height;

				if (panelItem.ColumnID == 0)
				{
					panelCountColumnZero++;

					if (panelItem.LocationID > 0)
					{
						columnZeroHeight += PANELVERTICALPBORDER + itemHeight;
					}
					else
					{
						columnZeroHeight += itemHeight;
					}
				}
				else
				{
					panelCountColumnOne++;

					if (panelItem.LocationID > 0)
					{
					columnOneHeight += PANELVERTICALPBORDER + itemHeight;
					}
					else
					{
						columnOneHeight += itemHeight;
					}
				}
			}

			if (columnZeroHeight > columnOneHeight)
			{
				if (panelCountColumnZero > 1)
				{
					columnZeroHeight -= PANELVERTICALPBORDER;
				}
				greatestColumnHeight = columnZeroHeight;
				panelCount = panelCountColumnZero;
			}
			else
			{
				if (panelCountColumnOne > 1)
				{
					columnOneHeight -= PANELVERTICALPBORDER;
				}
				greatestColumnHeight = columnOneHeight;
				panelCount = panelCountColumnOne;
			}
			
			return greatestColumnHeight;
		}

		/// <summary>
		/// Width needed when both columns hold a panel wider than 400 scaled pixels: left border,
		/// widest such panel in column 0, right border, widest such panel in column 1; 0 when
		/// either column has none, which keeps the horizontal bar hidden. E.g. at dpiFactor 1.25
		/// the threshold is 500, and widths 520 and 600 give 18 + 520 + 31 + 600 = 1169.
		/// </summary>
		private int GetTotalWidthOfWidePanels()
		{
			int greatestColumnHeight = 0;

			int widestColumn0Panel = 0;
			int widestColumn1Panel = 0;

			int thresholdWidthPanel = (int)(400 * GlobalConstants.dpiFactor);

			foreach (DashboardPanelItem panelItem in DashboardPanelManager.DefInstance.DashboardPanels)
			{
				int itemWidth = panelItem.Width;

				if (panelItem.ColumnID == 0)
				{
					if (itemWidth > thresholdWidthPanel)
					{
						if (itemWidth > widestColumn0Panel)
						{
							widestColumn0Panel = itemWidth;
						}
					}
				}
				else
				{
					if (itemWidth > thresholdWidthPanel)
					{
						if (itemWidth > widestColumn1Panel)
						{
							widestColumn1Panel = itemWidth;
						}
					}
				}
			}

			if (widestColumn0Panel > 0 && widestColumn1Panel > 0)
			{
				greatestColumnHeight = COLUMNZEROLEFTBORDER + widestColumn0Panel + COLUMNZERORIGHTBORDER + widestColumn1Panel;
			}
			else
			{
				greatestColumnHeight = 0;
			}
			
			return greatestColumnHeight;
		}

		#endregion Scroll methods

		
		/// <summary>
		/// Shifts every panel control and model item vertically by the given pixels. When the
		/// scroll bar is at 0 and the last location-0 item seen is not on the top buffer, a further
		/// call shifts everything by the difference, so a scroll back to the top lands the first
		/// panels exactly on the buffer.
		/// </summary>
		private void AdjustPaneltops(int adjustment)
		{
			foreach (IDashboard panel in _dashboardPanels)
			{
				((DashboardPanel) panel).Top += adjustment;
			}

			int minY = 0;
			foreach (DashboardPanelItem panelItem in DashboardPanelManager.DefInstance.DashboardPanels)
			{
				
				panelItem.LocationY += adjustment;
				panelItem.Rectangle = new Rectangle(panelItem.LocationX, panelItem.LocationY, panelItem.Width, panelItem.Height);
				
				if(panelItem.LocationID==0)
				{
					minY = panelItem.LocationY;
				}

			}
			if(VScroll.Value == 0 && minY!=_TopPanelsTopBuffer)
			{
				int myAdjustment = _TopPanelsTopBuffer - minY;
				AdjustPaneltops(myAdjustment);
			}

		}

		/// <summary>
		/// Horizontal twin of AdjustPaneltops: at scroll value 0 the column-0 panels are pulled
		/// back exactly onto COLUMNZEROLEFTBORDER by a further call.
		/// </summary>
		private void AdjustPanelLefts(int adjustment)
		{
			foreach (IDashboard panel in _dashboardPanels)
			{
				((DashboardPanel) panel).Left += adjustment;
			}

			int minX = 0;
			foreach (DashboardPanelItem panelItem in DashboardPanelManager.DefInstance.DashboardPanels)
			{
				panelItem.LocationX += adjustment;
				panelItem.Rectangle = new Rectangle(panelItem.LocationX, panelItem.LocationY, panelItem.Width, panelItem.Height);

				if (panelItem.ColumnID == 0)
				{
					minX = panelItem.LocationX;
				}

			}
			if(HScroll.Value == 0 && minX!=COLUMNZEROLEFTBORDER)
			{
				int myAdjustment = COLUMNZEROLEFTBORDER - minX;
				AdjustPanelLefts(myAdjustment);
			}

		}

		/// <summary>
		/// Creates the model item for a panel with type, reference, column, location, size and
		/// rectangle and adds it to the manager; adjusted and unadjusted positions start equal.
		/// </summary>
		private void AddDashboardPanelItem(eDashboardPanelType panelType, int columnID, int locationID,
			int locationX, int locationY, int width, int height, string defaultReference)
		{
			DashboardPanelItem panelItem = new DashboardPanelItem();
			panelItem.DashboardPanelType = panelType;
			panelItem.DashboardDefaultReference = defaultReference;
				
			panelItem.ColumnID = columnID;
			panelItem.LocationID = locationID;

			panelItem.LocationX = locationX;
			panelItem.LocationXUnadjusted = locationX;
			panelItem.LocationY = locationY;
			panelItem.LocationYUnadjusted = locationY;

			panelItem.Width = width;
			panelItem.Height = height;

			panelItem.Rectangle = new Rectangle(locationX,locationY,width,height);

			DashboardPanelManager.DefInstance.DashboardPanels.Add(panelItem);
		}

		/// <summary>
		/// Rebuilds the layout model and controls from saved preferences, or from defaults when the
		/// user has none, without loading data. Afterwards column 1 is moved to the widest column-0
		/// panel's width plus both borders, or the smallest panel's width when that lookup gives 0,
		/// since panels were placed at the earlier _column1Left.
		/// </summary>
		private void AddPanels(Connection connection)
		{
			Cursor.Current = Cursors.WaitCursor;

			// _dashboardPanels is not cleared here; Mnu_CancelLayoutChanges_Click clears it itself
			// before calling.
			DashboardPanelManager.DefInstance.Clear();

			
			SortedList<int,string> sortedPanelsColumnZero = new SortedList<int,string>();
			SortedList<int,string> sortedPanelsColumnOne = new SortedList<int, string>();
			bool hasMyAlertUserPref = false;

			// Both lists start empty; the ref parameters let GetDashboardUserPreferences fill them
			// and set the MyAlerts flag.
			GetDashboardUserPreferences(ref sortedPanelsColumnZero, ref sortedPanelsColumnOne, ref hasMyAlertUserPref);

			if (sortedPanelsColumnZero.Count == 0 && sortedPanelsColumnOne.Count == 0)
			{
				CreateSystemDefaultPanels(connection);
			}
			else
			{
				LoadLayoutPreference(connection, sortedPanelsColumnZero, sortedPanelsColumnOne, hasMyAlertUserPref);
			}

			int widestColumn = DashboardPanelManager.DefInstance.GetWidthOfLargestPanelInColumnZero();

			if (widestColumn > 0)
			{
				this._column1Left = widestColumn + COLUMNZEROLEFTBORDER + COLUMNZERORIGHTBORDER;
			}
			else
			{
				this._column1Left = DashboardPanelManager.DefInstance.GetWidthOfSmallestPanel() + COLUMNZEROLEFTBORDER + COLUMNZERORIGHTBORDER;
			}

			AdjustColumn1PanelsLeftPosition();

			Cursor.Current = Cursors.Default;
		}		

		/// <summary>
		/// Creates the control for one panel type at (left, top), sizes it to its designed size
		/// plus 2 pixels, wires title-drag, close, copy and, for most types, tab-mismatch events,
		/// and adds it to the form, to the manager as a model item and to _dashboardPanels. An
		/// empty defaultReference gets a new GUID without dashes, uppercased, 32 characters long.
		/// Data is loaded only when isSingleAdd is true; bulk loads populate later. A type not
		/// listed in the switch adds nothing.
		/// </summary>
		private void AddPanel(Connection connection, bool isSingleAdd, eDashboardPanelType panelType, int colID, int locationID, int left, int top, string defaultReference)
		{
			int width = 0;
			int height = 0;

			// Two pixels are added to each designed width and height, and the model item stores
			// the enlarged size.
			int originalResolutionBorderWidthHeight = 2;

			Guid guid;

			if (defaultReference.Length == 0)
			{
				guid = Guid.NewGuid();
				defaultReference = guid.ToString();
				defaultReference = defaultReference.Replace("-", "").ToUpper();
			}
			
			switch(panelType)
			{
				case eDashboardPanelType.MyAlerts:
				{
					MyAlerts panel = new MyAlerts();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					// A press on the title bar starts a drag through TitleMouseDown.
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					// Model item and control share defaultReference, which links them in every
					// other method.
					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					// Data is cleared now; only a single add fills it at once through Populate.
					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.CashAccounts:
				{
					CashAccounts panel = new CashAccounts();

					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;


				case eDashboardPanelType.CashPosition:
				{
					CashPosition panel = new CashPosition();

					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.IncomeFromOperations:
				{
					IncomeFromOperations panel = new IncomeFromOperations();

					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;


				case eDashboardPanelType.TopExpenses:
				{
					TopExpenses panel = new TopExpenses();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.PayableAging:
				{
					Payables panel = new Payables();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.CreditCardAccounts:
				{
					CreditCardAccounts panel = new CreditCardAccounts();

					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;
			
				case eDashboardPanelType.TopVendors:
				{
					TopVendors panel = new TopVendors();

					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.DiscountsAvailable:
				{
					DiscountsAvailable panel = new DiscountsAvailable();

					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.ReceivableAging:
				{
					Receivables panel = new Receivables();

					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);
	
					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;


				case eDashboardPanelType.ReceivableServiceAging:
				{
					ReceivablesService panel = new ReceivablesService();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.JobReceivablesAging:
				{
					JobReceivablesAging panel = new JobReceivablesAging();

					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.TopCustomers:
				{
					TopCustomers panel = new TopCustomers();

					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.TopCustomersByContract:
				{
					TopCustomersByContract panel = new TopCustomersByContract();

					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.TopServiceCustomers:
				{
					TopServiceCustomers panel = new TopServiceCustomers();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.TopCustomersByMoneyOwed:
				{
					TopCustomersByMoneyOwed panel = new TopCustomersByMoneyOwed();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.OutstandingChangeOrders:
				{
					OutstandingChangeOrders panel = new OutstandingChangeOrders();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.UnderBilledJobs:
				{
					UnderBilledJobs panel = new UnderBilledJobs();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.IncomeExpenseGraph:
				{
					IncomeExpenseGraph panel = new IncomeExpenseGraph();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					// This type, JobCostsByCostType and the department, budget and comparison
					// graph types subscribe no tab-mismatch handler.
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.JobCostsByCostType:
				{
					// Job panels may appear more than once; the count taken before this panel's
					// model item is added, plus one, makes the control name unique, e.g. two
					// existing panels give JobCostsByCostType3.
					int panelCount = DashboardPanelManager.DefInstance.PanelCountByType(eDashboardPanelType.JobCostsByCostType);
					panelCount++;
					
					JobCostsByCostType panel = new JobCostsByCostType();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString() + panelCount.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.JobContractBudgetCostToDate:
				{
					int panelCount = DashboardPanelManager.DefInstance.PanelCountByType(eDashboardPanelType.JobContractBudgetCostToDate);
					panelCount++;

					JobContractBudgetCostToDate panel = new JobContractBudgetCostToDate();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString() + panelCount.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						// For this type a single add calls MakeFirstSelection instead of Populate;
						// the job panels that follow do the same.
						panel.MakeFirstSelection();
					}
				}
				break;

				case eDashboardPanelType.JobCashFlowToDate:
				{
					int panelCount = DashboardPanelManager.DefInstance.PanelCountByType(eDashboardPanelType.JobCashFlowToDate);
					panelCount++;

					JobCashFlow panel = new JobCashFlow();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString() + panelCount.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.MakeFirstSelection();
					}
				}
				break;

				case eDashboardPanelType.JobCommittedCosts:
				{
					int panelCount = DashboardPanelManager.DefInstance.PanelCountByType(eDashboardPanelType.JobCommittedCosts);
					panelCount++;

					JobCommittedCosts panel = new JobCommittedCosts();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString() + panelCount.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;

					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.MakeFirstSelection();
					}
				}
				break;

				case eDashboardPanelType.JobTasksToday:
				{
					int panelCount = DashboardPanelManager.DefInstance.PanelCountByType(eDashboardPanelType.JobTasksToday);
					panelCount++;

					JobTasksToday panel = new JobTasksToday();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString() + panelCount.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.MakeFirstSelection();
					}
				}
				break;

				case eDashboardPanelType.JobTasksTomorrow:
				{
					int panelCount = DashboardPanelManager.DefInstance.PanelCountByType(eDashboardPanelType.JobTasksTomorrow);
					panelCount++;

					JobTasksTomorrow panel = new JobTasksTomorrow();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString() + panelCount.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.MakeFirstSelection();
					}
				}
				break;


				case eDashboardPanelType.JobHoursOverBudget:
				{
					int panelCount = DashboardPanelManager.DefInstance.PanelCountByType(eDashboardPanelType.JobHoursOverBudget);
					panelCount++;

					JobHoursOverBudget panel = new JobHoursOverBudget();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString() + panelCount.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.MakeFirstSelection();
					}
				}
				break;

				case eDashboardPanelType.JobsRetentionFromPayables:
				{
					int panelCount = DashboardPanelManager.DefInstance.PanelCountByType(eDashboardPanelType.JobsRetentionFromPayables);
					panelCount++;

					JobRetentionFromPayables panel = new JobRetentionFromPayables();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString() + panelCount.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.MakeFirstSelection();
					}
				}
				break;

				case eDashboardPanelType.JobsRetentionFromReceivables:
				{
					int panelCount = DashboardPanelManager.DefInstance.PanelCountByType(eDashboardPanelType.JobsRetentionFromReceivables);
					panelCount++;

					JobsRetentionFromReceivables panel = new JobsRetentionFromReceivables();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString() + panelCount.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.TabPanelCurrentPanelMisMatchEvent += new TabPanelCurrentPanelMisMatchEventHandler(TabPanelCurrentPanelMisMatch);

					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.MakeFirstSelection();
					}
				}
				break;

				case eDashboardPanelType.DeptIncomeExpenseGraph:
				{
					DeptIncomeExpenseGraph panel = new DeptIncomeExpenseGraph();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.DeptBudgetActualExpenseGraph:
				{
					DeptBudgetActualExpense panel = new DeptBudgetActualExpense();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					// Here ClearData runs only for a single add, right before Populate.
					if (isSingleAdd)
					{
						panel.ClearData();
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.DeptBudgetActualIncomeGraph:
				{
					DeptBudgetActualIncome panel = new DeptBudgetActualIncome();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.BudgetActualExpenseGraph:
				{
					BudgetActualExpense panel = new BudgetActualExpense();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.BudgetActualIncomeGraph:
				{
					BudgetActualIncome panel = new BudgetActualIncome();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.ExpenseComparison:
				{
					ExpenseComparison panel = new ExpenseComparison();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;

				case eDashboardPanelType.IncomeComparison:
				{
					IncomeComparison panel = new IncomeComparison();
						
					panel.Cursor = Cursors.Default;
					panel.Location = new Point(left, top);
					panel.Name = panelType.ToString();
					width = panel.Width + originalResolutionBorderWidthHeight;
					height = panel.Height + originalResolutionBorderWidthHeight;
					panel.Size = new Size(width, height);
					panel.TabIndex = 0;
					panel.TabStop = false;
					panel.PanelTitleMouseDown += new DashboardPanelTitleBarMouseDownEventHandler(TitleMouseDown);
					panel.PanelCloseClicked +=new DashboardPanelCloseClickEventHandler(PanelClose);
					panel.PanelCopyClicked +=new DashboardPanelCopyClickEventHandler(PanelCopy);

					panel.PanelGUID = defaultReference;
	
					this.Controls.Add(panel);

					AddDashboardPanelItem(panelType, colID, locationID, left, top, width, height, defaultReference);
					_dashboardPanels.Add(panel);

					panel.ClearData();

					if (isSingleAdd)
					{
						panel.Populate(connection);
					}
				}
				break;
			}

		}

		/// <summary>
		/// Leaves only the print button, inserts a refresh button before it, sets both tool tips,
		/// and sends clicks of every toolbar button to Btn_Cmd_Click.
		/// </summary>
		private void ConfigureToolBar()
		{
			mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnPrint" });
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.RefreshGrid, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);
			
			mbToolBar1.SetCommandButtonToolTip("btnRefreshGrid", "Refresh the dashboard");
			mbToolBar1.SetCommandButtonToolTip("btnPrint", "Print the dashboard");

			foreach (var item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is ToolStripButton)
				{
					((ToolStripButton)item).Click += new EventHandler(this.Btn_Cmd_Click);
				}
			}
		}

		/// <summary>
		/// Dispatches a toolbar click by button name to the matching menu handler; other names do
		/// nothing.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			var sName = ((ToolStripButton)eventSender).Name;

			if (sName == "btnRefreshGrid")
			{
                mnu_Refresh_Click(Mnu_Refresh, eventArgs);
			}
			else if (sName == "btnPrint")
			{
                Mnu_Print_Click(Mnu_Print, eventArgs);
			}
			else
			{
                return;
			}

		}

		/// <summary>
		/// Records the user's scroll distance, old minus new, for VScroll_ValueChanged and marks
		/// the change as a user scroll.
		/// </summary>
		private void VScroll_Scroll(System.Object sender, ScrollEventArgs e)
		{
            _lastVScroll = (e.OldValue - e.NewValue);
			_isManualVScroll = false;
		}

		/// <summary>
		/// Turns a scroll-value change into a pixel shift of all panels: units × virtual height /
		/// Maximum. E.g. virtual height 1200, Maximum 100, user scroll from 10 to 20: distance -10,
		/// shift -120, so the panels move up 120 pixels. While the bar is hidden, the stored scroll
		/// state is reset.
		/// </summary>
		private void VScroll_ValueChanged(System.Object sender, System.EventArgs e)
		{
            if(VScroll.Visible)
			{
				int adjustment = 0;
				
				// A value set by code is measured from the last seen value, since no Scroll event
				// supplied a distance.
				if (_isManualVScroll)
				{
					int myScrollDifference = _oldVScrollValue - VScroll.Value;
					adjustment = (int)((_VScrollVirtualMaxHeight * (double)(myScrollDifference) )/ VScroll.Maximum);
				}
				else
				{
					adjustment = (int)((_VScrollVirtualMaxHeight * (double)(_lastVScroll) )/ VScroll.Maximum);
				}
				_oldVScrollValue = VScroll.Value;
				AdjustPaneltops(adjustment);

			}
			else
			{ 
				_lastVScroll = 0;
				_oldVScrollValue = 0;
			}
		}

		/// <summary>
		/// Horizontal twin of VScroll_Scroll, feeding HScroll_ValueChanged.
		/// </summary>
		private void HScroll_Scroll(System.Object sender, ScrollEventArgs e)
		{
			_lastHScroll = (e.OldValue - e.NewValue);
			_isManualHScroll = false;
		}
		        
        /// <summary>
        /// Horizontal twin of VScroll_ValueChanged, scaled by the wide-panel width and applied
        /// through AdjustPanelLefts.
        /// </summary>
        private void HScroll_ValueChanged(System.Object sender, System.EventArgs e)
		{
            if(HScroll.Visible)
			{
				int adjustment = 0;
				
				if (_isManualHScroll)
				{
					int myScrollDifference = _oldHScrollValue - HScroll.Value;
					adjustment = (int)((_HScrollVirtualMaxWidth * (double)(myScrollDifference) )/ HScroll.Maximum);
				}
				else
				{
					adjustment = (int)((_HScrollVirtualMaxWidth * (double)(_lastHScroll) )/ HScroll.Maximum);
				}
				_oldHScrollValue = HScroll.Value;
				AdjustPanelLefts(adjustment);

			}
			else
			{ 
				_lastHScroll = 0;
				_oldHScrollValue = 0;
			}
		}

		/// <summary>
		/// Runs once the form is first shown: builds all panels with removal requests blocked,
		/// clears and repaints them, then fills them one by one on a single connection, stamps the
		/// refresh time, fixes both scroll ranges at 0–100 and computes scroll metrics.
		/// Preview-manager events are subscribed last, so requests from the selection form only
		/// arrive after the first build. Closing during the loops returns at once and skips the
		/// rest.
		/// </summary>
		private void MyDashboard_Shown(Object eventSender, System.EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
				_isAddingPanel = true;

				AddPanels(connection);

				foreach (IDashboard panel in _dashboardPanels)
				{
					if (_isClosingForm)
					{
						return;
					}
					panel.ClearData();
					((DashboardPanel)panel).Invalidate(true);
				}

				foreach (IDashboard panel in _dashboardPanels)
				{
					if (_isClosingForm)
					{
						return;
					}
					panel.Populate(connection);
				}

				// The refresh-time label sits at the right edge with a 4-pixel scaled margin.
				lblLastRefreshDayDateTime.Text = "Last refreshed:  " + MBDate.SpellOutLongDate(System.DateTime.Now) + "  " + System.DateTime.Now.ToShortTimeString();
				lblLastRefreshDayDateTime.Left = this.ClientRectangle.Width - lblLastRefreshDayDateTime.Width - (int)(4 * GlobalConstants.dpiFactor);

				// All scroll arithmetic treats Maximum 100 as the full virtual size.
				VScroll.Maximum = 100;
				HScroll.Maximum = 100;

				SetScrollValues();

				_previewManager.PanelAdd += new DashboardPanelPreviewAddPanelEventHandler(OnAddPanel);
				_previewManager.PanelRemove += new DashboardPanelPreviewRemovePanelEventHandler(OnRemovePanel);
				_previewManager.PanelRemoveAll += new DashboardPanelPreviewRemoveAllPanelEventHandler(OnRemoveAllPanel);

				_isAddingPanel = false;
				
			}
		}

		/// <summary>
		/// Prepares the form before it shows: keeps the designer caption, trims the toolbar, runs
		/// the shared form setup, clears the drill-zone, panel and print-page collections of the
		/// manager singletons left from an earlier dashboard, derives _TopPanelsTopBuffer, sets the
		/// auto-load check from stored settings and hides the security menu from non-supervisors.
		/// </summary>
		private void MyDashboard_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				lblLastRefreshDayDateTime.Text = string.Empty;

				this.formBasicCaption = this.Text;

				ConfigureToolBar();
				
				FormManager.Frm_Frm_Lod_Lite(this, false);
								
				// The vertical bar starts just under the header panel, overlapping its last pixel.
				VScroll.Top = this.headerPanel.Top + this.headerPanel.Height - 1;
				VScroll.Top = this.headerPanel.Top + this.headerPanel.Height - 1;

				DashboardDrillZoneManager.DefInstance.DashboardZones.Clear();
				DashboardPanelManager.DefInstance.DashboardPanels.Clear();
				DashboardPanelManager.DefInstance.DashboardPrintPageBMPs.Clear();

				_TopPanelsTopBuffer = this.headerPanel.Height + mbToolBar1.Height + (int)(35 * GlobalConstants.dpiFactor);

				// dbprps.issmpl equal to 1 marks a sample company, for which auto-load is switched
				// off and locked.
				bool sampleCompany = (MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "issmpl", "", "")) == 1) ? true : false;

				if (sampleCompany)
				{
					Mnu_AutoLoad.Checked = false;
					Mnu_AutoLoad.Enabled = false;
				}
				else
				{
					// The setting key is DSHBRDLOAD plus the user name, padded to 150 characters
					// and uppercased.
					string sAutoLoadDU = "DSHBRDLOAD" + GlobalConstants.CurUsr;

					sAutoLoadDU = MBString.Str_Pad_Wrd( sAutoLoadDU, 150, false).ToUpper() ;
					string loadString = MiddleMan.GetField(connection, "MscTbl", "DtaLin", sAutoLoadDU, "dtanme");

					// With no stored row, the dashboard loads after login by default.
					if (loadString == "")
					{
						loadString = "True";
					}

					// Accepts true or false in any case, or a number where any non-zero value
					// counts as true, e.g. -1 checks the item and 0 clears it; any other text
					// reaches double.Parse.
					Mnu_AutoLoad.Checked = (loadString.ToLower().Equals("true") || !(loadString.ToLower().Equals("false")) && Convert.ToBoolean(double.Parse(loadString)));
				}

				if (!Security.IsCurrentUserSupervisor)
				{
					Mnu_Security.Enabled = false;
					Mnu_Options.DropDownItems.Remove(Mnu_Security);
				}

                FormManager.Frm_Frm_Dft(this);
				this.WindowState = FormManager.GetDefaultWindowState(this);
			}

		}

		/// <summary>
		/// Draws drag feedback. While a title bar is held it darkens the current panel; while
		/// moving it brings the panel to the front, auto-scrolls near the top or bottom, finds the
		/// drop slot, draws a 2-pixel black line there and stores the slot's top-left in
		/// _movedPanelPoint. Finally the control is moved to the dragged position. A pass that
		/// finds no valid slot leaves _movedPanelPoint at (0,0).
		/// </summary>
		private void MyDashboard_Paint(Object eventSender, PaintEventArgs e)
		{
			if (_isClosingForm)
			{
				return;
			}

			// With no panel being dragged there is nothing to draw, and a leftover moving flag is
			// cleared.
			if (CurrentPanel == null)
			{
				_IsMovingPanel = false;
				return;
			}

			// Line offset of 4 pixels from panel edges, not scaled by dpi.
			float displayOffset = 4;

			_movedPanelPoint = new Point(0,0);
		
			if (_IsHighlightingPanel)
			{
				((DashboardPanel) CurrentPanel).BackColor = Color.DarkGray;
			}

			if (_IsMovingPanel)
			{
				this.Cursor = Cursors.SizeAll;

				((DashboardPanel)CurrentPanel).BringToFront();
		
				_moveIsPastMidPoint = false;
				_moveToTop = false;
				_moveToBottom = false;

				// Dragging above the top buffer jumps the scroll to 0; dragging within 15 scaled
				// pixels of the bottom jumps to Maximum - (LargeChange - 1), the highest value a
				// user can reach on a WinForms scroll bar.
				if (VScroll.Visible)
				{
					if (_movedPanelLocationY < _TopPanelsTopBuffer)
					{
						_isManualVScroll = true;
				
						if (VScroll.Value != 0)
						{
							VScroll.Value = 0;
							_moveToTop = true;
						}
					}
					else if (_mouseLocation.Y + (int)(15*GlobalConstants.dpiFactor) > this.ClientRectangle.Height)
					{
						_isManualVScroll = true;
						VScroll.Value = VScroll.Maximum - (VScroll.LargeChange - 1);

						_moveToBottom = true;
					}
				}

				{
					// GetNearestPanel sets _moveIsPastMidPoint by ref; a line is drawn only when
					// that panel is not the dragged one and a drop would not simply keep the panel
					// above its next neighbour.
					_nearestPanel = DashboardPanelManager.DefInstance.GetNearestPanel(_mouseLocation, ref _moveIsPastMidPoint);
					if (_nearestPanel != null && _nearestPanel != DashboardPanelManager.DefInstance.CurrentPanel
							 && !MovingPanelOverTopNextPanelInSameColumn(_moveIsPastMidPoint, _nearestPanel))
					{
						Pen blackPen = new Pen(Color.Black);
						blackPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
						blackPen.Width = 2;
				
						int x1 = _nearestPanel.LocationX - (int)displayOffset;
						int x2 = x1 + _nearestPanel.Width + (int)displayOffset;
								
						int lineEdge = 0;
						int y1; 

						// Before the midpoint the line sits 4 pixels above the nearest panel and
						// the slot takes its top; past it the line sits 4 pixels below and the
						// slot starts one gap below its bottom.
						if (!_moveIsPastMidPoint)
						{
							lineEdge = _nearestPanel.LocationY - (int)displayOffset;
							y1 = _nearestPanel.LocationY;
						}
						else
						{
							lineEdge = _nearestPanel.LocationY + _nearestPanel.Height + (int)displayOffset;

							y1 = _nearestPanel.LocationY + _nearestPanel.Height + PANELVERTICALPBORDER;

						}
						e.Graphics.DrawLine(blackPen, x1, lineEdge, x2, lineEdge);
						blackPen.Dispose();

						if (_moveIsPastMidPoint)
						{
							_movedPanelPoint = new Point(_nearestPanel.LocationX, y1);
						}
						else
						{
							_movedPanelPoint = new Point(_nearestPanel.LocationX, y1);
						}
				
					}

					int columnID;
					// No nearest panel: the pointer is past the end of a column or over an empty
					// one, and the column follows from whether the dragged X is at or right of
					// _column1Left.
					if (_nearestPanel == null)
					{
						//This will happen when placing panels at end of list
						columnID = 0;
						if (_movedPanelLocationX >= _column1Left)
						{
							columnID = 1;
						}

						int panelCount =  DashboardPanelManager.DefInstance.PanelsInColumn(columnID);

						// An empty column offers its top slot at the top buffer.
						if (panelCount == 0)
						{
							//First Panel in Column
							Pen blackPen = new Pen(Color.Black);
							blackPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
							blackPen.Width = 2;
					
							int column_X_Position = 0;

							if (columnID == 1)
							{
								column_X_Position = _column1Left;
							}
							else
							{
								column_X_Position = COLUMNZEROLEFTBORDER;
							}


							int x1 = column_X_Position;
							int x2 =  column_X_Position + 
								DashboardPanelManager.DefInstance.CurrentPanel.Width + (int)displayOffset;

							int y1 = _TopPanelsTopBuffer;

							int lineEdge = y1;
							e.Graphics.DrawLine(blackPen, x1, lineEdge, x2, lineEdge);
							blackPen.Dispose();

							int left;
							//Case 1, empty column
							int top = 0;
				
							// The slot's top is the top buffer for a panel now at location 0,
							// otherwise the Y of the first panel in the panel's present column.
							if (DashboardPanelManager.DefInstance.CurrentPanel.LocationID == 0)
							{
								top = _TopPanelsTopBuffer;
							}
							else
							{
								DashboardPanelItem panelNextInColumn =
									(DashboardPanelManager.DefInstance.GetPanelByID(0, 
									DashboardPanelManager.DefInstance.CurrentPanel.ColumnID));
						
								if (panelNextInColumn != null)
								{
									top = panelNextInColumn.LocationY;
								}
							}

						
							if (columnID == 0)
							{
								left = COLUMNZEROLEFTBORDER;
							}
							else
							{
								left = _column1Left;
							}

							_movedPanelPoint = new Point(left, top);			
						}
						else
						{
							//Nearest panel is next in existing column
							columnID = DashboardPanelManager.DefInstance.CurrentPanel.ColumnID;
					
							// Uses the control's current, dragged position.
							int oldLeftOfCurrentPanel = ((DashboardPanel)CurrentPanel).Location.X;

							int rightOfPanel = oldLeftOfCurrentPanel + ((DashboardPanel)CurrentPanel).Width;

							//This is in case dragging left or right onto opposite column, without moving
							//	below column 0 border
							columnID = -1;

							// A column-1 panel whose left edge is left of _column1Left is crossing
							// into column 0, a column-0 panel whose right edge reaches
							// _column1Left is crossing into column 1, and otherwise columnID stays
							// -1.
							if (DashboardPanelManager.DefInstance.CurrentPanel.ColumnID == 1 && 
									oldLeftOfCurrentPanel < _column1Left)
							{
								columnID = 0;
							}

							if (DashboardPanelManager.DefInstance.CurrentPanel.ColumnID == 0 && 
									rightOfPanel >= _column1Left)
							{
								columnID = 1;
							}

							if (columnID > -1)
							{
												
								// Crossing columns: a dragged top at or below the slot after the
								// target column's last panel puts the slot at the end; otherwise,
								// with the pointer flagged above the top border, the slot goes
								// before the first panel.
								panelCount =  DashboardPanelManager.DefInstance.PanelsInColumn(columnID);

								DashboardPanelItem lastPanelInColumn = 
									(DashboardPanelManager.DefInstance.GetPanelByID(panelCount - 1, 
									columnID));

								if (lastPanelInColumn != null && _movedPanelLocationY >= 
									lastPanelInColumn.LocationY + lastPanelInColumn.Height + PANELVERTICALPBORDER)
								{

									Pen blackPen = new Pen(Color.Black);

									blackPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

									blackPen.Width = 2;

									int x1 = 0;
									if (columnID == 1)
									{
										x1 = _column1Left;
									}
									else
									{
										x1 = COLUMNZEROLEFTBORDER;
									}

									int x2 = lastPanelInColumn.LocationX + 
										lastPanelInColumn.Width + (int)displayOffset;

									// The line sits 8 pixels below the last panel, never above the
									// top buffer.
									int y1 = lastPanelInColumn.LocationY 
										+ lastPanelInColumn.Height 
										+ (int)displayOffset*2;

									if (y1 < _TopPanelsTopBuffer)
									{
										y1 = _TopPanelsTopBuffer;
									}

									int lineEdge =  y1;

									e.Graphics.DrawLine(blackPen, x1, lineEdge, x2, lineEdge);
									blackPen.Dispose();

									// Overriding _nearestPanel and the midpoint flag makes
									// ShufflePanels number the drop as last location + 1.
									_nearestPanel = lastPanelInColumn;
									_moveIsPastMidPoint = true;
									int y2;  
									y2 = lastPanelInColumn.LocationY 
										+ lastPanelInColumn.Height + PANELVERTICALPBORDER;

									_movedPanelPoint = new Point(x1, y2);
								}
								else
								{
									if (_topOfPanelMovedAboveTopBorder)
									{
							
										DashboardPanelItem firstPanelInColumn = 
											DashboardPanelManager.DefInstance.GetPanelByID(0, 
											columnID);

										if (firstPanelInColumn != null && firstPanelInColumn.DashboardDefaultReference 
											!= DashboardPanelManager.DefInstance.CurrentPanel.DashboardDefaultReference)
										{
											Pen blackPen = new Pen(Color.Black);

											blackPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

											blackPen.Width = 2;

											int x1 = 0 ;
											if (columnID == 1)
											{
												x1 = _column1Left;
											}
											else
											{
												x1 = COLUMNZEROLEFTBORDER;
											}
					
											int x2 = firstPanelInColumn.LocationX + 
												firstPanelInColumn.Width + (int)displayOffset;

											int y1 = _TopPanelsTopBuffer - (int)displayOffset;

									
											int lineEdge =  y1;
					
											e.Graphics.DrawLine(blackPen, x1, lineEdge, x2, lineEdge);
											blackPen.Dispose();
									
											_nearestPanel = firstPanelInColumn;
									
											int y2 = _TopPanelsTopBuffer;
							
											_movedPanelPoint = new Point(x1, y2);
										}
									}
								}
							}
							else
							{
								//Nearest panel is in middle of column and we're in the upper half looking at the lower half 
								//of a panel
								columnID = DashboardPanelManager.DefInstance.CurrentPanel.ColumnID;

								// Same column without a nearest panel: the column's last panel is
								// used when the drag is below its slot, the first panel after a
								// jump to the top or when the last panel is the dragged one, and
								// the last panel again after a jump to the bottom.
								DashboardPanelItem pseudoNearestPanel = DashboardPanelManager.DefInstance.GetPanelByID(panelCount - 1, columnID);

								if (!_moveToBottom && pseudoNearestPanel != null && pseudoNearestPanel.DashboardDefaultReference != 
									DashboardPanelManager.DefInstance.CurrentPanel.DashboardDefaultReference)
								{
						
									if (_movedPanelLocationY >= pseudoNearestPanel.LocationY + pseudoNearestPanel.Height + PANELVERTICALPBORDER)
									{
										Pen blackPen = new Pen(Color.Black);

										blackPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

										blackPen.Width = 2;

										int x1 = 0;
										if (columnID == 1)
										{
											x1 = _column1Left;
										}
										else
										{
											x1 = COLUMNZEROLEFTBORDER;
										}
					
										int x2 = pseudoNearestPanel.LocationX + 
											pseudoNearestPanel.Width + (int)displayOffset;

										int y1 = pseudoNearestPanel.LocationY 
											+ pseudoNearestPanel.Height 
											+ (int)displayOffset*2;

										int lineEdge =  y1;

										e.Graphics.DrawLine(blackPen, x1, lineEdge, x2, lineEdge);
										blackPen.Dispose();
										_nearestPanel = pseudoNearestPanel;
										_moveIsPastMidPoint = true;

										int y2 = pseudoNearestPanel.LocationY 
											+ pseudoNearestPanel.Height + PANELVERTICALPBORDER;

										_movedPanelPoint = new Point(x1, y2);
									}
								}

								// After scrolling to the top, or when the chosen panel is the
								// dragged one, the first panel is tried; a dragged top at or above
								// its top puts the slot above it.
								if (_moveToTop || pseudoNearestPanel == null ||
									pseudoNearestPanel.DashboardDefaultReference == DashboardPanelManager.DefInstance.CurrentPanel.DashboardDefaultReference)
								{
									pseudoNearestPanel = DashboardPanelManager.DefInstance.GetPanelByID(0, columnID);

									if (pseudoNearestPanel != null && pseudoNearestPanel.DashboardDefaultReference != 
										DashboardPanelManager.DefInstance.CurrentPanel.DashboardDefaultReference)
									{
										if (_movedPanelLocationY <= pseudoNearestPanel.LocationY)
										{

											Pen blackPen = new Pen(Color.Black);

											blackPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

											blackPen.Width = 2;

											int x1 = 0;
											if (columnID == 1)
											{
												x1 = _column1Left;
											}
											else
											{
												x1 = COLUMNZEROLEFTBORDER;
											}
					
											int x2 = pseudoNearestPanel.LocationX + 
												pseudoNearestPanel.Width + (int)displayOffset;

											int y1 = _TopPanelsTopBuffer - (int)displayOffset;

											int lineEdge =  y1;
					
											e.Graphics.DrawLine(blackPen, x1, lineEdge, x2, lineEdge);
											blackPen.Dispose();
											_nearestPanel = pseudoNearestPanel;
									
											int y2 = _TopPanelsTopBuffer;
							
											_movedPanelPoint = new Point(x1, y2);
										}
									}
								}
						
								// After scrolling to the bottom, or when the chosen panel is the
								// dragged one, the last panel is tried; a dragged top at or below
								// its top puts the slot after it.
								if (_moveToBottom || pseudoNearestPanel == null ||
									pseudoNearestPanel.DashboardDefaultReference == DashboardPanelManager.DefInstance.CurrentPanel.DashboardDefaultReference)
								{
									pseudoNearestPanel = DashboardPanelManager.DefInstance.GetPanelByID(panelCount - 1, columnID);

									if (pseudoNearestPanel != null && pseudoNearestPanel.DashboardDefaultReference != 
										DashboardPanelManager.DefInstance.CurrentPanel.DashboardDefaultReference)
									{
										if (_movedPanelLocationY >= pseudoNearestPanel.LocationY)
										{

											Pen blackPen = new Pen(Color.Black);

											blackPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

											blackPen.Width = 2;

											int x1 = 0;
											if (columnID == 1)
											{
												x1 = _column1Left;
											}
											else
											{
												x1 = COLUMNZEROLEFTBORDER;
											}
					
											int x2 = pseudoNearestPanel.LocationX + 
												pseudoNearestPanel.Width + (int)displayOffset;

											int y1 = pseudoNearestPanel.LocationY 
												+ pseudoNearestPanel.Height 
												+ (int)displayOffset*2;

											int lineEdge =  y1;

											e.Graphics.DrawLine(blackPen, x1, lineEdge, x2, lineEdge);
											blackPen.Dispose();
											_nearestPanel = pseudoNearestPanel;
											_moveIsPastMidPoint = true;

											int y2 = pseudoNearestPanel.LocationY 
												+ pseudoNearestPanel.Height + PANELVERTICALPBORDER;
						
											_movedPanelPoint = new Point(x1, y2);									
										}
									}
								}

								// A pointer just above the top border ends with the slot above the
								// first panel, overriding the choices before.
								if (_topOfPanelMovedAboveTopBorder)
								{
									pseudoNearestPanel = DashboardPanelManager.DefInstance.GetPanelByID(0, columnID);

									if (pseudoNearestPanel != null && pseudoNearestPanel.DashboardDefaultReference != 
										DashboardPanelManager.DefInstance.CurrentPanel.DashboardDefaultReference)
									{
										Pen blackPen = new Pen(Color.Black);

										blackPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

										blackPen.Width = 2;

										int x1 = 0;
										if (columnID == 1)
										{
											x1 = _column1Left;
										}
										else
										{
											x1 = COLUMNZEROLEFTBORDER;
										}
					
										int x2 = pseudoNearestPanel.LocationX + 
											pseudoNearestPanel.Width + (int)displayOffset;

										int y1 = _TopPanelsTopBuffer - (int)displayOffset;

										int lineEdge =  y1;
					
										e.Graphics.DrawLine(blackPen, x1, lineEdge, x2, lineEdge);
										blackPen.Dispose();
										_nearestPanel = pseudoNearestPanel;
												
										int y2 = _TopPanelsTopBuffer;
						
										_movedPanelPoint = new Point(x1, y2);
									}
								}
							}
						}
					}
				}

				((DashboardPanel) CurrentPanel).Location = new Point(_movedPanelLocationX, _movedPanelLocationY);
			}
		}
  

		/// <summary>
		/// True when the pointer is in the upper half of the panel directly below the dragged one
		/// in the same column; a drop there would leave the order unchanged, so Paint draws no
		/// line. The parameters shadow the fields of the same names.
		/// </summary>
		private bool MovingPanelOverTopNextPanelInSameColumn(bool _moveIsPastMidPoint, DashboardPanelItem _nearestPanel)
		{
			// Check for movement over the next item in same column
			bool movingOverNextPanel = false;
			if(!_moveIsPastMidPoint && _nearestPanel != null && DashboardPanelManager.DefInstance.CurrentPanel.ColumnID == _nearestPanel.ColumnID &&
				(_nearestPanel.LocationID - DashboardPanelManager.DefInstance.CurrentPanel.LocationID) == 1)
			{
				movingOverNextPanel = true;
			}
			return movingOverNextPanel;
		}

		/// <summary>
		/// Recomputes scroll metrics, hides the refresh label if it would overlap the links, and
		/// refits the title to the new width.
		/// </summary>
		private void MyDashboard_Resize(System.Object sender, System.EventArgs e)
		{
			SetScrollValues();
			SetLastRefreshedVisibility();

			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);	
		}

		/// <summary>
		/// The label stays visible only while its left edge is right of the right end of the
		/// rightmost shown link label.
		/// </summary>
		private void SetLastRefreshedVisibility()
		{
			if (lblCancelChange.Visible)
			{
				lblLastRefreshDayDateTime.Visible = (lblLastRefreshDayDateTime.Left > (lblCancelChange.Left + lblCancelChange.Width));
			}
			else
			{
				lblLastRefreshDayDateTime.Visible = (lblLastRefreshDayDateTime.Left > (lblAddRemove.Left + lblAddRemove.Width));
			}
		}

		
		/// <summary>
		/// Stops panel queries and pumps messages so they can end, cancels a running drill-down
		/// when the user closes, may open DashboardSecurity, and closes dashboard print previews.
		/// Any exception is logged and the close goes on.
		/// </summary>
		private void MyDashboard_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// Set first so the populate loops in MyDashboard_Shown and Paint stop while
					// closing.
					_isClosingForm = true;
					this.StopQueries();

					Application.DoEvents();

					if (e.CloseReason == CloseReason.UserClosing)
					{
						if (Cmd_Cancel.Visible)
						{
							Cmd_Cancel_Click(Cmd_Cancel, e);

							Application.DoEvents();
						}
					}

					// The security form is only considered when this dashboard is the active
					// window and not minimized.
					if (!(this.Handle.ToInt32() == GetActiveWindow() && WindowState != FormWindowState.Minimized)) // API
					{

					}
					else
					{
						string aString = MiddleMan.GetField(connection, "dbprps", "dshbrd", "", "");

						//Will have to find Executive, because the dashboard isn't found when
						//checking for table access groups
						if (aString.IndexOf("Executive") + 1 == 0 && DBFunctions.Dbs_Rcd_Cnt(connection, "grplst") > 0)
						{
							FormManager.Frm_Shw_Frm(DashboardSecurity.DefInstance, 1);
						}
					}
				
					// Forms are collected first and closed afterwards, so closing does not change
					// Application.OpenForms while it is being enumerated.
					List<Form> theOpenForm = new List<Form>();
					
					//Close all open dashboard preview screens. When the dashboard print pages
					//are populated, it is assumed that the user printed from the dashboard screen
					if (DashboardPanelManager.DefInstance.DashboardPrintPageBMPs.Count > 0)
					{
						FormCollection forms = Application.OpenForms;
						
						foreach (Form form in forms)
						{
							// Matching is by form name and caption, both uppercased.
							if (form.Name.ToUpper() == "REPORTPREVIEWER" && form.Text.ToUpper() == "01- DASHBOARD")
							{
								theOpenForm.Add(form);
							}
						}

						if (theOpenForm.Count > 0)
						{
							MBMessageBox.mbMsgBox("The Dashboard print preview screen will also be closed.");
						}

						for (int n = 0; n < theOpenForm.Count; n++)
						{
							if (theOpenForm[n] is VbxForm)
							{
								((VbxForm)theOpenForm[n]).Close();
							}
							else
							{
								theOpenForm[n].Close();
							}
						}
					}


				}
			}
			catch(Exception ex)
			{
				Log.Exception(ex, "", "");
			}
		}

		/// <summary>
		/// Deletes the temporary print-page bitmaps, closes the panel selection form and drops its
		/// shared instance, offers to save layout changes, then unloads the form through
		/// FormManager.
		/// </summary>
		private void MyDashboard_FormClosed(System.Object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			foreach(string bmpItem in DashboardPanelManager.DefInstance.DashboardPrintPageBMPs)
			{
				FileIO.Delete(bmpItem);
			}

			if (DashboardPanelSelection.HasInstance())
			{
				DashboardPanelSelection.DefInstance.Close();
				DashboardPanelSelection.DefInstance = null;
			}
			
			if (Changes)
			{
				if (MBMessageBox.mbMsgBox("Do you want to save your dashboard layout changes?",
					MsgBoxStyle.YesNo) == MsgBoxResult.Yes)
				{
					this.SaveDashboardLayout();
				}
			}

            FormManager.Frm_Unl_Glb(this);
		}
		
		/// <summary>
		/// Asks every panel to stop its running query; used when closing.
		/// </summary>
		private void StopQueries()
		{
			foreach (IDashboard panel in _dashboardPanels)
			{
				panel.StopQuery();
			}
		}

		/// <summary>
		/// Tracks the drag while the form holds mouse capture, which TitleMouseDown sets. Pointer
		/// positions left of the column-0 border, right of or below the client area, or more than
		/// one pixel above the top buffer are ignored, so the panel cannot be dragged there. An
		/// accepted position sets the dragged location and repaints, and Paint does the rest.
		/// </summary>
		private void MyDashboard_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
			if (this.Capture == false)
			{
				return;
			}

			if (_mouseLocation == e.Location)
			{
				return;
			}

			if (e.Location.X < COLUMNZEROLEFTBORDER)
			{
				return;
			}

			this._topOfPanelMovedAboveTopBorder = false;
			// E.g. with a top buffer of 90, Y 89 sets the above-border flag and continues, while Y
			// 88 sets it and returns.
			if (e.Location.Y < _TopPanelsTopBuffer)
			{
				_topOfPanelMovedAboveTopBorder = true;

				if (e.Location.Y < _TopPanelsTopBuffer - 1)
				{
					return;
				}
			}

			if (e.Location.X > this.ClientRectangle.Width)
			{
				return;
			}
			if (e.Location.Y > this.ClientRectangle.Height)
			{
				return;
			}

			_mouseLocation = e.Location;
			
			// Subtract the mouse movement from the picture location
			_movedPanelLocationX = _mouseLocation.X - _originalMouseDownX; 
			_movedPanelLocationY = _mouseLocation.Y - _originalMouseDownY;
			
			_IsMovingPanel = true;
			
			// Invalidate makes MyDashboard_Paint pick the drop slot for the new position.
			this.Invalidate();
		}

		/// <summary>
		/// Ends a title-bar press. After a drag with a chosen slot it snaps the control to the
		/// slot, reorders the model through ShufflePanels, recomputes scroll metrics, shifts panels
		/// to keep the scroll position when the virtual size changed, and marks the layout changed;
		/// without a slot it returns the control to its model position. Colors, capture and
		/// CurrentPanel are reset in every case.
		/// </summary>
		private void MyDashboard_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Cursor = Cursors.Default;

			if (CurrentPanel != null)
			{
				
				if (_IsHighlightingPanel)
				{
					_IsHighlightingPanel = false;

					((DashboardPanel) CurrentPanel).BackColor = Color.White;

					if (_IsMovingPanel)
					{
						_IsMovingPanel = false;

						if (_movedPanelPoint.X != 0 || _movedPanelPoint.Y != 0)
						{
								
							//Make sure the panel is where it should be, not it's dragged location
							((DashboardPanel) CurrentPanel).Location = new Point(_movedPanelPoint.X, _movedPanelPoint.Y);

							this.ShufflePanels(_movedPanelPoint.X, _movedPanelPoint.Y);
					
							// Old sizes are kept to measure how much the content grew or shrank.
							int oldVersionVScrollMaxHeight = _VScrollVirtualMaxHeight;
							int oldVersionHScrollMaxHeight = _HScrollVirtualMaxWidth;

							SetScrollValues();

							int offsetDifference = oldVersionVScrollMaxHeight - _VScrollVirtualMaxHeight;

							if (offsetDifference != 0)
							{
								// The size change times the scroll fraction gives the shift; e.g.
								// height 1200 to 1000 at Value 50 of 100 moves the panels down 100
								// pixels. Vertical shifts apply on any change, horizontal ones
								// only when the width shrank.
								int adjustment = (int)((double)(offsetDifference) * (VScroll.Value) / VScroll.Maximum);

								AdjustPaneltops(adjustment);
							}

							offsetDifference = oldVersionHScrollMaxHeight - _HScrollVirtualMaxWidth;
							if (offsetDifference > 0)
							{
								int adjustment = (int)((double)(offsetDifference) * (HScroll.Value) / HScroll.Maximum);

								AdjustPanelLefts(adjustment);
							}
							
							// Enables the cancel link and menu so the change can be undone.
							Changes = true;

							lblCancelChange.Visible = true;
							Mnu_CancelLayoutChanges.Enabled = true;
						}
						else
						{
							//not moved, recenter
							((DashboardPanel) CurrentPanel).Location = new Point(DashboardPanelManager.DefInstance.CurrentPanel.LocationX, 
								DashboardPanelManager.DefInstance.CurrentPanel.LocationY);
						}
					}
				}

				this.SetBorderColor(false);
			}

			this.Capture = false;

			// Repainting erases the insertion line, and the control brought to front in Paint goes
			// back.
			if (CurrentPanel != null)
			{
				this.Invalidate();//Redraw all the panels
				((DashboardPanel) CurrentPanel).SendToBack();
			}

			CurrentPanel = null;
		}
				
		/// <summary>
		/// Scrolls by one SmallChange per wheel event, clamped between 0 and Maximum - (LargeChange
		/// - 1), the highest value a user can reach; the manual flag makes ValueChanged measure the
		/// shift from the old value.
		/// </summary>
		private void OnMouseWheel(Object eventSender, MouseEventArgs eventArgs)
		{
			if (eventArgs.Delta < 0)
			{
				// Scroll down.
				_isManualVScroll = true;
				if (VScroll.Value + VScroll.SmallChange > (VScroll.Maximum - (VScroll.LargeChange - 1)))
				{
					VScroll.Value = VScroll.Maximum - (VScroll.LargeChange - 1);
				}
				else
				{
					VScroll.Value += VScroll.SmallChange;
				}
			}
			else
			{
				// Scroll up.
				_isManualVScroll = true;
				if (VScroll.Value - VScroll.SmallChange < 0)
				{
					VScroll.Value = 0;
				}
				else
				{
					VScroll.Value -= VScroll.SmallChange;
				}
			}
		}

		/// <summary>
		/// Lets the base form handle the key first, then adds dashboard keys: Tab and Shift+Tab
		/// move between drill zones and panels and are always consumed; Enter goes to the current
		/// panel and is consumed; arrows, Page Down (Keys.Next), Page Up (Keys.Prior), Home and End
		/// scroll while the vertical bar shows; Escape closes the form. Other keys return the base
		/// result.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
		{
            bool commandProcessed = base.ProcessCmdKey(ref msg, keyData);

			bool tabPressed = false;
			bool shiftPressed = false;

			if (keyData == System.Windows.Forms.Keys.Tab)
			{
				tabPressed = true;
			}
			// Shift+Tab arrives as Tab combined with Shift, so it sets only shiftPressed, while
			// plain Tab sets only tabPressed; shiftPressed tells the panel to go backwards.
			if (keyData == (Keys.Tab | Keys.Shift))
			{
				shiftPressed = true;
			}

			if (tabPressed | shiftPressed)
			{
				if (DashboardPanelManager.DefInstance.CurrentPanel != null)
				{
					eDashboardPanelTabResult dashboardPanelTabResult = eDashboardPanelTabResult.OK;

					SetCurrentPanel();
					// The panel moves within its own drill zones and reports OK, or asks to leave
					// for the next or previous panel.
					dashboardPanelTabResult = CurrentPanel.TabPressed(shiftPressed);

					switch (dashboardPanelTabResult)
					{
						case eDashboardPanelTabResult.OK:
						break;

						case eDashboardPanelTabResult.NextPanel:
						{
							DashboardPanelItem panelItem = DashboardPanelManager.DefInstance.GetNextPanel();
							if (panelItem != null)
							{
								// The new panel becomes current, is scrolled into view and gets
								// focus on its first zone, or its last one when going backwards.
								DashboardPanelManager.DefInstance.SetCurrentPanel(panelItem.DashboardDefaultReference, true);

								AdjustScroll();

								SetCurrentZoneToFirst();
							}
						}
						break;

						case eDashboardPanelTabResult.PreviousPanel:
						{
							DashboardPanelItem panelItem = DashboardPanelManager.DefInstance.GetPreviousPanel();
							if (panelItem != null)
							{
								DashboardPanelManager.DefInstance.SetCurrentPanel(panelItem.DashboardDefaultReference, true);

								AdjustScroll();

								SetCurrentZoneToLast();
							}
						}
						break; 
					}//End switch
				}//End if 
				else
				{
					// With no current panel, Tab starts at the first panel of column 0.
					DashboardPanelItem panelItem = DashboardPanelManager.DefInstance.GetPanelByID(0, 0);
					if (panelItem != null)
					{
						DashboardPanelManager.DefInstance.SetCurrentPanel(panelItem.DashboardDefaultReference, true);

						AdjustScroll();

						SetCurrentZoneToFirst();
					}
				}
				return true;
			}
			else if (keyData == System.Windows.Forms.Keys.Return)
			{
				if (DashboardPanelManager.DefInstance.CurrentPanel != null)
				{
					SetCurrentPanel();
					CurrentPanel.ReturnKeyPressed();
				}
				return true;
			}
			else if (VScroll.Visible)
			{
				
				if (keyData == System.Windows.Forms.Keys.Down)
				{
				
					// Scroll down.
					_isManualVScroll = true;
					if (VScroll.Value + VScroll.SmallChange > (VScroll.Maximum - (VScroll.LargeChange - 1)))
					{
						VScroll.Value = VScroll.Maximum - (VScroll.LargeChange - 1);
					}
					else
					{
						VScroll.Value += VScroll.SmallChange;
					}
				}
				if (keyData == System.Windows.Forms.Keys.Up)
				{
					
					// Scroll up.
					_isManualVScroll = true;
					if (VScroll.Value - VScroll.SmallChange < 0)
					{
						VScroll.Value = 0;
					}
					else
					{
						VScroll.Value -= VScroll.SmallChange;
					}
				}
				if (keyData == System.Windows.Forms.Keys.Next)
				{
									
					// Scroll down.
					_isManualVScroll = true;
					if (VScroll.Value + VScroll.LargeChange > (VScroll.Maximum - (VScroll.LargeChange - 1)))
					{
						VScroll.Value = VScroll.Maximum - (VScroll.LargeChange - 1);
					}
					else
					{
						VScroll.Value += VScroll.LargeChange;
					}
				}
				if (keyData == System.Windows.Forms.Keys.Prior)
				{
					

					// Scroll up.
					_isManualVScroll = true;
					if (VScroll.Value - VScroll.LargeChange < 0)
					{
						VScroll.Value = 0;
					}
					else
					{
						VScroll.Value -= VScroll.LargeChange;
					}
				}
				if (keyData == System.Windows.Forms.Keys.Home)
				{
					// scroll to top of scroll bar
					_isManualVScroll = true;
					VScroll.Value = 0;					
				}
				if (keyData == System.Windows.Forms.Keys.End)
				{
					// scroll to bottom of scroll bar
					_isManualVScroll = true;
					VScroll.Value = VScroll.Maximum - (VScroll.LargeChange - 1);
				}

				// Cleared after any key scrolling; assigning Value raises ValueChanged at once, so
				// the shifts are already done.
				_isManualVScroll = false;
			}
			
			if (keyData == System.Windows.Forms.Keys.Escape)
			{
				Close();
			}

			return commandProcessed;

		}

		/// <summary>
		/// Handler for a panel's mismatch event; lets the matching control tidy up through CleanUp.
		/// </summary>
		private void TabPanelCurrentPanelMisMatch (DashboardPanelItem panelItem)
		{
			foreach (IDashboard panel in _dashboardPanels)
			{
				if (panel.PanelGUID == panelItem.DashboardDefaultReference)
				{
					panel.CleanUp();
					break;
				}
			}
		}

		/// <summary>
		/// Close button on a panel: removes the manager's current panel the same way the selection
		/// form does, then refreshes that form's buttons if it is open.
		/// </summary>
		private void PanelClose(object sender)
		{
			if (DashboardPanelManager.DefInstance.CurrentPanel != null)
			{
				PanelRemoveEventArgs myEvent = new PanelRemoveEventArgs(DashboardPanelManager.DefInstance.CurrentPanel.DashboardPanelType,
					DashboardPanelManager.DefInstance.CurrentPanel.DashboardDefaultReference);
				OnRemovePanel(myEvent);

				if (DashboardPanelSelection.HasInstance())
				{
					DashboardPanelSelection.DefInstance.SetAddRemoveButtons();
				}
			}
		}

		/// <summary>
		/// Copy button on a panel: copies the manager's current panel to the clipboard as an image.
		/// </summary>
		private void PanelCopy(object sender)
		{
			PanelCopyEventArgs myEvent = new PanelCopyEventArgs(DashboardPanelManager.DefInstance.CurrentPanel.DashboardPanelType,
				DashboardPanelManager.DefInstance.CurrentPanel.DashboardDefaultReference);
			OnCopyPanel(myEvent);
		}

		/// <summary>
		/// Starts a possible drag: remembers the press point, resolves CurrentPanel from the
		/// manager's current item, shades the others and captures the mouse so MouseMove and
		/// MouseUp reach the form even outside the panel.
		/// </summary>
		private void TitleMouseDown(object sender, PanelTitleMouseDownEventArgs e)
		{
			_IsHighlightingPanel = true;
			_originalMouseDownX = e.XPosition;
			_originalMouseDownY = e.YPosition;

			SetCurrentPanel();
			SetBorderColor(true);
			this.Invalidate();
			this.Capture = true; //capture streaming mouse events
		}

		/// <summary>
		/// Finds the panel by type or reference, prepares it with CleanForPrinting, draws it to a
		/// bitmap, puts the image on the clipboard, disposes the bitmap and restores the panel with
		/// ResetForPrinting. Clipboard errors are swallowed, and the confirmation only shows on
		/// success.
		/// </summary>
		private void OnCopyPanel(PanelCopyEventArgs e)
		{
			eDashboardPanelType panelType = e.ThisPanelType;
			string defaultReference = e.ThisPanelDefaultReference;

			DashboardPanelItem panelItem = 
				DashboardPanelManager.DefInstance.GetPanelByTypeOrDefaultRef(panelType, defaultReference);
				
			if (panelItem != null)
			{
				foreach (IDashboard panel in _dashboardPanels)
				{
					if (panel.PanelGUID == panelItem.DashboardDefaultReference)
					{
						panel.CleanForPrinting();
						DashboardPanel dashboardPanelObj = (DashboardPanel)panel;

						bool success = false;

						if (dashboardPanelObj != null)
						{
							Bitmap panelBitmap = ConvertPanelToBitmap(dashboardPanelObj);

							if (panelBitmap != null)
							{
								try
								{
									Clipboard.Clear();
									Clipboard.SetImage(panelBitmap);
										
									success = true;
								}
								catch
								{
									//ignore
								}

								panelBitmap.Dispose();
							}    
						}

						panel.ResetForPrinting();

						if (success)
						{
							MBMessageBox.mbMsgBox("The selected dashboard content has been copied to the clipboard.");
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Removes one panel unless a build or refresh is running. The removed item is made the
		/// manager's current panel first, because MovePanelToNewLocation lifts the panels below by
		/// the current panel's height plus the gap. Then the control leaves the form and
		/// _dashboardPanels, its reference is queued for deletion on save, column 1 is realigned if
		/// column 0 lost width, and scroll metrics are updated.
		/// </summary>
		private void OnRemovePanel(PanelRemoveEventArgs e)
		{
			if (!_isAddingPanel)
			{
				eDashboardPanelType panelType = e.ThisPanelType;
				string defaultReference = e.ThisPanelDefaultReference;

				DashboardPanelItem panelItem = DashboardPanelManager.DefInstance.GetPanelByTypeOrDefaultRef(panelType, defaultReference);

				if (panelItem != null)
				{
					defaultReference = panelItem.DashboardDefaultReference;

					int deleteColumn = panelItem.ColumnID;
					int deleteLocation = panelItem.LocationID;

					DashboardPanelManager.DefInstance.CurrentPanel = panelItem;
					DashboardPanelManager.DefInstance.DashboardPanels.Remove(panelItem);

					// E.g. IDs 0 to 3 with 1 removed: count 3, gap 1, panel 2 moves up to 1; then
					// gap 2, panel 3 moves up to 2; then -1.
					int missingPanelLocationID  = FindGapInLocationID(deleteColumn);

					while (missingPanelLocationID  > -1)
					{
						DashboardPanelItem pseudoNearestPanel = 
							DashboardPanelManager.DefInstance.GetPanelByID(missingPanelLocationID + 1, deleteColumn);

						if (pseudoNearestPanel != null)
						{
							MovePanelToNewLocation(pseudoNearestPanel, false);
						}

						missingPanelLocationID  = FindGapInLocationID(deleteColumn);
					}

				
					DashboardPanel panelControl = GetPanelControl(defaultReference);
					if (panelControl != null)
					{
						this.Controls.Remove(panelControl);
					}

					RemoveDashboardPanel(defaultReference);
					_panelsToRemove.Add(defaultReference);

					if (DashboardPanelManager.DefInstance.DashboardPanels.Count == 0)
					{
						DashboardPanelManager.DefInstance.CurrentPanel = null;
					}

					if (deleteColumn == 0)
					{
						int original_Column1_Left = _column1Left;

						int widestColumn = DashboardPanelManager.DefInstance.GetWidthOfLargestPanelInColumnZero();

						if (widestColumn > 0)
						{
							this._column1Left = widestColumn + COLUMNZEROLEFTBORDER + COLUMNZERORIGHTBORDER;
						}

						if (original_Column1_Left != _column1Left)
						{
							AdjustColumn1PanelsLeftPosition();
						}
					}

					// Panels are shifted only when the virtual size shrank, by the loss times the
					// scroll fraction, keeping the view in proportion.
					if(VScroll.Visible || HScroll.Visible)
					{
						int myScrollHeight = _VScrollVirtualMaxHeight;
						int myScrollWidth = _HScrollVirtualMaxWidth;

						SetScrollValues();
						int adjust = myScrollHeight - _VScrollVirtualMaxHeight;

						if (adjust > 0)
						{
							int adjustment = (int)((double)(adjust * (double)VScroll.Value / VScroll.Maximum));

							AdjustPaneltops(adjustment);
						}

						adjust = myScrollWidth - _HScrollVirtualMaxWidth;

						if (adjust > 0)
						{
							int adjustment = (int)((double)(adjust * (double)HScroll.Value / HScroll.Maximum));

							AdjustPanelLefts(adjustment);
						}
					}

					Changes = true;

					lblCancelChange.Visible = true;
					Mnu_CancelLayoutChanges.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Removes every panel of one type, e.g. all instances of a job panel, with the same steps
		/// as OnRemovePanel for each one.
		/// </summary>
		private void OnRemoveAllPanel(PanelRemoveAllEventArgs e)
		{
			if (!_isAddingPanel)
			{
				eDashboardPanelType panelType = e.ThisPanelType;

				// References are stored from index 1 after growing the array by one per match, so
				// index 0 stays null and the loop below starts at 1; two matches give an array of
				// length 3.
				string[] panelDefaultReferences = new string[0];

				int idCount = 0;
                
                // References are gathered before anything is removed, because removing from the
                // list being enumerated would break the loop.
                foreach (DashboardPanelItem panelItem in DashboardPanelManager.DefInstance.DashboardPanels)
				{
					if (panelItem.DashboardPanelType == panelType)
					{
						idCount++;
						Array.Resize(ref panelDefaultReferences, idCount + 1);
						panelDefaultReferences[idCount] = panelItem.DashboardDefaultReference;
					}
				}

				for (int n = 1; n < panelDefaultReferences.Length; n++)
				{
					DashboardPanelItem panelItem = DashboardPanelManager.DefInstance.GetPanelByDefaultRef(panelDefaultReferences[n]);

					if (panelItem != null)
					{
						int deleteColumn = panelItem.ColumnID;
						int deleteLocation = panelItem.LocationID;

						DashboardPanelManager.DefInstance.CurrentPanel = panelItem;
						DashboardPanelManager.DefInstance.DashboardPanels.Remove(panelItem);

						int missingPanelLocationID  = FindGapInLocationID(deleteColumn);

						while (missingPanelLocationID  > -1)
						{
							DashboardPanelItem pseudoNearestPanel = 
								DashboardPanelManager.DefInstance.GetPanelByID(missingPanelLocationID + 1, deleteColumn);

							if (pseudoNearestPanel != null)
							{
								MovePanelToNewLocation(pseudoNearestPanel, false);
							}

							missingPanelLocationID  = FindGapInLocationID(deleteColumn);
						}

						// Although the RemoveAll is one panel group, different panels within the group may have 
						// unique DefaultReference
						string panelDefaultReference = panelItem.DashboardDefaultReference;

						DashboardPanel panelControl = GetPanelControl(panelDefaultReference);
						if (panelControl != null)
						{
							this.Controls.Remove(panelControl);
						}

						RemoveDashboardPanel(panelDefaultReference);
						_panelsToRemove.Add(panelDefaultReference);

						if (DashboardPanelManager.DefInstance.DashboardPanels.Count == 0)
						{
							DashboardPanelManager.DefInstance.CurrentPanel = null;
						}

						if (deleteColumn == 0)
						{
							int original_Column1_Left = _column1Left;

							int widestColumn = DashboardPanelManager.DefInstance.GetWidthOfLargestPanelInColumnZero();

							if (widestColumn > 0)
							{
								this._column1Left = widestColumn + COLUMNZEROLEFTBORDER + COLUMNZERORIGHTBORDER;
							}

							if (original_Column1_Left != _column1Left)
							{
								AdjustColumn1PanelsLeftPosition();
							}
						}

						if(VScroll.Visible || HScroll.Visible)
						{

							int myScrollHeight = _VScrollVirtualMaxHeight;
							int myScrollWidth = _HScrollVirtualMaxWidth;

							SetScrollValues();
							int adjust = myScrollHeight - _VScrollVirtualMaxHeight;

							if (adjust > 0)
							{
								int adjustment = (int)((double)(adjust * (double)VScroll.Value / VScroll.Maximum));

								AdjustPaneltops(adjustment);
							}

							adjust = myScrollWidth - _HScrollVirtualMaxWidth;

							if (adjust > 0)
							{
								int adjustment = (int)((double)(adjust * (double)HScroll.Value / HScroll.Maximum));

								AdjustPanelLefts(adjustment);
							}
						}

						Changes = true;

						lblCancelChange.Visible = true;
						Mnu_CancelLayoutChanges.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Deletes the dshdft and dshprf rows of each removed reference inside the caller's
		/// transaction; does nothing when none were removed.
		/// </summary>
		private void DeleteRemovedPanelsFromDefaults(Transaction transaction)
		{
			if (_panelsToRemove.Count > 0)
			{
				foreach (string panelDefaultRefID in _panelsToRemove)
				{
					MiddleMan.DeleteRecord(transaction, "dshdft", panelDefaultRefID, "dftref");
					MiddleMan.DeleteRecord(transaction, "dshprf", panelDefaultRefID, "dftref");
				}
			}
		}

		/// <summary>
		/// Adds a panel requested from the selection form and loads its data at once. The column is
		/// chosen from the requested width and width checks on both columns; GetAddPanelLocation
		/// always puts it at the end of that column. Afterwards column 1 may be realigned, the
		/// scroll position is compensated and the layout is marked changed.
		/// </summary>
		private void OnAddPanel(PanelAddEventArgs e)
		{
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int colID = 0;
				int locationID = 0;
				int narrowestPanelWidth = (int)(400 * GlobalConstants.dpiFactor);
				bool column0PanelWidthsValid = false;
				bool column1PanelWidthsValid = false;
				bool useColumn0AndColumn1Strategy = false;
				bool useColumn1Strategy = false;

				Cursor.Current = Cursors.WaitCursor;
				
				_isAddingPanel = true;

				eDashboardPanelType panelType = e.ThisPanelType;
				bool wouldBeWidePanel = false;
				// The flag is set when the requested width is under 400 scaled pixels.
				if (e.PanelWidth < narrowestPanelWidth)
				{
					wouldBeWidePanel = true;
				}

				//Column Zero
				int panelCountColumn0 = DashboardPanelManager.DefInstance.PanelsInColumn(0);

				//Column One
				int panelCountColumn1 = DashboardPanelManager.DefInstance.PanelsInColumn(1);

				// Check up in columnzero
				if (panelCountColumn0 > 0)
				{
					bool column1HasOnlyMyAlerts = false;
					bool otherColumnPanelWidthsValid = false;

					// Manager's width check of column 0 against the same threshold; colID is still
					// 0 at this point.
					column0PanelWidthsValid = 
						DashboardPanelManager.DefInstance.ColumnHasOnlySpecifiedPanelWidths(
						column1HasOnlyMyAlerts, narrowestPanelWidth, colID);

					if (column0PanelWidthsValid)
					{
						if(panelCountColumn1 > 0)
						{
							otherColumnPanelWidthsValid = 
								DashboardPanelManager.DefInstance.ColumnHasOnlySpecifiedPanelWidths(
								column1HasOnlyMyAlerts, narrowestPanelWidth, 1);
						}
					}

					// The & operator evaluates both sides; this strategy needs both columns to
					// pass.
					if (column0PanelWidthsValid & otherColumnPanelWidthsValid)
					{
						useColumn0AndColumn1Strategy = true;
					}
				}
			
				// Check up in columnone
				if (panelCountColumn1 > 0)
				{
					bool column0HasOnlyMyAlerts = true;
					bool otherColumnPanelWidthsValid = false;

					column1PanelWidthsValid = 
						DashboardPanelManager.DefInstance.ColumnHasOnlySpecifiedPanelWidths(
						column0HasOnlyMyAlerts, narrowestPanelWidth, 1);

					if (column1PanelWidthsValid)
					{
						if (panelCountColumn0 > 0)
						{
							otherColumnPanelWidthsValid = 
								DashboardPanelManager.DefInstance.ColumnHasOnlySpecifiedPanelWidths(
								column0HasOnlyMyAlerts, narrowestPanelWidth, 0);
						}
					}

					if (column1PanelWidthsValid & otherColumnPanelWidthsValid)
					{
						useColumn1Strategy = true;
					}
				}

				int top = 0;
				int left = 0;

				// For a width under the threshold, both columns passing gives column 0, column 0
				// alone passing gives column 1, and otherwise column 0; for other widths the
				// column-1 strategy gives column 1, a passing column 1 or an empty column 0 gives
				// column 0, and anything else column 1.
				if (wouldBeWidePanel)
				{
					if (useColumn0AndColumn1Strategy)
					{
						colID = 0;
					}
					else if (column0PanelWidthsValid)
					{
						colID = 1;
					}
					else
					{
						colID = 0;
					}						
				}
				else if (useColumn1Strategy)
				{
					colID = 1;
				}
				else if (column1PanelWidthsValid || panelCountColumn0 == 0)
				{
					colID = 0;
				}
				else
				{
					colID = 1;
				}

				GetAddPanelLocation(ref left, ref top, ref locationID, colID, panelCountColumn0, panelCountColumn1);

				// The empty reference makes AddPanel create a new one, and isSingleAdd true loads
				// the data now.
				AddPanel(connection, true, panelType, colID, locationID, left, top, "");

				if (colID == 0)
				{
					int original_Column1_Left = _column1Left;

					int widestColumn = DashboardPanelManager.DefInstance.GetWidthOfLargestPanelInColumnZero();

					if (widestColumn > 0)
					{
						this._column1Left = widestColumn + COLUMNZEROLEFTBORDER + COLUMNZERORIGHTBORDER;
					}

					if (original_Column1_Left != _column1Left)
					{
						AdjustColumn1PanelsLeftPosition();
					}
				}

				 
				if(VScroll.Visible || HScroll.Visible)
				{
					int myScrollHeight = _VScrollVirtualMaxHeight;
					int myScrollWidth = _HScrollVirtualMaxWidth;

					SetScrollValues();
					int adjust = myScrollHeight - _VScrollVirtualMaxHeight;

					// Unlike removals, any change in height shifts the panels, in either
					// direction.
					if (adjust != 0)
					{
						int adjustment = (int)((double)(adjust * (double)VScroll.Value / VScroll.Maximum));

						AdjustPaneltops(adjustment);
					}

					adjust = myScrollWidth - _HScrollVirtualMaxWidth;

					if (adjust > 0)
					{
						int adjustment = (int)((double)(adjust * (double)HScroll.Value / HScroll.Maximum));

						AdjustPanelLefts(adjustment);
					}
				}
				else
				{
					// With both bars hidden the metrics are only recomputed, which may show a bar
					// for the first time.
					SetScrollValues();
				}

				Changes = true;

				lblCancelChange.Visible = true;
				Mnu_CancelLayoutChanges.Enabled = true;

				_isAddingPanel = false;

				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Toggles the auto-load check and stores it as True or False text under DSHBRDLOAD plus
		/// user, padded to 150 characters, in one committed transaction; SQL errors are logged and
		/// shown. MyDashboard_Load reads this value back.
		/// </summary>
		public void Mnu_AutoLoad_Click(Object eventSender, EventArgs eventArgs)
		{
			Mnu_AutoLoad.Checked = Mnu_AutoLoad.Checked == false;

			string sAutoLoadDU = "DSHBRDLOAD" + GlobalConstants.CurUsr;

			sAutoLoadDU = MBString.Str_Pad_Wrd( sAutoLoadDU, 150, false) ;

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
                try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_AutoLoad.Checked.ToString(), sAutoLoadDU, "dtanme"); 
						transaction.Commit();
					}
				}
				catch(NorveTor.SQL.Exceptions.SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
				
			}
		}

		/// <summary>
		/// Shows help for this form's HelpContextID; the using block disposes the help manager
		/// afterwards.
		/// </summary>
		public void Mnu_Context_Click(Object eventSender, EventArgs eventArgs)
		{
			using (HelpManager help = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				help.ShowHelp(this.HelpContextID);
			}

		}

		/// <summary>
		/// Closing runs MyDashboard_FormClosing and MyDashboard_FormClosed, where saving the layout
		/// is offered.
		/// </summary>
		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			Close();
		}

		/// <summary>
		/// Prints the dashboard as images: each panel is prepared with CleanForPrinting, drawn to a
		/// temporary .bmp file and listed by column under its location number as
		/// path,height,width,x. The panels are restored, the lists and the panel gap go to
		/// UtilityReports, the report menu globals are set and ReportPrinting is shown; afterwards
		/// the listed temporary files are deleted. With no listed panels a no-data message appears
		/// instead.
		/// </summary>
		public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
		{
			Cursor.Current = Cursors.WaitCursor;

			SortedList<int, string> sortedPanelsColumnZero = new SortedList<int, string>();
			SortedList<int,string> sortedPanelsColumnOne = new SortedList<int, string>();

			foreach (IDashboard panel in _dashboardPanels)
			{
				panel.CleanForPrinting();
				DashboardPanel dashboardPanelObj = (DashboardPanel) panel;

				if (dashboardPanelObj != null)
				{
					Bitmap panelBitmap = ConvertPanelToBitmap(dashboardPanelObj);

					if (panelBitmap != null)
					{
						string filePath = string.Empty;
						filePath = MBFile.CreateUniqueFileNameInTempfile(".bmp"); 
                        
                        panelBitmap.Save(filePath);

						DashboardPanelItem panelDefinition = DashboardPanelManager.DefInstance.GetPanelByDefaultRef(panel.PanelGUID);
						if (panelDefinition != null)
						{
							if (panelDefinition.ColumnID == 0)
							{
								// Location numbers in a column must be unique here, since
								// SortedList.Add throws on a repeated key.
								sortedPanelsColumnZero.Add(panelDefinition.LocationID, filePath + "," 
									+ panelDefinition.Height.ToString() + "," 
									+ panelDefinition.Width.ToString() + "," 
									+ panelDefinition.LocationX.ToString());
							}
							else
							{
								sortedPanelsColumnOne.Add(panelDefinition.LocationID, filePath + "," 
									+ panelDefinition.Height.ToString() + "," 
									+ panelDefinition.Width.ToString() + "," 
									+ panelDefinition.LocationX.ToString());
							}
						}

						panelBitmap.Dispose();
					}    
				}
			}
            
			foreach (IDashboard panel in _dashboardPanels)
			{
				panel.ResetForPrinting();
			}

			Cursor.Current = Cursors.Default;

			if (!(sortedPanelsColumnZero.Count == 0 && sortedPanelsColumnOne.Count == 0))	
			{
				UtilityReports.sortedPanelsColumnZero = sortedPanelsColumnZero;
				UtilityReports.sortedPanelsColumnOne = sortedPanelsColumnOne;
				UtilityReports.PanelVerticalSpacing = PANELVERTICALPBORDER;

				GlobalConstants.RptMn1 = 7;
				GlobalConstants.RptMn2 = 0;
				GlobalConstants.RptMn3 = 1;

				//The Dashboard isn't processed in DDManager like UtilityReports and _ReportMenu
				DDManager.SetPrintingDashboard(true);

				FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, 1);

				foreach(KeyValuePair<int, string> file in sortedPanelsColumnZero)
				{
					string temp = file.Value;
					// The first comma-separated field of each value is the temporary file path.
					string FilePath = MBString.Str_Nxt_Stx(ref temp, ",");

                    FileIO.Delete(FilePath);
				}
				foreach(KeyValuePair<int, string> file in sortedPanelsColumnOne)
				{
					string temp= file.Value;
					string FilePath = MBString.Str_Nxt_Stx(ref temp, ",");

					FileIO.Delete(FilePath);
				}
			}
			else
			{
				MBMessageBox.mbMsgBox("There is no data to print.");
			}
		}

		/// <summary>
		/// Discards unsaved changes by removing every panel and reloading the saved layout from the
		/// database. The removed-panel list is cleared as well.
		/// </summary>
		private void Mnu_CancelLayoutChanges_Click(object sender, EventArgs e)
		{
            // Controls leave the form and all collections are cleared before rebuilding, since
            // AddPanels creates fresh controls and items. The rebuild then runs like
            // MyDashboard_Shown with removal requests blocked, and both scroll bars go back to 0
            // with the manual flag set so ValueChanged measures from the old value.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				foreach (IDashboard panel in _dashboardPanels)
				{
					DashboardPanel panelControl = (DashboardPanel)panel;
					if (panelControl != null)
					{
						this.Controls.Remove(panelControl);
					}
				}

				DashboardDrillZoneManager.DefInstance.DashboardZones.Clear();
				DashboardPanelManager.DefInstance.DashboardPanels.Clear();

				_dashboardPanels.Clear();
				_panelsToRemove.Clear();

				_isAddingPanel = true;
			
				AddPanels(connection);

				foreach (IDashboard panel in _dashboardPanels)
				{
					panel.ClearData();
				}

				foreach (IDashboard panel in _dashboardPanels)
				{
					panel.Populate(connection);
				}
			
				_isAddingPanel = false;

				lblLastRefreshDayDateTime.Text = "Last refreshed:  " + MBDate.SpellOutLongDate(System.DateTime.Now) + "  " + System.DateTime.Now.ToShortTimeString();
				lblLastRefreshDayDateTime.Left = this.ClientRectangle.Width - lblLastRefreshDayDateTime.Width - (int)(4 * GlobalConstants.dpiFactor);

				SetScrollValues();

				if (VScroll.Value != 0)
				{
					_isManualVScroll = true;
					VScroll.Value = 0;
				}

				if (HScroll.Value != 0)
				{
					_isManualHScroll = true;
					HScroll.Value = 0;
				}

				Changes = false;
				lblCancelChange.Visible = false;
				Mnu_CancelLayoutChanges.Enabled = false;

				if (DashboardPanelSelection.HasInstance())
				{
					DashboardPanelSelection.DefInstance.SetAddRemoveButtons();
				}

			}
		}

		/// <summary>
		/// Supervisors only: runs the menu security setup for menu 0,0,0 with UseMnuHlp at -1
		/// during the call and 0 after, and when any security group is linked to that menu writes
		/// Executive into dbprps.dshbrd, which stops MyDashboard_FormClosing from opening
		/// DashboardSecurity. Other users get an access-denied message.
		/// </summary>
		public void Mnu_Security_Click(Object eventSender, EventArgs eventArgs)
		{
			String sqlString = string.Empty;

			if (Security.IsCurrentUserSupervisor)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					GlobalConstants.UseMnuHlp = -1;
					FormManager.Frm_Set_Mnu(0, 0, 0);
					GlobalConstants.UseMnuHlp = 0;
		
					List<int> groupNumberList =
						Security.GetSecurityGroupsForMenu(connection, 0,0,0);

					if (groupNumberList.Count > 0)
					{
						try
						{
							using (Transaction transaction = connection.BeginTransaction())
							{
								MiddleMan.IsUpdatedField(transaction, "dbprps", "dshbrd", "Executive", "", "cmpnme", false);
								transaction.Commit();
							}
						}
						catch(NorveTor.SQL.Exceptions.SQLException ex)
						{
							Log.Exception(ex, "", "");
							MessageStrings.ShowSQLErrorMessage(ex.Message);
						}
					}
				}
			}
			else
			{
				MBMessageBox.mbMsgBox("Access Denied: Company administrator rights are required to set security.");
			}
		}

		/// <summary>
		/// Reloads every panel's data without touching the layout: refresh and print are disabled,
		/// all panels are cleared and the form repainted, then each panel is filled with a repaint
		/// after each so results appear one by one, with removal requests blocked. The refresh
		/// label is updated and the commands are enabled again.
		/// </summary>
		public void mnu_Refresh_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Cursor.Current = Cursors.WaitCursor;

                mbToolBar1.SetCommandButtonEnablement("btnRefreshGrid", false);
                mbToolBar1.SetCommandButtonEnablement("btnPrint", false);
                

                Mnu_Refresh.Enabled = false;
                Mnu_Print.Enabled = false;

                _isAddingPanel = true;

                foreach (IDashboard panel in _dashboardPanels)
                {
                    panel.ClearData();
                }

                this.Refresh();

                foreach (IDashboard panel in _dashboardPanels)
                {
                    panel.Populate(connection);
                    this.Refresh();
                }

                _isAddingPanel = false;

                Cursor.Current = Cursors.Default;

                lblLastRefreshDayDateTime.Text = "Last refreshed:  " + MBDate.SpellOutLongDate(System.DateTime.Now) + "  " + System.DateTime.Now.ToShortTimeString();
                lblLastRefreshDayDateTime.Left = this.ClientRectangle.Width - lblLastRefreshDayDateTime.Width - (int)(4 * GlobalConstants.dpiFactor);

                mbToolBar1.SetCommandButtonEnablement("btnRefreshGrid", true);
                mbToolBar1.SetCommandButtonEnablement("btnPrint", true);

                Mnu_Refresh.Enabled = true;
                Mnu_Print.Enabled = true;
            }
		}

		/// <summary>
		/// Opens the panel selection form, gives it the preview manager whose events reach this
		/// form, and fills its panel list.
		/// </summary>
		private void Mnu_AddremoveContent_Click(object sender, System.EventArgs e)
		{
			FormManager.Frm_Shw_Frm(DashboardPanelSelection.DefInstance, 0);

			DashboardPanelSelection.DefInstance.SetPreviewManager(ref _previewManager);

			DashboardPanelSelection.DefInstance.SetUpPanels();
		}

		/// <summary>
		/// Both link labels only trigger their menu items, so links and menus behave the same.
		/// </summary>
		private void lblAddRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Mnu_AddremoveContent.PerformClick();
		}

		private void lblCancelChange_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Mnu_CancelLayoutChanges.PerformClick();
		}

		/// <summary>
		/// Bold on hover and regular on leave, creating a new Font each time.
		/// </summary>
		private void lblAddRemove_MouseEnter(object sender, EventArgs e)
		{
			lblAddRemove.Font = new Font(lblAddRemove.Font.Name, lblAddRemove.Font.Size, FontStyle.Bold);
		}

		private void lblAddRemove_MouseLeave(object sender, EventArgs e)
		{
			lblAddRemove.Font = new Font(lblAddRemove.Font.Name, lblAddRemove.Font.Size, FontStyle.Regular);
		}

		private void lblCancelChange_MouseEnter(object sender, EventArgs e)
		{
			lblCancelChange.Font = new Font(lblCancelChange.Font.Name, lblCancelChange.Font.Size, FontStyle.Bold);
		}

		private void lblCancelChange_MouseLeave(object sender, EventArgs e)
		{
			lblCancelChange.Font = new Font(lblCancelChange.Font.Name, lblCancelChange.Font.Size, FontStyle.Regular);
		}

		/// <summary>
		/// Adds a JobHoursOverBudget panel below the last column-1 panel at the next location
		/// number and loads its data; the Edit menu holding this item is hidden in the designer.
		/// </summary>
		private void designTestingToolStripMenuItem_Click(object sender, EventArgs e)
		{
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int panelCountColumn1 = DashboardPanelManager.DefInstance.PanelsInColumn(1);
				DashboardPanelItem panelAboveItem = DashboardPanelManager.DefInstance.GetPanelByID(panelCountColumn1 - 1, 1);
				int panelTop = panelAboveItem.LocationY + panelAboveItem.Height + PANELVERTICALPBORDER;
				int panelLeft = _column1Left;
				int panelLocationID = panelAboveItem.LocationID+1;
				AddPanel(connection, true, eDashboardPanelType.JobHoursOverBudget, 1, panelLocationID, panelLeft, panelTop, "");
			}
		}

		/// <summary>
		/// Asks running drill-down or print work to stop through the shared PrintingStopLight flag.
		/// </summary>
		private void Cmd_Cancel_Click(object sender, EventArgs e)
		{
			PrintingStopLight.IsRed = true;
		}

		/// <summary>
		/// Locks the form during long work: wait cursor, refresh label hidden, every nested control
		/// disabled except the header panel and the Cancel button, which is shown.
		/// </summary>
		public void ShowCancel()
		{
			this.Cursor = Cursors.WaitCursor;

			lblLastRefreshDayDateTime.Visible = false;

			List<Control> formControls = new List<Control>();
			
			ControlArrays.GetNestedChildControls(this, formControls);
			
			foreach (Control aControl in formControls)
			{
				aControl.Enabled = false;
			}

			formControls.Clear();
			
			headerPanel.Enabled = true;
			Cmd_Cancel.Visible = true;
			Cmd_Cancel.Enabled = true;
		}

		/// <summary>
		/// Reverses ShowCancel: enables nested controls except DashboardLabel ones, hides Cancel,
		/// rechecks the refresh label's room, keeps the security menu disabled for non-supervisors,
		/// resets the cursor and pumps pending messages.
		/// </summary>
		public void HideCancel()
		{
			List<Control> formControls = new List<Control>();
			
			ControlArrays.GetNestedChildControls(this, formControls);
			
			foreach (Control aControl in formControls)
			{
				if (!(aControl is DashboardLabel))
				{
					aControl.Enabled = true;
				}
			}

			formControls.Clear();

			Cmd_Cancel.Enabled = false;
			Cmd_Cancel.Visible = false;

			SetLastRefreshedVisibility();

			if (!Security.IsCurrentUserSupervisor)
			{
				Mnu_Security.Enabled = false;
			}

			this.Cursor = Cursors.Default;
			
			Application.DoEvents();

		}
#endregion

#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Header strip holding the links, the refresh label and Cancel; its height is part of
		/// _TopPanelsTopBuffer.
		/// </summary>
		private DoubleBufferPanel headerPanel;
		public System.Windows.Forms.Label lblLastRefreshDayDateTime;
		/// <summary>
		/// Panels move in response to this bar's value changes rather than through the form's own
		/// scrolling.
		/// </summary>
		public System.Windows.Forms.VScrollBar VScroll;
		public System.Windows.Forms.LinkLabel lblAddRemove;
		public System.Windows.Forms.LinkLabel lblCancelChange;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Refresh;
		public System.Windows.Forms.ToolStripSeparator Mnu_Sep1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_AutoLoad;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Security;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private System.Windows.Forms.ToolStripMenuItem designTestingToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem Mnu_AddremoveContent;
		private System.Windows.Forms.ToolStripMenuItem Mnu_CancelLayoutChanges;
		public System.Windows.Forms.ToolTip ToolTip1;
		/// <summary>
		/// Shown only when dpiFactor is not 1 and both columns hold wide panels.
		/// </summary>
		private System.Windows.Forms.HScrollBar HScroll;
		public System.Windows.Forms.Button Cmd_Cancel;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;

		/// <summary>
		/// Registers itself as the shared instance when DefInstance is creating it, or when no
		/// shared instance exists and this type declares the program's entry point; errors from
		/// that reflection check are logged and ignored.
		/// </summary>
		public MyDashboard()
		{
			if (m_DefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_DefInstance = this;
				}
				else
				{
					try
					{
						//For the start-up form, the first instance created is the default instance
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_DefInstance = this;
						}
					}
					catch (Exception ex)
					{
						Log.Exception(ex, "", "");
					}
				}
			}

			InitializeComponent();
		}

		/// <summary>
		/// Disposes designer components when disposing, then lets the base form release the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: menu, toolbar, header with links and Cancel, both scroll bars, and the
		/// form's load, show, paint, mouse, wheel, resize and closing event wiring.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.headerPanel = new DoubleBufferPanel(this.components);
			this.Cmd_Cancel = new System.Windows.Forms.Button();
			this.lblCancelChange = new System.Windows.Forms.LinkLabel();
			this.lblAddRemove = new System.Windows.Forms.LinkLabel();
			this.lblLastRefreshDayDateTime = new System.Windows.Forms.Label();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.designTestingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_AddremoveContent = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_CancelLayoutChanges = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Refresh = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Sep1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_AutoLoad = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Security = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.VScroll = new System.Windows.Forms.VScrollBar();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.HScroll = new System.Windows.Forms.HScrollBar();
			this.mbToolBar1 = new MBToolBar();
			this.headerPanel.SuspendLayout();
			this.MainMenu1.SuspendLayout();
			this.SuspendLayout();
			// 
			// headerPanel
			// 
			this.headerPanel.BackColor = System.Drawing.SystemColors.MenuBar;
			this.headerPanel.Controls.Add(this.Cmd_Cancel);
			this.headerPanel.Controls.Add(this.lblCancelChange);
			this.headerPanel.Controls.Add(this.lblAddRemove);
			this.headerPanel.Controls.Add(this.lblLastRefreshDayDateTime);
			this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerPanel.Location = new System.Drawing.Point(0, 51);
			this.headerPanel.Name = "headerPanel";
			this.headerPanel.Size = new System.Drawing.Size(926, 28);
			this.headerPanel.TabIndex = 1;
			// 
			// Cmd_Cancel
			// 
			this.Cmd_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.Cmd_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.Cmd_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Cmd_Cancel.Location = new System.Drawing.Point(483, -1);
			this.Cmd_Cancel.Name = "Cmd_Cancel";
			this.Cmd_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Cmd_Cancel.Size = new System.Drawing.Size(80, 25);
			this.Cmd_Cancel.TabIndex = 163;
			this.Cmd_Cancel.TabStop = false;
			this.Cmd_Cancel.Text = "Cancel";
			this.ToolTip1.SetToolTip(this.Cmd_Cancel, "Cancel drill down processing");
			this.Cmd_Cancel.UseVisualStyleBackColor = true;
			this.Cmd_Cancel.Visible = false;
			this.Cmd_Cancel.Click += new System.EventHandler(this.Cmd_Cancel_Click);
			// 
			// lblCancelChange
			// 
			this.lblCancelChange.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblCancelChange.BackColor = System.Drawing.Color.Transparent;
			this.lblCancelChange.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblCancelChange.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblCancelChange.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblCancelChange.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lblCancelChange.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblCancelChange.Location = new System.Drawing.Point(182, 4);
			this.lblCancelChange.Name = "lblCancelChange";
			this.lblCancelChange.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblCancelChange.Size = new System.Drawing.Size(163, 21);
			this.lblCancelChange.TabIndex = 162;
			this.lblCancelChange.TabStop = true;
			this.lblCancelChange.Text = "Cancel Layout Changes";
			this.lblCancelChange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblCancelChange.Visible = false;
			this.lblCancelChange.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblCancelChange.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCancelChange_LinkClicked);
			this.lblCancelChange.MouseEnter += new System.EventHandler(this.lblCancelChange_MouseEnter);
			this.lblCancelChange.MouseLeave += new System.EventHandler(this.lblCancelChange_MouseLeave);
			// 
			// lblAddRemove
			// 
			this.lblAddRemove.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblAddRemove.BackColor = System.Drawing.Color.Transparent;
			this.lblAddRemove.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblAddRemove.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblAddRemove.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblAddRemove.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lblAddRemove.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblAddRemove.Location = new System.Drawing.Point(10, 4);
			this.lblAddRemove.Name = "lblAddRemove";
			this.lblAddRemove.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblAddRemove.Size = new System.Drawing.Size(164, 21);
			this.lblAddRemove.TabIndex = 161;
			this.lblAddRemove.TabStop = true;
			this.lblAddRemove.Text = "Add/Remove Content";
			this.lblAddRemove.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblAddRemove.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblAddRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblAddRemove_LinkClicked);
			this.lblAddRemove.MouseEnter += new System.EventHandler(this.lblAddRemove_MouseEnter);
			this.lblAddRemove.MouseLeave += new System.EventHandler(this.lblAddRemove_MouseLeave);
			// 
			// lblLastRefreshDayDateTime
			// 
			this.lblLastRefreshDayDateTime.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lblLastRefreshDayDateTime.AutoSize = true;
			this.lblLastRefreshDayDateTime.BackColor = System.Drawing.SystemColors.MenuBar;
			this.lblLastRefreshDayDateTime.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblLastRefreshDayDateTime.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblLastRefreshDayDateTime.Location = new System.Drawing.Point(611, 7);
			this.lblLastRefreshDayDateTime.Name = "lblLastRefreshDayDateTime";
			this.lblLastRefreshDayDateTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblLastRefreshDayDateTime.Size = new System.Drawing.Size(312, 15);
			this.lblLastRefreshDayDateTime.TabIndex = 153;
			this.lblLastRefreshDayDateTime.Text = "Last refreshed:  Wednesday, September 30, 2006  12:33 PM";
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_File,
			this.Mnu_Options,
			this.Mnu_Edit,
			this.Mnu_Help});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
			this.MainMenu1.Size = new System.Drawing.Size(926, 24);
			this.MainMenu1.TabIndex = 148;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_Print,
			this.toolStripSeparator1,
			this.Mnu_Exit});
			this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new System.Drawing.Size(37, 20);
			this.Mnu_File.Text = "&File";
			// 
			// Mnu_Print
			// 
			this.Mnu_Print.Name = "Mnu_Print";
			this.Mnu_Print.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P);
			this.Mnu_Print.Size = new System.Drawing.Size(140, 22);
			this.Mnu_Print.Text = "&Print";
			this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(137, 6);
			// 
			// Mnu_Exit
			// 
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(140, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			// 
			// Mnu_Edit
			// 
			this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.designTestingToolStripMenuItem});
			this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
			this.Mnu_Edit.Visible = false;
			// 
			// designTestingToolStripMenuItem
			// 
			this.designTestingToolStripMenuItem.Name = "designTestingToolStripMenuItem";
			this.designTestingToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
			this.designTestingToolStripMenuItem.Text = "Design Testing";
			this.designTestingToolStripMenuItem.Click += new System.EventHandler(this.designTestingToolStripMenuItem_Click);
			// 
			// Mnu_Options
			// 
			this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_AddremoveContent,
			this.Mnu_CancelLayoutChanges,
			this.Mnu_Refresh,
			this.Mnu_Sep1,
			this.Mnu_AutoLoad,
			this.Mnu_Security});
			this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			// 
			// Mnu_AddremoveContent
			// 
			this.Mnu_AddremoveContent.Name = "Mnu_AddremoveContent";
			this.Mnu_AddremoveContent.Size = new System.Drawing.Size(225, 22);
			this.Mnu_AddremoveContent.Text = "&Add/Remove Content";
			this.Mnu_AddremoveContent.Click += new System.EventHandler(this.Mnu_AddremoveContent_Click);
			// 
			// Mnu_CancelLayoutChanges
			// 
			this.Mnu_CancelLayoutChanges.Enabled = false;
			this.Mnu_CancelLayoutChanges.Name = "Mnu_CancelLayoutChanges";
			this.Mnu_CancelLayoutChanges.Size = new System.Drawing.Size(225, 22);
			this.Mnu_CancelLayoutChanges.Text = "&Cancel Layout Changes";
			this.Mnu_CancelLayoutChanges.Click += new System.EventHandler(this.Mnu_CancelLayoutChanges_Click);
			// 
			// Mnu_Refresh
			// 
			this.Mnu_Refresh.Name = "Mnu_Refresh";
			this.Mnu_Refresh.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R);
			this.Mnu_Refresh.Size = new System.Drawing.Size(225, 22);
			this.Mnu_Refresh.Text = "&Refresh";
			this.Mnu_Refresh.Click += new System.EventHandler(this.mnu_Refresh_Click);
			// 
			// Mnu_Sep1
			// 
			this.Mnu_Sep1.Name = "Mnu_Sep1";
			this.Mnu_Sep1.Size = new System.Drawing.Size(222, 6);
			// 
			// Mnu_AutoLoad
			// 
			this.Mnu_AutoLoad.Checked = true;
			this.Mnu_AutoLoad.CheckState = System.Windows.Forms.CheckState.Checked;
			this.Mnu_AutoLoad.Name = "Mnu_AutoLoad";
			this.Mnu_AutoLoad.Size = new System.Drawing.Size(225, 22);
			this.Mnu_AutoLoad.Text = "Show Dashboard After &Login";
			this.Mnu_AutoLoad.Click += new System.EventHandler(this.Mnu_AutoLoad_Click);
			// 
			// Mnu_Security
			// 
			this.Mnu_Security.Name = "Mnu_Security";
			this.Mnu_Security.ShortcutKeys = System.Windows.Forms.Keys.F7;
			this.Mnu_Security.Size = new System.Drawing.Size(225, 22);
			this.Mnu_Security.Text = "Set Dashboard &Security";
			this.Mnu_Security.Click += new System.EventHandler(this.Mnu_Security_Click);
			// 
			// Mnu_Help
			// 
			this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_Context});
			this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
			this.Mnu_Help.Text = "&Help";
			// 
			// Mnu_Context
			// 
			this.Mnu_Context.Name = "Mnu_Context";
			this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
			this.Mnu_Context.Text = "&About this Window";
			this.Mnu_Context.Click += new System.EventHandler(this.Mnu_Context_Click);
			// 
			// VScroll
			// 
			this.VScroll.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.VScroll.Cursor = System.Windows.Forms.Cursors.Default;
			this.VScroll.LargeChange = 35;
			this.VScroll.Location = new System.Drawing.Point(907, 93);
			this.VScroll.Name = "VScroll";
			this.VScroll.Size = new System.Drawing.Size(18, 285);
			this.VScroll.SmallChange = 5;
			this.VScroll.TabIndex = 143;
			this.VScroll.Visible = false;
			this.VScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.VScroll_Scroll);
			this.VScroll.ValueChanged += new System.EventHandler(this.VScroll_ValueChanged);
			// 
			// HScroll
			// 
			this.HScroll.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.HScroll.LargeChange = 35;
			this.HScroll.Location = new System.Drawing.Point(0, 762);
			this.HScroll.Name = "HScroll";
			this.HScroll.Size = new System.Drawing.Size(202, 18);
			this.HScroll.SmallChange = 5;
			this.HScroll.TabIndex = 149;
			this.HScroll.Visible = false;
			this.HScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.HScroll_Scroll);
			this.HScroll.ValueChanged += new System.EventHandler(this.HScroll_ValueChanged);
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(926, 27);
			this.mbToolBar1.TabIndex = 150;
			this.mbToolBar1.TabStop = false;
			// 
			// MyDashboard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(926, 781);
			this.Controls.Add(this.headerPanel);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.HScroll);
			this.Controls.Add(this.VScroll);
			this.Controls.Add(this.MainMenu1);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.HelpContextID = 2603;
			this.Icon = Resources.ProductIcon;
			this.MinimumSize = new System.Drawing.Size(417, 283);
			this.Name = "MyDashboard";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Dashboard";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MyDashboard_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MyDashboard_FormClosed);
			this.Load += new System.EventHandler(this.MyDashboard_Load);
			this.Shown += new System.EventHandler(this.MyDashboard_Shown);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MyDashboard_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MyDashboard_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MyDashboard_MouseUp);
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnMouseWheel);
			this.Resize += new System.EventHandler(this.MyDashboard_Resize);
			this.headerPanel.ResumeLayout(false);
			this.headerPanel.PerformLayout();
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
#endregion
	}
}
