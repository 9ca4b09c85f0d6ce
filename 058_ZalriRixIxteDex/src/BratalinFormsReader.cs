/*
 * Loads a tab-separated catalogue of forms into memory and answers queries about it. ReadForms
 * turns each line into a BratalinForm, whose string constructor decodes the columns into enums and
 * flags. The Get methods then filter the stored list by state code, form type and name, and return
 * copies. The federal queries split the same "FE" entries by country: names with prefixes such as
 * T4_ or T5018_ form the Canadian set, and everything else forms the United States set. GetHRForms
 * is the only query that does not depend on ReadForms having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace ZalriRix.IxteDex
{
    /// <summary>
    /// One catalogue entry. Every property holds a string, an enum or a bool, so the copy
    /// constructor produces an entry that is independent of its source.
    /// </summary>
    public class BratalinForm
    {
        public string   FormName            { get; set; }
        public string   DisplayName         { get; set; }
        public string   State               { get; set; }
        public FormType FormType            { get; set; }
        public string   ModifyDate          { get; set; }
        public bool     IsPaymentForm       { get; set; }
        public ReportPeriod ReportingPeriod { get; set; }
        public DataBreakout DataBreakoutPeriod { get; set; }
        public string Description           { get; set; }

        /// <summary>
        /// Every query except GetHRForms returns entries made by this constructor, so callers can
        /// change the results without touching the stored list. A null form throws
        /// NullReferenceException.
        /// </summary>
        public BratalinForm(BratalinForm form)
        {
            FormName = form.FormName;
            DisplayName = form.DisplayName;
            State = form.State;
            FormType = form.FormType;
            ModifyDate = form.ModifyDate;
            IsPaymentForm = form.IsPaymentForm;
            ReportingPeriod = form.ReportingPeriod;
            DataBreakoutPeriod = form.DataBreakoutPeriod;
            Description = form.Description;
        }

        /// <summary>
        /// Needs at least 9 tab-separated columns, otherwise indexing throws
        /// IndexOutOfRangeException. The reporting period is decoded from column 6 and the data
        /// breakout period from column 7, using two different code tables; an empty column 7 is
        /// annual.
        /// </summary>
        public BratalinForm(string data)
        {
            // Splits on the tab character only. Other whitespace stays inside the columns, which
            // matters for the exact string matches that follow.
            string[] formData = data.Split(char.Parse("\t"));
            FormName            = formData[0];
            DisplayName         = formData[1];
            State               = formData[2];
            FormType            = this.AssignFormType(formData[3]);
            ModifyDate          = formData[4];
            // Column 5 gives false only when it is exactly "0"; an empty column or "1" both give
            // true.
            IsPaymentForm       = this.AssignPaymentFormFlag(formData[5]);
            // An empty or unlisted code in column 6 throws, so one bad line stops construction.
            ReportingPeriod     = this.AssignReportingPeriod(formData[6]);
            // Column 7 holds the data breakout period and is decoded with the DataBreakout table.
            DataBreakoutPeriod  = formData[7] == "" ? DataBreakout.Annual : this.AssignDataBreakoutPeriod(formData[7]);
            // Keeps the text after the first ']' and trims it, so "[A12] Quarterly wage report "
            // becomes "Quarterly wage report". Without any ']', IndexOf returns -1 and
            // Substring(0) keeps the whole column, trimmed. Columns after index 8 are ignored.
            Description         = formData[8].Substring(formData[8].IndexOf("]") + 1).Trim();
        }

        /// <summary>
        /// Builds an entry that is not read from the catalogue, as GetHRForms does. State and
        /// ModifyDate are empty, the form is not a payment form, the reporting period is None and
        /// the breakout is Annual.
        /// </summary>
        public BratalinForm(string formName, string displayName, FormType formType, string description)
        {
            FormName            = formName;
            DisplayName         = displayName;
            State               = string.Empty;
            FormType            = formType;
            ModifyDate          = string.Empty;
            IsPaymentForm       = false;
            ReportingPeriod     = ReportPeriod.None;
            DataBreakoutPeriod  = DataBreakout.Annual;
            Description         = description;
        }

        private FormType AssignFormType(string type)
        {
            // Matches the lowercased column, so "New Hire" and "NEW HIRE" both give NewHire.
            // Surrounding spaces or different inner spacing fall through to UNKNOWN, and "1099"
            // maps to FormType.l099.
            switch (type.ToLower())
            {
                case "federal":
                    return FormType.Federal;

                case "state":
                    return FormType.State;

                case "local":
                    return FormType.Local;

                case "futa":
                    return FormType.FUTA;

                case "suta":
                    return FormType.SUTA;

                case "new hire":
                    return FormType.NewHire;

                case "sales tax":
                    return FormType.SalesTax;

                case "direct deposit":
                    return FormType.DirectDeposit;
                
                case "w2":
                    return FormType.W2;

                case "state/suta":
                    return FormType.State_SUTA;

                case "1099":
                    return FormType.l099;

                case "w2/1099":
                    return FormType.W2_1099;

                case "certified payroll":
                    return FormType.CertifiedPayroll;

                case "aca affordable care act":
                    return FormType.ACA;

                default:
                    return FormType.UNKNOWN;
            }
        }

        private bool AssignPaymentFormFlag(string flag)
        {
            if (flag == "0")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Codes 1 to 5 map to Any, Annual, Quarterly, Monthly and Daily. In this document None is
        /// set only by the four-argument constructor and the blank-form branch of
        /// GetStatePayrollForms, and WeeklyJob only by GetCertifiedPayrollForms.
        /// </summary>
        private ReportPeriod AssignReportingPeriod(string period)
        {
            switch (period)
            {
                case "1":
                    return ReportPeriod.Any;

                case "2":
                    return ReportPeriod.Annual;

                case "3":
                    return ReportPeriod.Quarterly;

                case "4":
                    return ReportPeriod.Monthly;

                case "5":
                    return ReportPeriod.Daily;
            }

            throw new Exception("did not recognize reporting period: " + period);
        }

        /// <summary>
        /// Only "1" to "4" are accepted. Any other value throws.
        /// </summary>
        private DataBreakout AssignDataBreakoutPeriod(string breakout)
        {
            switch (breakout)
            {
                case "1":
                    return DataBreakout.Annual;

                case "2":
                    return DataBreakout.Quarterly;

                case "3":
                    return DataBreakout.Monthly;

                case "4":
                    return DataBreakout.Daily;
            }

            throw new Exception("did not recognize data break out period: " + breakout);
        }

    }

    /// <summary>
    /// Holds the parsed catalogue in allForms and serves filtered copies of it.
    /// GetCertifiedPayrollForms is the one query that writes to the stored entries; the others only
    /// read them.
    /// </summary>
    public class BratalinFormsReader
    {
        public enum Country
        {
            UnitedStates,
            Canada
        }

        private List<BratalinForm> allForms = new List<BratalinForm>();

        /// <summary>
        /// Appends to allForms without clearing it, so reading the same file twice lists every form
        /// twice. A line that fails to parse throws out of the loop, and the lines read before it
        /// stay in allForms.
        /// </summary>
        public void ReadForms(string pathToBratalinForms)
        {
            using (StreamReader sr = new StreamReader(pathToBratalinForms))
	        {
                string data = string.Empty;

                while ((data = sr.ReadLine()) != null)
                {
                    allForms.Add(new BratalinForm(data));
                }

                sr.Close();
	        }
        }

        public List<BratalinForm> GetFederalPayrollForms(Country reportingCountry)
        {
            // Starts from GetStatePayrollForms("FE"), so federal results share its exclusions and
            // its blank-form relabelling, and the split below works on copies.
            List<BratalinForm> forms = GetStatePayrollForms("FE");
            List<BratalinForm> tempForms = new List<BratalinForm>();
            List<BratalinForm> T4Forms = new List<BratalinForm>();

            foreach (BratalinForm payrollForm in forms)
            {
                // The T4_ prefix test is case-sensitive, so a name starting "t4_" goes to the
                // United States set. ROE is matched only by its exact name.
                if (payrollForm.FormName.StartsWith("T4_") || payrollForm.FormName == "ROE")
                {
                    T4Forms.Add(payrollForm);
                }
                else
                {
                    tempForms.Add(payrollForm);
                }
            }

            List<BratalinForm> validForms = new List<BratalinForm>();

            // A Country value outside the two members leaves validForms as the empty list created
            // above.
            switch (reportingCountry)
            {
                case Country.Canada: validForms = T4Forms;
                    break;
                case Country.UnitedStates: validForms = tempForms;
                    break;
            }

            return validForms;
        }

        /// <summary>
        /// The state is compared exactly, including case, so "fe" does not match entries stored as
        /// "FE". Entries of type l099, SalesTax, CertifiedPayroll or UNKNOWN are left out, and so
        /// is the entry named HR_FORM. Every other type passes, including FUTA, SUTA, NewHire and
        /// W2.
        /// </summary>
        public List<BratalinForm> GetStatePayrollForms(string state)
        {
            List<BratalinForm> forms = new List<BratalinForm>();

            foreach (BratalinForm form in allForms)
            {
                if (
                        (form.State == state)
                        &&
                        (
                            (form.FormType != FormType.l099 &&
                            form.FormType != FormType.SalesTax &&
                            form.FormType != FormType.CertifiedPayroll &&
                            form.FormType != FormType.UNKNOWN) &&                            
                            form.FormName != "HR_FORM"
                        )
                    )
                {

                    BratalinForm copy = new BratalinForm(form);

                    // This changes only the copy, so the stored entry keeps its original values
                    // and the blank-form note is added once per returned entry.
                    if (copy.FormName == "I-9_FORM" || copy.FormName == "W-4_FORM" || copy.FormName == "W-5_FORM")
                    {
                        copy.FormType = FormType.BlankForm;
                        copy.ReportingPeriod = ReportPeriod.None;
                        copy.Description += "\n\nPRINTS A BLANK FORM WITH ONLY YOUR COMPANY INFORMATION FILLED IN.";
                    }

                    forms.Add(copy);
                }
            }
            return forms;
        }

        public List<BratalinForm> GetFederal1099Forms(Country reportingCountry)
        {
            List<BratalinForm> tempForms = new List<BratalinForm>();

            foreach (BratalinForm form in allForms)
            {
                // Unlike GetStatePayrollForms, this state check upper-cases first, so entries
                // stored as "fe" or "Fe" count as federal. The INSTRUCTIONS suffix test stays
                // case-sensitive.
                if (
                    form.State.ToUpper() == "FE" &&
                    form.FormType == FormType.l099 &&
                    !form.FormName.EndsWith("INSTRUCTIONS")
                   )
                {
                    tempForms.Add(new BratalinForm(form));
                }
            }

            List<BratalinForm> T5018Forms = new List<BratalinForm>();
            List<BratalinForm> validForms = new List<BratalinForm>();

            foreach (BratalinForm form in tempForms)
            {
                // Names beginning with T5018_ form the Canadian set; every other federal l099
                // entry goes to the United States set.
                if (form.FormName.StartsWith("T5018_"))
                {
                    T5018Forms.Add(form);
                }
                else
                {
                    validForms.Add(form);
                }
            }

            List<BratalinForm> requiredForms = new List<BratalinForm>();

            switch (reportingCountry)
            {
                case Country.Canada: requiredForms = T5018Forms; 
                    break;
                case Country.UnitedStates: requiredForms = validForms;
                    break;
            }

            return requiredForms;
        }

        /// <summary>
        /// Does not read allForms, so it works before ReadForms. Each call builds a fresh entry and
        /// returns a one-element list holding a copy of it.
        /// </summary>
        public List<BratalinForm> GetHRForms()
        {
            List<BratalinForm> forms = new List<BratalinForm>();

            StringBuilder desc = new StringBuilder();
            desc.Append("This is a comprehensive package of customizable forms for employee and payroll management. ");
            desc.Append("Virtually any form you need to provide documentation for every aspect of employee relations ");
            desc.Append("and payroll management, including a sample employee handbook, is included. ");

            BratalinForm HRForms = new BratalinForm("HR_FORM", "HR Forms", FormType.HR, desc.ToString());

            forms.Add(new BratalinForm(HRForms));

            return forms;
        }

        /// <summary>
        /// A two-character state returns the CertifiedPayroll entries whose State equals it
        /// exactly. Any other length, including an empty string, returns the "FE" entries with
        /// their description replaced by the fixed text below. A null state throws
        /// NullReferenceException at state.Length.
        /// </summary>
        public List<BratalinForm> GetCertifiedPayrollForms(string state)
        {
            List<BratalinForm> forms = new List<BratalinForm>();

            foreach (BratalinForm form in allForms)
            {
                if (form.FormType == FormType.CertifiedPayroll)
                {
                    // This writes to the stored entry itself, for every CertifiedPayroll form and
                    // before the state test, so allForms keeps WeeklyJob after the first call.
                    form.ReportingPeriod = ReportPeriod.WeeklyJob;

                    if (state.Length == 2)
                    {
                        if (form.State == state)
                        {
                            forms.Add(new BratalinForm(form));
                        }
                    }
                    else if (form.State == "FE")
                    {
                        StringBuilder desc = new StringBuilder();
                        desc.Append("This form is used by contractors and subcontractors required by their Federal or Federally-aided construction-type contracts and subcontracts to submit weekly payrolls. ");
                        desc.Append("This form satisfies the requirements as to payrolls submitted in connection with contracts subject to the Davis-Bacon and related Acts.");
                        // This is also written to the stored entry rather than a copy, so the
                        // replaced description stays in allForms; later calls assign the same text
                        // again.
                        form.Description = desc.ToString();
                        forms.Add(new BratalinForm(form));
                    }
                }
            }
            return forms;
        }

        /// <summary>
        /// Collects each distinct upper-cased State of the CertifiedPayroll entries, leaving out
        /// FE. For stored states "ny", "CA" and "NY" the result is "CA", "NY".
        /// </summary>
        public List<string> GetStatesWithCertifiedPayrollForms()
        {
            List<string> stateList = new List<string>();

            foreach (BratalinForm form in allForms)
            {
                if (form.FormType == FormType.CertifiedPayroll &&
                    form.State.ToUpper() != "FE" &&
                    !stateList.Contains(form.State.ToUpper()))
                {
                    stateList.Add(form.State.ToUpper());
                }
            }

            // CompareStateNames uses string.CompareTo, which orders by the current culture rather
            // than ordinally.
            stateList.Sort(CompareStateNames);

            return stateList;
        }


        private static int CompareStateNames(string x, string y)
        {
            return x.CompareTo(y);
        }
    }
}
