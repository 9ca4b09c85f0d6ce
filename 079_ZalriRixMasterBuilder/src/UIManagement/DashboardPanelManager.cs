/*
 * Keeps the dashboard's panel list and answers layout, navigation and lookup questions about it.
 * Panels are placed by ColumnID (0 or 1) and LocationID (0, 1, 2… from the top of each column).
 * Most lookups are linear scans that return the first match or null. Tab navigation works through
 * CurrentPanel and TabToken: SetCurrentPanel sets them, and GetNextPanel and GetPreviousPanel move
 * from CurrentPanel by LocationID and wrap between the two columns. Security checks join the panel
 * group's security codes from the database with the current user's groups. A preview manager
 * raises add, remove and remove-all events, each carrying its own event-args class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZalriRix.BusinessLogic;
using System.Drawing;

namespace ZalriRix.MasterBuilder.UIManagement
{
    /// <summary>
    /// Most members act on the DashboardPanels list of the object they are called on. Clear and
    /// IsTabPanelCurrentPanelMisMatch always act on the shared DefInstance object instead.
    /// </summary>
    public class DashboardPanelManager
    {
        #region Variable Declaration

        /// <summary>
        /// Backing field for DefInstance. It stays null until the first read of DefInstance.
        /// </summary>
        private static DashboardPanelManager defInstance = null;

        public List<DashboardPanelItem> DashboardPanels
        {
            get;
            set;
        }

        public DashboardPanelItem CurrentPanel
        {
            get;
            set;
        }

        /// <summary>
        /// The panel that tab navigation last landed on. Only SetCurrentPanel with isTabbing true
        /// changes it, so it can differ from CurrentPanel after a mouse selection.
        /// </summary>
        public DashboardPanelItem TabToken
        {
            get;
            set;
        }

        public List<string> DashboardPrintPageBMPs = new List<string>();

        #endregion

        #region Public Properties

        /// <summary>
        /// Created lazily on first access. This is also the only place that creates the panel list:
        /// an object made with the public constructor has a null DashboardPanels until a list is
        /// assigned.
        /// </summary>
        public static DashboardPanelManager DefInstance
        {
            get
            {
                if (defInstance == null)
                {
                    defInstance = new DashboardPanelManager();
                    defInstance.DashboardPanels = new List<DashboardPanelItem>();
                }

                return defInstance;
            }
        }

        #endregion

        #region [Constructors]

        public DashboardPanelManager()
        {
        }

        #endregion

        #region [Public Methods]

        /// <summary>
        /// This function clears out the panel list
        /// </summary>
        public void Clear()
        {
            // Sets a new empty list on the shared instance instead of emptying the old one, so a
            // caller still holding the old list keeps its items.
            defInstance.DashboardPanels = new List<DashboardPanelItem>();
        }

        /// <summary>
        /// This function sets the current panel so you can use the tab keys to switch to any panel you want.
        /// </summary>
        public void SetCurrentPanel(string panelDefaultRef, bool isTabbing)
        {
            // Takes the first panel whose reference matches. If nothing matches, both CurrentPanel
            // and TabToken keep their previous values.
            foreach (DashboardPanelItem panel in DashboardPanels)
            {
                if (panel.DashboardDefaultReference == panelDefaultRef)
                {
                    CurrentPanel = panel;
                    if (isTabbing)
                    {
                        TabToken = panel;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// This function returns whether or not the tab panel and the current panel are the same, need to check using the 
        /// default references because there may be multiple Job Receivables Aging Panels
        /// </summary>
        /// <returns></returns>
        public bool IsTabPanelCurrentPanelMisMatch()
        {
            bool isMismatch = false;
            // When either panel is null, the result is false. Panels are compared by reference
            // string, not by object identity, so two distinct objects with the same reference
            // count as a match.
            if (DefInstance.TabToken != null && DefInstance.CurrentPanel != null && DefInstance.TabToken.DashboardDefaultReference != DefInstance.CurrentPanel.DashboardDefaultReference)
            {
                isMismatch = true;
            }
            return isMismatch;
        }

        /// <summary>
        /// This function returns the panel that matches the LocationID an Column ID in the dashboard parameter
        /// </summary>
        public DashboardPanelItem GetPanelByID(int panelID, int columnID)
        {           
            DashboardPanelItem retPanel = null;
            // The pair (LocationID, ColumnID) is treated as a unique slot. If two panels share a
            // slot, the one earlier in the list wins.
            foreach (DashboardPanelItem panel in DashboardPanels)
            {
                if (panel.LocationID == panelID && panel.ColumnID == columnID)
                {
                    retPanel = panel;
                    break;
                }
            }
            return retPanel;
        }

        /// <summary>
        /// A pretty important function, this function returns the closest panel to the mouse point that is drawn
        /// during a drag operaion, it also returns whether or not the mouse is past half way to the next panel or
        /// if it is before the half-way point
        /// </summary>
        public DashboardPanelItem GetNearestPanel(Point mouseLocation, ref bool isPastMidPoint)
        {   
            DashboardPanelItem retPanel = null;
            foreach (DashboardPanelItem panel in DashboardPanels)
            {
                // Takes the first panel in list order whose rectangle contains the point. If the
                // point is in no rectangle, null is returned and isPastMidPoint is left untouched.
                // The method only ever sets isPastMidPoint to true, so the caller must start it at
                // false.
                if (panel.Rectangle.Contains(mouseLocation))
                {
                    retPanel = panel;
                    // The midpoint uses integer division. With LocationY 100 and Height 51, the
                    // midpoint is 125: Y 124 counts as before the midpoint, and Y 125 sets
                    // isPastMidPoint.
                    if (mouseLocation.Y < panel.LocationY + (panel.Height / 2))
                        break;
                    else
                    {
                        isPastMidPoint = true;
                        break;
                    }
                }
            }        
            return retPanel;
        }

        /// <summary>
        /// This function is used when tabbing through the panels, this function returns the next panel in line
        /// </summary>
        public DashboardPanelItem GetNextPanel()
        {
            int nextColumnID = 0;
            // CurrentPanel must be set before this is called, because its fields are read at once.
            int nextLocationID = CurrentPanel.LocationID;   
            int thisLocationID = nextLocationID;
            int thisColumnID = CurrentPanel.ColumnID;

            nextLocationID += 1;
            // The first choice is the panel directly below in the same column. From location 2 in
            // column 0, it looks for location 3 in column 0.
            DashboardPanelItem retPanel = GetPanelByID(nextLocationID, thisColumnID);
            if (retPanel != null)
                return retPanel;

            // Any column other than 0 is treated as column 1, so the other column is column 1 from
            // column 0 and column 0 from anything else.
            if (thisColumnID == 0)
                nextColumnID = 1;
            else
                nextColumnID = 0;

            // At the bottom of a column, the search jumps to the top of the other column. If that
            // column has no panel at location 0, it falls back to the top of column 0 and then
            // column 1. The result is null only when neither column has a panel at location 0.
            retPanel = GetPanelByID(0, nextColumnID);
            if (retPanel == null)
            {
                retPanel = GetPanelByID(0, 0);
                if (retPanel == null)
                {
                    retPanel = GetPanelByID(0, 1);
                }
            }
            return retPanel;
        }

        /// <summary>
        /// This function gets the prevoius panel in the column
        /// </summary>
        public DashboardPanelItem GetPreviousPanel()
        {
            // CurrentPanel must be set. The first choice is the panel directly above in the same
            // column.
            int nextLocationID = CurrentPanel.LocationID;
            int thisLocationID = nextLocationID;
            int thisColumnID = CurrentPanel.ColumnID;
            nextLocationID -= 1;
            DashboardPanelItem retPanel = GetPanelByID(nextLocationID, thisColumnID);
            if (retPanel != null)
                return retPanel;

            // Above the top of column 0, the search wraps to the bottom of column 1. If column 1
            // is empty, it wraps to the bottom of column 0. The bottom is found as count minus 1,
            // which assumes LocationIDs run from 0 without gaps. For example, 3 panels in column 1
            // gives location 2. If a gap breaks that assumption, null comes back.
            if (thisColumnID == 0 && nextLocationID == -1)
            {
                int columnPanelCount = PanelsInColumn(1);
                if (columnPanelCount > 0)
                    retPanel = GetPanelByID(columnPanelCount - 1, 1);
                else
                {
                    columnPanelCount = PanelsInColumn(0);
                    retPanel = GetPanelByID(columnPanelCount - 1, 0);
                }
            }
            // The same wrap applies to column 1, going to the bottom of column 0 first. Any other
            // case returns null: a gap above a panel that is not at the top, or a column ID other
            // than 0 or 1.
            if (retPanel == null && thisColumnID == 1 && nextLocationID == -1)
            {
                int columnPanelCount = PanelsInColumn(0);
                if (columnPanelCount > 0)
                    retPanel = GetPanelByID(columnPanelCount - 1, 0);
                else
                {
                    columnPanelCount = PanelsInColumn(1);
                    retPanel = GetPanelByID(columnPanelCount - 1, 1);
                }
            }

            return retPanel;
        }

        /// <summary>
        /// This function returns another panel at the given location in the specified column, if there is no panel then it returns null
        /// </summary>
        public DashboardPanelItem GetConflictingPanelInColumn(string panelDefaultRef, int columnID, int locationID)
        {
            DashboardPanelItem retPanel = null;
            foreach (DashboardPanelItem panel in DashboardPanels)
            {
                // The panel with the given reference is skipped, so a panel never conflicts with
                // itself. This allows a drop target slot to be checked while the moving panel is
                // still in the list.
                if (panel.DashboardDefaultReference != panelDefaultRef && panel.ColumnID == columnID && panel.LocationID == locationID)
                {
                    retPanel = panel;
                    break;
                }
            }
            return retPanel;
        }

        /// <summary>
        /// This function gets the dashboard panel that matches the default reference, if using paneltype
        /// then if multiple panel types exist it will return only the first panel that matches
        /// </summary>
        public DashboardPanelItem GetPanelByTypeOrDefaultRef(eDashboardPanelType panelType, string defaultReference)
        {
            DashboardPanelItem retPanel = null;
            foreach (DashboardPanelItem panel in DashboardPanels)
            {
                // A non-empty reference decides the match alone, and panelType is ignored. Only an
                // empty reference switches to matching by type, which returns the first panel of
                // that type in list order. defaultReference must not be null, because its Length
                // is read for every panel.
                if (defaultReference.Length > 0)
                {
                    if (panel.DashboardDefaultReference == defaultReference)
                    {
                        retPanel = panel;
                        break;
                    }
                }
                else if (panel.DashboardPanelType == panelType)
                {
                    retPanel = panel;
                    break;
                }
            }
            return retPanel;
        }

        /// <summary>
        /// This function gets the panel based on the panel default reference field, returns the dashboard panel or
        /// null if none is found
        /// </summary>
        public DashboardPanelItem GetPanelByDefaultRef(string defaultReference)
        {
            DashboardPanelItem retPanel = null;
            foreach (DashboardPanelItem item in DashboardPanels)
            {
                // A null reference never matches any panel, so the result is null.
                if (defaultReference != null && item.DashboardDefaultReference == defaultReference)
                {
                    retPanel = item;
                    break;
                }
            }
            return retPanel;
        }

        /// <summary>
        /// This function gets the number of panels of this type currently on the dashboard,
        /// used to determine if allow to add this panel type to the dashboard
        /// </summary>
        public int PanelCountByType(eDashboardPanelType panelType)
        {
            int retCount = 0;
            foreach (DashboardPanelItem ThisPanel in DashboardPanels)
            {
                if (ThisPanel.DashboardPanelType == panelType)
                {
                    retCount++;
                }
            }
            return retCount;
        }

        /// <summary>
        /// This function gets the type, criteria and name of the dashboard default
        /// </summary>
        public String GetDashboardDefault(NorveTor.SQL.Connection connection, String dashboardDefaultGUID)
        {
            // The result is whatever string MiddleMan.GetField returns for the given table, the
            // comma-separated field list, the GUID and the key column name. Callers must split the
            // combined value themselves.
            return MiddleMan.GetField(connection,"DSHDFT", "dfttyp,dftcrt,dftnme", dashboardDefaultGUID, "dftref");
        }

        /// <summary>
        /// This function returns whether or not the panel type exists in the dashboard
        /// </summary>
        public bool PanelTypeExists(eDashboardPanelType panelType)
        {
            bool retVal = false;
            foreach (DashboardPanelItem panel in DashboardPanels)
            {
                if (panel.DashboardPanelType == panelType)
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the number of panels in the column, used to determine where to drop a brand new panel
        /// </summary>
        public int PanelsInColumn(int columnID)
        {
            int retVal = 0;
            foreach (DashboardPanelItem panel in DashboardPanels)
            {
                if (panel.ColumnID == columnID)
                {
                    retVal++;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Get the width of the largest panel in column 0, returns 0 if no panels in that column
        /// </summary>
        public int GetWidthOfLargestPanelInColumnZero()
        {
            int retVal = 0;
            foreach (DashboardPanelItem panel in DashboardPanels)
            {
                if (panel.ColumnID == 0 && panel.Width > retVal)
                {
                    retVal = panel.Width;
                }
            }
            return retVal;
        }

        /// <summary>
        /// This function gets the width of the smallest panel in the dashboard, returns 0 if none were found
        /// </summary>
        public int GetWidthOfSmallestPanel()
        {
            // The starting value is a sentinel larger than any expected width, scaled by
            // dpiFactor. The same expression is used again below to detect that no panel replaced
            // it.
            int smallest = (int)(10000 * GlobalConstants.dpiFactor); 
            foreach (DashboardPanelItem panel in DashboardPanels)
            {
                if (panel.Width < smallest)
                    smallest = panel.Width;
            }

            // Still equal to the sentinel means the list was empty, or every panel was at least
            // that wide. Both cases return 0.
            if(smallest == (int)(10000 * GlobalConstants.dpiFactor))
                smallest = 0;

            return smallest;
        }

        /// <summary>
        /// Returns true if the given column has only the specified widths for every panel
        /// </summary>
        public bool ColumnHasOnlySpecifiedPanelWidths(bool searchOnlyLessThanPanelWidthCutOff, int panelWidthCutOff, int searchColumn)
        {
            // An empty or missing column returns true. In less-than mode every width must be at or
            // below the cutoff; otherwise every width must be at or above it. A width equal to the
            // cutoff passes both tests. With cutoff 300, widths 200 and 300 pass the less-than
            // mode, and a width of 350 fails it.
            bool retValAllSmaller = true;
            foreach (DashboardPanelItem panel in DashboardPanels)
            {
                if (panel.ColumnID == searchColumn)
                {
                    if (searchOnlyLessThanPanelWidthCutOff)
                    {
                        if (panel.Width > panelWidthCutOff)
                        {
                            retValAllSmaller = false;
                            break;
                        }
                    }
                    else
                    {
                        if (panel.Width < panelWidthCutOff)
                        {
                            retValAllSmaller = false;
                            break;
                        }
                    }
                }
            }
            return retValAllSmaller;
        }

        /// <summary>
        /// This function returns the days overdue of an invoice given the date, whose difference is being calculated against today's
        /// date
        /// </summary>
        public double Days_Overdue(string strInvDate)
        {
            // The result is the current date minus the parsed invoice date, so it can be
            // fractional if the parsed values carry time. An invoice date 10 days before today
            // gives 10.0, and a future date gives a negative value.
            DateTime currentDate = ZalriRix.DateUtilities.MBDate.Parse(ZalriRix.DateUtilities.MBDate.CurDte());
            DateTime invoiceDate = ZalriRix.DateUtilities.MBDate.Parse(strInvDate);

            TimeSpan diff = currentDate - invoiceDate;

            return diff.TotalDays;
        }

        #endregion

        #region [Security]

        /// <summary>
        /// This function checks to see if the user has access to the panel type
        /// </summary>
        public Boolean PanelGroupSecurityAccessGranted(eDashboardPanelGroup panelGroup)
        {
            Boolean panelGroupSecurityAccessAllowed = false;
            String panelGroupValue = ((int)panelGroup).ToString();   //Convert the Panel Group enumeration to an int string to use in WHERE clause search.
            List<int> panelGroupSecurityValues = new List<int>();
            //Get the security groups for this panel group            
            String fieldList = "scrgrp";
            // The query returns every security row for the panel group. The group is inserted as
            // its integer enum value.
            string stDB_CMD = "Select " + fieldList + " from dshscr Where dshgrp = " + panelGroupValue;
            String[] tmparr = { };
            RowData tmpData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, stDB_CMD);
            List<String> retArray = tmpData.GetFieldData();
            // Each returned row string is split into an array. Element 1 is parsed as the security
            // group code, so every row must have at least two elements.
            foreach (String strArrInstance in retArray)
            {
                tmparr = MBString.ConvertToStringArray(strArrInstance);
                //Add the security group value to the panel group security values list.
                panelGroupSecurityValues.Add((int)MBString.Str_Num_Val(tmparr[1]));
            }
            Boolean supervisorSecurityGroupFound = false;
            // Membership is checked only when the group has security rows and the user is not a
            // supervisor. A panel group with no rows is open to everyone.
            if (panelGroupSecurityValues.Count > 0 && !Security.IsCurrentUserSupervisor)
            {
                //Does the current user's security group list contain one of the panel's security groups?

                foreach (int panelGroupSecurityCode in panelGroupSecurityValues)
                {
                    // Slots 1 through 5 of GlobalConstants.Group are checked. In each slot, only
                    // the first "|"-delimited value is parsed as the user's group code. Suppose
                    // the panel codes are [3, 7] and slot 2 starts with "7|": that gives a match,
                    // and access is granted.
                    for (Int32 groupIndex = 1; groupIndex <= 5; groupIndex++)
                    {
                        String userSecurityGroups = GlobalConstants.Group[groupIndex];  //the " Group" classvariable is a 1-based indexed array of the current user's security groups.
                        Int32 userSecurityGroupCode = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref userSecurityGroups, "|"));
                        if (userSecurityGroupCode == panelGroupSecurityCode)
                        {
                            supervisorSecurityGroupFound = true;    //the User is a member of a security group that has authority to access this panel group.
                        }
                    }
                }
                // If one of the users security groups nubmers matches any instance of a security group assigned to the panel then the user has acceess to the panel group.
                if (supervisorSecurityGroupFound == false)
                {
                    panelGroupSecurityAccessAllowed = false;
                }
                else
                {
                    panelGroupSecurityAccessAllowed = true;
                }
            }
            else
            {
                //If the panel does not have any security restrictions or the current user is the Supervisor (who should have access to everything), the allow access.
                panelGroupSecurityAccessAllowed = true;
            }
            return panelGroupSecurityAccessAllowed;
        }

        /// <summary>
        /// This function returns the panel group for the panel type
        /// </summary>
        public eDashboardPanelGroup GetPanelGroupFromPanelType(eDashboardPanelType panelType)
        {
            // Several panel types map to the same group. Any type not listed falls through to
            // Unknown, so a new panel type needs a case here to be tied to its group's security
            // rows.
            switch (panelType)
            {
                case eDashboardPanelType.CashAccounts:
                case eDashboardPanelType.CashPosition:
                case eDashboardPanelType.IncomeFromOperations:
                case eDashboardPanelType.IncomeExpenseGraph:
                case eDashboardPanelType.DeptIncomeExpenseGraph:
                case eDashboardPanelType.BudgetActualIncomeGraph:
                case eDashboardPanelType.BudgetActualExpenseGraph:
                case eDashboardPanelType.IncomeComparison:
                case eDashboardPanelType.ExpenseComparison:
                case eDashboardPanelType.DeptBudgetActualExpenseGraph:
                case eDashboardPanelType.DeptBudgetActualIncomeGraph:
                case eDashboardPanelType.TopExpenses:
                    return eDashboardPanelGroup.GeneralLedger;
                case eDashboardPanelType.PayableAging:
                case eDashboardPanelType.CreditCardAccounts:
                case eDashboardPanelType.TopVendors:
                case eDashboardPanelType.DiscountsAvailable:
                    return eDashboardPanelGroup.Payables;
                case eDashboardPanelType.ReceivableAging:
                case eDashboardPanelType.ReceivableServiceAging:
				case eDashboardPanelType.TopCustomers:
				case eDashboardPanelType.TopCustomersByContract:
				case eDashboardPanelType.TopServiceCustomers:
                case eDashboardPanelType.TopCustomersByMoneyOwed:
                case eDashboardPanelType.JobReceivablesAging:
                    return eDashboardPanelGroup.Receivables;
                case eDashboardPanelType.OutstandingChangeOrders:
                case eDashboardPanelType.UnderBilledJobs:
                case eDashboardPanelType.JobCostsByCostType:
                case eDashboardPanelType.JobContractBudgetCostToDate:
                case eDashboardPanelType.JobCashFlowToDate:
                case eDashboardPanelType.JobCommittedCosts:
                case eDashboardPanelType.JobTasksToday:
                case eDashboardPanelType.JobTasksTomorrow:
                case eDashboardPanelType.JobsRetentionFromPayables:
                case eDashboardPanelType.JobsRetentionFromReceivables:
                    return eDashboardPanelGroup.Jobs;
                case eDashboardPanelType.MyAlerts:
                    return eDashboardPanelGroup.Alerts;
            }
            return eDashboardPanelGroup.Unknown;
        }

        /// <summary>
        /// Gets the description for the JOB SUPERVISOR field for the Job Tasks panels and the alerts that could be generated.
        /// </summary>
        public String GetJobSupervisorFieldDescription()
        {
            // Reads the field properties for the supervisor field. The description is then chosen
            // among the field, user-defined and localized descriptions by
            // GetUserDefOrLocalizedDataIfExists.
            DataAccess.MiddleMan.FldPrp fld_Prp = MiddleMan.Dbs_Get_Prp_New("actrec.sprvsr");
            return MasterBuilder.Data.DBFunctions.GetUserDefOrLocalizedDataIfExists(fld_Prp.FldDsc, fld_Prp.UsrDsc, fld_Prp.CanDsc);
        }
        #endregion
    }

    /// <summary>
    /// A relay that turns method calls into events for the print preview. It keeps no state of its
    /// own, and each call is handed directly to the subscribed listeners.
    /// </summary>
    public class DashboardPanelPreviewManager
    {
        /// <summary>
        /// This class responds to events from the dashboard panel preview manager and increases/decreases the bitmaps to print when the eye button is pressed
        /// </summary>
        public DashboardPanelPreviewManager()
        {
        }

        /// <summary>
        /// Assign this event to respond to a panel being added in print preview
        /// </summary>
        public event DashboardPanelPreviewAddPanelEventHandler PanelAdd;

        /// <summary>
        /// Assign this event to respond to a single panel being removed in print preview
        /// </summary>
        public event DashboardPanelPreviewRemovePanelEventHandler PanelRemove;

        /// <summary>
        /// Assign this event to respond to all panels of the panel type being removed in print preview
        /// </summary>
        public event DashboardPanelPreviewRemoveAllPanelEventHandler PanelRemoveAll;

        /// <summary>
        /// Call this function to fire the panel add event to all listeners
        /// </summary>
        public void AddPanel(eDashboardPanelType panelType, int panelWidth)
        {
            // The event is invoked directly, so at least one handler must be attached to PanelAdd
            // before this is called.
            PanelAdd(new PanelAddEventArgs(panelType, panelWidth));
        }

        /// <summary>
        /// Call this function to fire the panel remove event to all listeners
        /// </summary>
        public void RemovePanel(eDashboardPanelType panelType, string panelDefaultRefernce)
        {
            // A handler must be attached to PanelRemove before this is called. The default
            // reference identifies the single panel to remove when several of the same type exist.
            PanelRemove(new PanelRemoveEventArgs(panelType, panelDefaultRefernce));
        }

        /// <summary>
        /// Call this function to fire the panel remove all event to all listeners
        /// </summary>
        public void RemoveAll(eDashboardPanelType panelType)
        {
            // A handler must be attached to PanelRemoveAll before this is called. Only the type is
            // passed, so listeners act on every panel of that type.
            PanelRemoveAll(new PanelRemoveAllEventArgs(panelType));
        }
    }

    /// <summary>
    /// Carries both the type and the default reference, so that a listener can remove one panel
    /// among several of the same type.
    /// </summary>
    public class PanelRemoveEventArgs : EventArgs
    {
        public PanelRemoveEventArgs(eDashboardPanelType thisPanelType, string thisPanelDefaultReference)
        {
            ThisPanelType = thisPanelType;
            ThisPanelDefaultReference = thisPanelDefaultReference;
        }

        public eDashboardPanelType ThisPanelType
        {
            get;
            set;
        }

        public String ThisPanelDefaultReference
        {
            get;
            set;
        }

    }

    /// <summary>
    /// Carries only the panel type, because the remove-all event applies to every panel of that
    /// type.
    /// </summary>
    public class PanelRemoveAllEventArgs : EventArgs
    {
        public PanelRemoveAllEventArgs(eDashboardPanelType thisPanelType)
        {
            ThisPanelType = thisPanelType;
        }

        public eDashboardPanelType ThisPanelType
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Carries the panel width together with the type, so that a listener can size the added
    /// preview panel.
    /// </summary>
    public class PanelAddEventArgs : EventArgs
    {
        public PanelAddEventArgs(eDashboardPanelType thisPanelType, int panelWidth)
        {
            ThisPanelType = thisPanelType;
            PanelWidth = panelWidth;
        }

        public eDashboardPanelType ThisPanelType
        {
            get;
            set;
        }

        public int PanelWidth
        {
            get;
            set;
        }
    }
}
