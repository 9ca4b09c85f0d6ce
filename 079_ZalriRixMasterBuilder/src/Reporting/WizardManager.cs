/*
 * Holds the state of a multi-step report, query and alert wizard in one lazily created shared
 * instance and drives which form is shown at each step. DisplayStep records the step, shows its
 * form through FormManager.Frm_Shw_Frm, then reads StepResult and either moves forward or back by
 * calling DisplayStep again, closes the form and resets, or stops. GetNextStep and GetPreviousStep
 * pick the neighbouring step from CurrentStep and Type, so an Alert skips the form-design step and
 * a Query skips form design and the primary table. Cancel clears most settings and drops the
 * shared instance, so the next DefInstance read builds a fresh one. The Get*Fields helpers join
 * the collected field names into comma-separated strings, and CalcField is a small read-only
 * record of a calculated field.
 */
using System;
using System.Collections.Generic;
using ZalriRix.ReportManager;
using static ZalriRix.ReportManager.AlertManager;
using ZalriRix.MasterBuilder.Forms.ReviewAndReporting;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Reporting
{
    /// <summary>
    /// All wizard screens share this one object, so a value set by one step stays visible to the
    /// later steps and to the main screen until Cancel runs.
    /// </summary>
    public class WizardManager
    {
        // This class is implemented as a Singleton!
        private static WizardManager defInstance;

        private WizardManager()
        {
        }

        /// <summary>
        /// The first read builds the instance and fills in defaults. Later reads return that same
        /// object until Cancel sets the backing field back to null. FormDesignPath and StepResult
        /// are not set here, so they start as null and as ShowNextStep, the first member of
        /// WizardStepResult.
        /// </summary>
        public static WizardManager DefInstance
        {
            get
            {
                if (defInstance == null)
                {
                    defInstance = new WizardManager();
                    // Starting at None means GetNextStep and GetPreviousStep both return None
                    // until DisplayStep sets a real step.
                    defInstance.CurrentStep = WizardStep.None;
                    defInstance.LastStep = WizardStep.None;
                    defInstance.ReportName = string.Empty;
                    defInstance.PrimaryTable = string.Empty;
                    defInstance.DefaultForm = string.Empty;
                    defInstance.Group1Field = string.Empty;
                    defInstance.Group2Field = string.Empty;
                    defInstance.Group3Field = string.Empty;
                    // The collections start empty rather than null, so the Get*Fields helpers can
                    // loop over them before any step has added data.
                    defInstance.DisplayFields = new List<string>();
                    defInstance.DisplayFieldsColumnWidth = new Dictionary<int, int>();
                    defInstance.DisplayFieldsAlignedRight = new Dictionary<int, bool>();
                    defInstance.CalculatedFieldsNames = new Dictionary<string, string>();
                    defInstance.SortFields = new List<string>();
                    defInstance.SelectFields = new Dictionary<int, string>();
                    defInstance.CriteriaByIndex = new Dictionary<int, string>();
                    defInstance.ListAllTables = false;
                    defInstance.IsNewQueryOrAlert = false;
                    defInstance.IsRunningFindQuery = false;
                    defInstance.IsGroupSortStepOnly = false;
                    defInstance.IsCriteriaStepOnly = false;
                    defInstance.ShowAndOrCriteria = false;
                    defInstance.WizardScreenSizes = new Dictionary<string, string>();
                    defInstance.IsListFieldsByNameChecked = false;
                    defInstance.IsDisallowingOrLogic = false;
                    defInstance.IsGettingFirstLevelTablesOnly = false;
                    defInstance.Type = WizardType.Undefined;
                    // The default of an enum is its zero value, so both alert enums start on
                    // whichever of their members is numbered zero.
                    defInstance.AlertFrequency = default(QueryFrequency);
                    defInstance.AlertDayOfWeekDayOfMonth = 0;
                    defInstance.AlertEmailReadReceiptRequested = false;
                    defInstance.AlertEmailSubjectLine = string.Empty;
                    defInstance.AlertEmailMessage = string.Empty;
                    defInstance.AlertEmailToAddresses = string.Empty;
                    defInstance.AlertEmailCcAddresses = string.Empty;
                    defInstance.AlertNotificationMethod = default(AlertOutput);
                    defInstance.AlertOtherUsersDashboard = string.Empty;
                    defInstance.AlertEmailPriorityLevel = System.Net.Mail.MailPriority.Normal;
                }
                return defInstance;
            }
        }

        public string ReportName { get; set; }
        public string PrimaryTable { get; set; }
        public string DefaultForm { get; set; }
        public string FormDesignPath { get; set; }
        public bool ListAllTables { get; set; }
        public List<string> DisplayFields { get; set; }
        public Dictionary<int, int> DisplayFieldsColumnWidth { get; set; }
        public Dictionary<int, bool> DisplayFieldsAlignedRight { get; set; }
        public Dictionary<string, string> CalculatedFieldsNames { get; set; }
        public string Group1Field { get; set; }
        public string Group2Field { get; set; }
        public string Group3Field { get; set; }
        public List<string> SortFields { get; set; }
        public Dictionary<int, string> SelectFields { get; set; }
        public Dictionary<int, string> CriteriaByIndex { get; set; }
        public WizardStep CurrentStep { get; set; }
        /// <summary>
        /// LastStep is only given a value here, when the instance is built. Nothing else in this
        /// class reads or changes it.
        /// </summary>
        public WizardStep LastStep { get; set; }
        /// <summary>
        /// PerformResponseToStepResult reads this straight after each step's form call returns. The
        /// value in effect at that moment decides whether the wizard advances, goes back, cancels
        /// or stops.
        /// </summary>
        public WizardStepResult StepResult { get; set; }
        public bool IsNewQueryOrAlert { get; set; }
        public bool IsRunningFindQuery { get; set; }
        public bool IsGroupSortStepOnly { get; set; }
        public bool IsCriteriaStepOnly { get; set; }
        public bool ShowAndOrCriteria { get; set; }
        public Dictionary<string, string> WizardScreenSizes { get; set; }
        public bool IsListFieldsByNameChecked { get; set; }
        public bool IsDisallowingOrLogic { get; set; }
        public bool IsGettingFirstLevelTablesOnly { get; set; }
        public WizardType Type { get; set; }
        public QueryFrequency AlertFrequency { get; set; }
        public int AlertDayOfWeekDayOfMonth { get; set; }
        public bool AlertEmailReadReceiptRequested { get; set; }
        public string AlertEmailSubjectLine { get; set; }
        public string AlertEmailMessage { get; set; }
        public string AlertEmailToAddresses { get; set; }
        public string AlertEmailCcAddresses { get; set; }        
        public AlertOutput AlertNotificationMethod { get; set; }
        public System.Net.Mail.MailPriority AlertEmailPriorityLevel { get; set; }
        public string AlertOtherUsersDashboard { get; set; }


        // Wizard steps
        public enum WizardStep
        {
            None = 0,
            Step1_Name = 1,
            Step2_FormDesign = 2,
            Step3_PrimaryTable = 3,
            Step4_DisplayFields = 4,
            Step5_Criteria = 5,
            Step_AlertSettings = 6,
            Done = 7
        }

        // Wizard step results
        public enum WizardStepResult
        {
            ShowNextStep,
            ShowPreviousStep,
            Done,
            CancelWizard
        }

        // Wizard types
        public enum WizardType
        {
            Undefined = 0,
            // The type a wizard has before any is set; CriteriaRow reads it under this name.
            ErrorType = Undefined,
            Report = 1,
            Query = 2,
            Alert = 3,
            BulkEmail = 4
        }

        // This method resets this singleton class - should be called on entering or exiting the wizard in order to 'reset' the singleton!
        public void Cancel()
        {
            // Type, CurrentStep, LastStep, FormDesignPath, ListAllTables and WizardScreenSizes are
            // left as they are here. Only the new instance built on the next DefInstance read gets
            // fresh defaults for them.
            ReportName = string.Empty;
            PrimaryTable = string.Empty;
            DefaultForm = string.Empty;            
            Group1Field = string.Empty;
            Group2Field = string.Empty;
            Group3Field = string.Empty;
            // New empty collections are assigned instead of clearing the old ones. Any list or
            // dictionary a caller still holds keeps its old contents.
            DisplayFields = new List<string>();
            DisplayFieldsColumnWidth = new Dictionary<int, int>();
            DisplayFieldsAlignedRight = new Dictionary<int, bool>();
            CalculatedFieldsNames = new Dictionary<string, string>();
            SortFields = new List<string>();
            SelectFields = new Dictionary<int, string>();
            CriteriaByIndex = new Dictionary<int, string>();
            IsNewQueryOrAlert = false;
            IsRunningFindQuery = false;
            IsGroupSortStepOnly = false;
            IsCriteriaStepOnly = false;
            ShowAndOrCriteria = false;
            IsListFieldsByNameChecked = false;
            IsDisallowingOrLogic = false;
            IsGettingFirstLevelTablesOnly = false;
            AlertFrequency = default(QueryFrequency);
            AlertDayOfWeekDayOfMonth = 0;
            AlertEmailReadReceiptRequested = false;
            AlertEmailSubjectLine = string.Empty;
            AlertEmailMessage = string.Empty;
            AlertEmailToAddresses = string.Empty;
            AlertEmailCcAddresses = string.Empty;
            AlertNotificationMethod = default(AlertOutput);
            AlertEmailPriorityLevel = System.Net.Mail.MailPriority.Normal;
            AlertOtherUsersDashboard = string.Empty;
            // After this, DefInstance builds a new object, while code still holding the old
            // reference keeps seeing its remaining values.
            defInstance = null;
        }

        // This method 'knows' the next step in the workflow - note the if conditions at each step
        private WizardStep GetNextStep() 
        {
            // The paths through the steps are as follows: a Report goes Step1, Step2, Step3,
            // Step4, Step5, Done; an Alert goes Step1, Step3, Step4, Step5, Step_AlertSettings; a
            // Query goes Step1, Step4, Step5, Done. Step_AlertSettings, Done and None are not
            // listed, so they all lead to None.
            switch (CurrentStep)
            {
                case WizardStep.Step1_Name:
                    // Only Alert and Query are tested here, so Report, BulkEmail and Undefined all
                    // continue to the form-design step.
                    if (Type == WizardType.Alert)
                        return WizardStep.Step3_PrimaryTable;
                    if (Type == WizardType.Query)
                        return WizardStep.Step4_DisplayFields;

                    return WizardStep.Step2_FormDesign;

                case WizardStep.Step2_FormDesign:
                    return WizardStep.Step3_PrimaryTable;

                case WizardStep.Step3_PrimaryTable:
                    return WizardStep.Step4_DisplayFields;

                case WizardStep.Step4_DisplayFields:
                    return WizardStep.Step5_Criteria;

                case WizardStep.Step5_Criteria:
                    if (Type == WizardType.Alert)
                        return WizardStep.Step_AlertSettings;
                    return WizardStep.Done;                    
            }

            return WizardStep.None;
        }

        // This method 'knows' how to display a step
        public void DisplayStep(WizardStep step)
        {
            // The step is recorded before the form is shown, so GetNextStep, GetPreviousStep and
            // KillStep afterwards act on the step that was just displayed.
            CurrentStep = step;

            switch (step)
            {
                case WizardStep.Step1_Name:
                    // Steps 1 and 2 use the same form instance. The form itself must work out
                    // which part to present, presumably from CurrentStep.
                    FormManager.Frm_Shw_Frm(WizardReportWriter.DefInstance, 1);
                    break;
                case WizardStep.Step2_FormDesign:
                    FormManager.Frm_Shw_Frm(WizardReportWriter.DefInstance, 1);
                    break;
                case WizardStep.Step3_PrimaryTable:
                    FormManager.Frm_Shw_Frm(WizardReportTable.DefInstance, 1);
                    break;
                case WizardStep.Step4_DisplayFields:
                    // When the group and sort step is opened on its own, its form gets a control
                    // box with no minimise or maximise buttons.
                    if (IsGroupSortStepOnly == true)
                    {
                        WizardDisplayFields.DefInstance.ControlBox = true;
                        WizardDisplayFields.DefInstance.MinimizeBox = false;
                        WizardDisplayFields.DefInstance.MaximizeBox = false;
                    }
                    FormManager.Frm_Shw_Frm(WizardDisplayFields.DefInstance, 1);
                    break;                
                case WizardStep.Step5_Criteria:
                    // This is the same window adjustment as for the display-fields step, made when
                    // only the criteria step is opened.
                    if (IsCriteriaStepOnly == true)
                    {
                        Forms.Common.WizardCriteriaFields.DefInstance.ControlBox = true;
                        Forms.Common.WizardCriteriaFields.DefInstance.MinimizeBox = false;
                        Forms.Common.WizardCriteriaFields.DefInstance.MaximizeBox = false;
                    }
                    FormManager.Frm_Shw_Frm(Forms.Common.WizardCriteriaFields.DefInstance, 1);
                    break;
                case WizardStep.Step_AlertSettings:
                    FormManager.Frm_Shw_Frm(Forms.Common.WizardAlertSettings.DefInstance, 1);
                    break;
            }
            
            // In case the user pressed 'Done' or 'Cancel'...
            PerformResponseToStepResult();
        }

        /// <summary>
        /// Each forward or backward move calls DisplayStep again from inside this method, so a
        /// whole wizard run nests one call per visited step. The chain unwinds once a step's form
        /// leaves StepResult as Done or CancelWizard.
        /// </summary>
        private void PerformResponseToStepResult()
        {
            switch (StepResult)
            {
                case WizardStepResult.ShowNextStep:
                    // The target step is computed before KillStep and DisplayStep, because
                    // DisplayStep overwrites CurrentStep, which GetNextStep relies on.
                    WizardStep nextStep = GetNextStep();
                    KillStep(CurrentStep);
                    DisplayStep(nextStep);
                    break;
                case WizardStepResult.ShowPreviousStep:
                    // The same order holds going back. For example, at Step3 in an Alert wizard,
                    // GetPreviousStep returns Step1, the table form is closed, and the name form
                    // is shown.
                    WizardStep prevStep = GetPreviousStep();
                    KillStep(CurrentStep);
                    DisplayStep(prevStep);
                    break;
                case WizardStepResult.CancelWizard:
                    // The current step's form is closed first, then Cancel resets the state and
                    // releases the shared instance.
                    KillStep(CurrentStep);
                    Cancel();
                    break;
                // Done takes no action. The current form is not closed here, and all collected
                // settings stay on the instance for the caller to read.
                case WizardStepResult.Done:
                    break;
            }
        }

        // This method kills an already displayed step (note: can't call Close on an already closed screen is all!)
        private void KillStep(WizardStep step)
        {
            // The form for the given step is closed and disposed through its DefInstance. Steps 1
            // and 2 both close the same writer form. None and Done match no case, so nothing is
            // closed for them.
            switch (step)
            {
                case WizardStep.Step1_Name:
                    WizardReportWriter.DefInstance.Close();
                    WizardReportWriter.DefInstance.Dispose();
                    break;
                case WizardStep.Step2_FormDesign:
                    WizardReportWriter.DefInstance.Close();
                    WizardReportWriter.DefInstance.Dispose();
                    break;
                case WizardStep.Step3_PrimaryTable:
                    WizardReportTable.DefInstance.Close();
                    WizardReportTable.DefInstance.Dispose();
                    break;
                case WizardStep.Step4_DisplayFields:
                    WizardDisplayFields.DefInstance.Close();
                    WizardDisplayFields.DefInstance.Dispose();
                    break;
                case WizardStep.Step5_Criteria:
                    Forms.Common.WizardCriteriaFields.DefInstance.Close();
                    Forms.Common.WizardCriteriaFields.DefInstance.Dispose();
                    break;
                case WizardStep.Step_AlertSettings:
                    Forms.Common.WizardAlertSettings.DefInstance.Close();
                    Forms.Common.WizardAlertSettings.DefInstance.Dispose();
                    break;
            }
        }

        private WizardStep GetPreviousStep() 
        {
            // This mirrors GetNextStep. For example, an Alert goes back from Step3 to Step1, while
            // a Report goes back to Step2. Step1_Name, Done and None have no earlier step and
            // return None.
            switch (CurrentStep)
            {
                case WizardStep.Step2_FormDesign:
                    return WizardStep.Step1_Name;
                case WizardStep.Step3_PrimaryTable:
                    if (Type == WizardType.Alert)
                        return WizardStep.Step1_Name;                    
                    return WizardStep.Step2_FormDesign;
                case WizardStep.Step4_DisplayFields:
                    // A Query goes back from the display-fields step to Step1 only when
                    // IsNewQueryOrAlert is set. Otherwise it goes back to Step3_PrimaryTable, even
                    // though the forward path for a Query skips that step.
                    if (Type == WizardType.Query)
                    {
                        if (IsNewQueryOrAlert == true)
                            return WizardStep.Step1_Name;
                    }
                    return WizardStep.Step3_PrimaryTable;
                case WizardStep.Step5_Criteria:
                    return WizardStep.Step4_DisplayFields;
                case WizardStep.Step_AlertSettings:
                    return WizardStep.Step5_Criteria;
            }

            return WizardStep.None;
        }

        // Helper method to return formatted display fields string to main screen
        internal string GetDisplayFields() 
        {
            // Each name is followed by a comma, and the last comma is then removed. For example,
            // ["Id","Name"] becomes "Id,Name,", which becomes "Id,Name". An empty list gives an
            // empty string.
            string displayFields = string.Empty;

            foreach (string s in DisplayFields)
                displayFields += s + ",";
                       
            if (displayFields.EndsWith(","))
                displayFields = displayFields.Substring(0, displayFields.Length - 1);
            
            return displayFields;
        }
        
        // Helper method to return formatted group fields string to main screen
        internal string GetGroupFields()
        {
            string groupFields = string.Empty;

            // The group levels are nested, so a level is only included when every level above it
            // is non-empty. For example, Group1 "Region", Group2 "" and Group3 "City" gives just
            // "Region". An empty Group1 gives an empty string whatever the other two hold.
            if (Group1Field != string.Empty)
            {
                groupFields += Group1Field + ",";
                if (Group2Field != string.Empty)
                {
                    groupFields += Group2Field + ",";
                    if (Group3Field != string.Empty)
                    {
                        groupFields += Group3Field + ",";
                    }
                }
            }             

            // This trims the trailing comma left by the last group level that was added.
            if (groupFields.EndsWith(","))
                groupFields = groupFields.Substring(0, groupFields.Length - 1);

            return groupFields;
        }

        // Helper method to return formatted sort fields string to main screen
        internal string GetSortFields()
        {
            // This builds the string the same way as GetDisplayFields, in the order the entries
            // appear in SortFields, with the trailing comma removed.
            string sortFields = string.Empty;

            foreach (string s in SortFields)
            {
                sortFields += s + ",";                    
            }

            if (sortFields.EndsWith(","))
                sortFields = sortFields.Substring(0, sortFields.Length - 1);

            return sortFields;
        }
    }

    /// <summary>
    /// The fields are set once in the constructor and exposed only through internal getters, so a
    /// CalcField cannot be changed after it is built.
    /// </summary>
    public class CalcField
    {
        #region Private Properties
        private string _code;
        private string _name;
        private string _description;
        private string _expression;
        #endregion

        #region Public Methods
        public CalcField(string Code, string Name, string Description, string Expression)
        {
            // Code is stored exactly as given, while Name, Description and Expression are trimmed
            // of surrounding whitespace. Those three must therefore not be null, because calling
            // Trim on a null string throws a NullReferenceException.
            this._code = Code;
            this._name = Name.Trim();
            this._description = Description.Trim();
            this._expression = Expression.Trim();
        }
        #endregion

        #region Public Properties

        internal string Code
        { get { return _code; } }

        internal string Name
        { get { return _name; } }

        internal string Description
        { get { return _description; } }

        internal string Expression
        { get { return _expression; } }

        #endregion
    }
}
