/*
 * Loads every line of the forms file into BratalinForm objects, then returns filtered lists for
 * federal, state, 1099, HR and certified payroll use. The filtered methods return copies, but some
 * of them first change the stored forms (type, period, description), so those changes stay in
 * allForms and show up in later calls. ReadForms must run first; before that, every list is empty.
 * Federal lists are split between the two countries by form-name prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZalriRix.IxteDex
{
    public class BratalinFormsReader
    {
        /// <summary>
        /// Filled only by ReadForms and changed in place by GetStatePayrollForms and
        /// GetCertifiedPayrollForms.
        /// </summary>
        private List<BratalinForm> allForms = new List<BratalinForm>();

        public enum Country
        {
            UnitedStates,
            Canada,
            /// <summary>
            /// Aliases share the values of the full names, so either spelling reaches the same
            /// case.
            /// </summary>
            US = UnitedStates,
            CA = Canada,
        }
        
        /// <summary>
        /// Appends without clearing, so reading twice holds every form twice. A line that fails to
        /// parse throws, leaving the forms before it loaded.
        /// </summary>
        public void ReadForms( string pathToBratalinForms )
        {
            using( System.IO.StreamReader reader = new System.IO.StreamReader( pathToBratalinForms ) )
            {
                string line = string.Empty;

                while( ( line = reader.ReadLine() ) != null )
                {
                    allForms.Add( new BratalinForm( line ) );
                }

                reader.Close();
            }
        }
        
        /// <summary>
        /// Reuses the state filter with "FE", so the federal list gets the same exclusions and
        /// blank-form changes as a state list.
        /// </summary>
        public List<BratalinForm> GetFederalPayrollForms( Country reportingCountry )
        {
            List<BratalinForm> federalForms = GetStatePayrollForms( "FE" );

            List<BratalinForm> usFormsList = new List<BratalinForm>();
            List<BratalinForm> caForms = new List<BratalinForm>();
            foreach( BratalinForm form in federalForms )
            {
                // Names starting with "T4_", or exactly "ROE", go to Canada; everything else
                // counts as United States.
                if ( form.FormName.StartsWith( "T4_" ) || form.FormName == "ROE" )
                {
                    caForms.Add( form );
                }
                else
                {
                    usFormsList.Add( form );
                }
            }

            List<BratalinForm> forms = new List<BratalinForm>();

            switch( reportingCountry )
            {
                case Country.UnitedStates: forms = usFormsList; break;
                case Country.Canada: forms = caForms; break;
            }
            
            return forms;
        }

        public List<BratalinForm> GetStatePayrollForms( string state )
        {
            List<BratalinForm> forms = new List<BratalinForm>();

            foreach( BratalinForm form in allForms )
            {
                // This comparison is case-sensitive, unlike the upper-cased "FE" check in
                // GetFederal1099Forms.
                if ( form.State == state )
                {
                    if ( form.FormType != FormType.l099 && 
                        form.FormType != FormType.SalesTax && 
                        form.FormType != FormType.CertifiedPayroll &&
                        form.FormType != FormType.UNKNOWN && 
                        form.FormName != "HR_FORM" )
                    {
                        // These changes are made to the stored form, so they last beyond this
                        // call. The type becomes BlankForm, which is not excluded above, so these
                        // forms keep appearing.
                        if ( form.FormName == "I-9_FORM" || form.FormName == "W-4_FORM" || form.FormName == "W-5_FORM" )
                        {
                            form.FormType = FormType.BlankForm;
                            form.ReportingPeriod = ReportPeriod.None;
                            // The EndsWith check stops the note from being added again each time
                            // the method runs; a null description just becomes the note.
                            if ( form.Description == null || !form.Description.EndsWith( "\n\nPRINTS A BLANK FORM WITH ONLY YOUR COMPANY INFORMATION FILLED IN." ) )
                                form.Description += "\n\nPRINTS A BLANK FORM WITH ONLY YOUR COMPANY INFORMATION FILLED IN.";
                        }
                        else if ( IsStateW4( form.FormName ) )
                        {
                            form.FormType = FormType.BlankForm;
                            form.ReportingPeriod = ReportPeriod.None;
                            // The description is replaced outright, so running the method again
                            // gives the same text.
                            form.Description = "Employee's Withholding Allowance Certificate.  Use this to report employee withholding allowances.\n\nPRINTS A BLANK FORM WITH ONLY YOUR COMPANY INFORMATION FILLED IN.";   
                        }

                        forms.Add( new BratalinForm( form ) );
                    }
                }
            }

            return forms;
        }

        private bool IsStateW4( string formName )
        {
            switch( formName )
            {
                case "AL_A4_FORM":
                case "DE_W4_FORM":
                case "RI_W4_FORM":
                case "AR_AR4EC_FORM":
                case "CT_CT-W4_FORM":
                case "VT_W-4VT_FORM":
                case "MD_MW507_FORM":
                case "ME_W-4ME_FORM":
                case "MI_MI-W4_FORM":
                case "MN_W-4MN_FORM":
                case "NJ_NJ-W4_FORM":
                case "AZ_A-4_FORM":
                case "GA_G-4_FORM":
                case "IA_W-4_FORM":
                case "LA_L-4_FORM":
                case "MA_M-4_FORM":
                case "ID_W-4_FORM":
                case "IL_W-4_FORM":
                case "KS_K-4_FORM":
                case "KY_K-4_FORM":
                case "MO_W-4_FORM":
                case "OK_W-4_FORM":
                case "OR_W-4_FORM":
                case "CA_DE_4_FORM":
                case "IN_WH-4_FORM":
                case "MT_MW-4_FORM":
                case "NC_NC-4_FORM":
                case "NE_W-4N_FORM":
                case "OH_IT-4_FORM":
                case "VA_VA-4_FORM":
                case "MS_89-350_FORM":
                case "WV_IT-104_FORM":
                case "NY_IT-2104_FORM":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reads allForms directly rather than through the state filter, so no blank-form changes
        /// are made here.
        /// </summary>
        public List<BratalinForm> GetFederal1099Forms( Country reportingCountry )
        {
            List<BratalinForm> federalForms = new List<BratalinForm>();
            foreach( BratalinForm form in allForms )
            {
                if ( form.State.ToUpper() == "FE" && form.FormType == FormType.l099 && !form.FormName.EndsWith( "INSTRUCTIONS" ) )
                {
                    federalForms.Add( new BratalinForm( form ) );
                }
            }

            List<BratalinForm> usFormList = new List<BratalinForm>();
            List<BratalinForm> caFormsList = new List<BratalinForm>();
            foreach( BratalinForm form in federalForms )
            {
                // Only names starting with "T5018_" go to Canada.
                if ( form.FormName.StartsWith( "T5018_" ) )
                {
                    caFormsList.Add( form );
                }
                else
                {
                    usFormList.Add( form );
                }
            }

            List<BratalinForm> forms = new List<BratalinForm>();

            switch( reportingCountry )
            {
                case Country.UnitedStates: forms = usFormList; break;
                case Country.Canada: forms = caFormsList; break;
            }

            return forms;
        }

        /// <summary>
        /// Builds the HR form in code; it is never read from the file, and the state filter leaves
        /// out any "HR_FORM" line.
        /// </summary>
        public List<BratalinForm> GetHRForms()
        {
            List<BratalinForm> forms = new List<BratalinForm>();

            StringBuilder desc = new StringBuilder();
            desc.Append( "This is a comprehensive package of customizable forms for employee and payroll management. " );
            desc.Append( "Virtually any form you need to provide documentation for every aspect of employee relations " );
            desc.Append( "and payroll management, including a sample employee handbook, is included. " );

            BratalinForm hrForm = new BratalinForm( "HR_FORM", "HR Forms", FormType.HR, desc.ToString() );

            forms.Add( new BratalinForm( hrForm ) );

            return forms;
        }

        public List<BratalinForm> GetCertifiedPayrollForms( string state )
        {
            List<BratalinForm> forms = new List<BratalinForm>(); 

            foreach( BratalinForm form in allForms )
            {
                if ( form.FormType == FormType.CertifiedPayroll )
                {
                    // Set on every certified payroll form seen, whatever the state filter is, and
                    // kept in allForms.
                    form.ReportingPeriod = ReportPeriod.WeeklyJob;

                    // A two-letter code matches exactly, so passing "FE" returns the federal form
                    // with its original description. Any other length returns only the federal
                    // form, with the description below.
                    if ( state.Length == 2 )
                    {
                        if ( form.State == state )
                        {
                            forms.Add( new BratalinForm( form ) );
                        }
                    }
                    else
                    {
                        if ( form.State == "FE" )
                        {
                            //This is the Federal form. Since we already have the forms data for this, simply change the description
                            //to match the rest of the BratalinForms ForThisForm dialog information.                         
                            StringBuilder desc = new StringBuilder();
                            desc.Append( "This form is used by contractors and subcontractors required by their Federal or Federally-aided construction-type contracts and subcontracts to submit weekly payrolls. " );
                            desc.Append( "This form satisfies the requirements as to payrolls submitted in connection with contracts subject to the Davis-Bacon and related Acts." );
                            // This overwrites the stored form's description, so later calls with
                            // "FE" see this text too.
                            form.Description = desc.ToString();

                            forms.Add( new BratalinForm( form ) );
                        }
                    }
                }
            }

            return forms;
        }

        public List<string> GetStatesWithCertifiedPayrollForms()
        {
            List<string> stateList = new List<string>();

            foreach( BratalinForm form in allForms )
            {
                if ( form.FormType == FormType.CertifiedPayroll )
                {
                    // Upper-casing both here and in the Contains check means "ca" and "CA" are
                    // listed once.
                    if ( form.State.ToUpper() != "FE" )
                    {
                        if ( !stateList.Contains( form.State.ToUpper() ) )
                        {
                            stateList.Add( form.State.ToUpper() );
                        }
                    }
                }
            }
                       
            // string.CompareTo uses the current culture's ordering.
            stateList.Sort( new Comparison<string>( CompareStateNames ) );

            return stateList;
        }

        private static int CompareStateNames( string x, string y )
        {
            return x.CompareTo( y );
        }
    }
}
