/*
 * Describes one form from the forms list and can be built in three ways: copied from another form,
 * parsed from one tab-separated line of the forms file, or made directly for forms that are not in
 * the file. Parsing turns the text codes in the line into enums and a payment flag, and throws
 * when a period code is not recognized. Each code decides the form's category and reporting
 * period.
 */
using System;

namespace ZalriRix.IxteDex
{
    public class BratalinForm
    {
        public string FormName { get; set; }
        public string DisplayName { get; set; }
        public string State { get; set; }
        public FormType FormType { get; set; }
        public string ModifyDate { get; set; }
        public bool IsPaymentForm { get; set; }
        public ReportPeriod ReportingPeriod { get; set; }
        public DataBreakout DataBreakoutPeriod { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Copies every property, so the reader can hand out copies and callers may change them
        /// without touching the forms it holds.
        /// </summary>
        public BratalinForm( BratalinForm form )
        {
            this.FormName            = form.FormName;
            this.DisplayName         = form.DisplayName;
            this.State               = form.State;
            this.FormType            = form.FormType;
            this.ModifyDate          = form.ModifyDate;
            this.IsPaymentForm       = form.IsPaymentForm;
            this.ReportingPeriod     = form.ReportingPeriod;
            this.DataBreakoutPeriod  = form.DataBreakoutPeriod;
            this.Description         = form.Description;
        }

        public BratalinForm( string data )
        {
            // The line needs at least nine tab-separated fields, or the indexing below throws.
            string[] d = data.Split( char.Parse( "\t" ) );

            this.FormName           = d[0];
            this.DisplayName        = d[1];
            this.State              = d[2];
            this.FormType           = AssignFormType( d[3] );
            this.ModifyDate         = d[4];
            this.IsPaymentForm      = AssignPaymentFormFlag( d[5] );
            this.ReportingPeriod    = AssignReportingPeriod( d[6] );
            // An empty breakout field means Annual; any other value must be one of the codes "1"
            // to "4".
            this.DataBreakoutPeriod = d[7] == "" ? DataBreakout.Annual : AssignDataBreakoutPeriod( d[7] );
            // Keeps the text after the first "]". With no "]", IndexOf gives -1, so the whole
            // field is kept; "[x] Text" becomes "Text".
            this.Description        = d[8].Substring( d[8].IndexOf( "]" ) + 1 ).Trim();
        }

        /// <summary>
        /// Used for forms made in code, which have no state, date or period.
        /// </summary>
        public BratalinForm( string formName, string displayName, FormType formType, string description )
        {
            this.FormName               = formName;
            this.DisplayName            = displayName;
            this.State                  = string.Empty;
            this.FormType               = formType;
            this.ModifyDate             = string.Empty;
            this.IsPaymentForm          = false;
            this.ReportingPeriod        = ReportPeriod.None;
            this.DataBreakoutPeriod     = DataBreakout.Annual;
            this.Description            = description;
        }

        private FormType AssignFormType( string type )
        {
            // Matching ignores case; any text not listed maps to UNKNOWN instead of throwing.
            switch( type.ToLower() )
            {
                case "federal":          return FormType.Federal;
                case "state":            return FormType.State;
                case "local":            return FormType.Local;
                case "futa":             return FormType.FUTA;
                case "suta":             return FormType.SUTA;
                case "new hire":         return FormType.NewHire;
                case "sales tax":        return FormType.SalesTax;
                case "direct deposit":   return FormType.DirectDeposit;
                case "w2":               return FormType.W2;
                case "state/suta":       return FormType.State_SUTA;
                case "1099":             return FormType.l099;
                case "w2/1099":          return FormType.W2_1099;
                case "certified payroll": return FormType.CertifiedPayroll;
                case "aca affordable care act": return FormType.ACA;
                case "paid family leave": return FormType.PaidFamilyLeave;
                default:                 return FormType.UNKNOWN;
            }
        }

        private bool AssignPaymentFormFlag( string flag )
        {
            // Only "0" means false; any other value, including an empty field, marks a payment
            // form.
            if ( flag == "0" )
                return false;

            return true;
        }

        private ReportPeriod AssignReportingPeriod( string period )
        {
            switch( period )
            {
                case "1": return ReportPeriod.Any;
                case "2": return ReportPeriod.Annual;
                case "3": return ReportPeriod.Quarterly;
                case "4": return ReportPeriod.Monthly;
                case "5": return ReportPeriod.Daily;
                // Unlike the form type, an unknown period code stops the parse, and ReadForms with
                // it.
                default: throw new Exception( "did not recognize reporting period: " + period ); 
            }
        }

        private DataBreakout AssignDataBreakoutPeriod( string breakout )
        {
            switch( breakout )
            {
                case "1": return DataBreakout.Annual;
                case "2": return DataBreakout.Quarterly;
                case "3": return DataBreakout.Monthly;
                case "4": return DataBreakout.Daily;
                default: throw new Exception( "did not recognize data break out period: " + breakout ); 
            }
        }
    }
}
