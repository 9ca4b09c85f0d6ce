using System;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;
using System.Data.SqlClient;

using ZalriRix.LicensingHelper;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.IxteDex;
using ZalriRix.DB;

using ZalriRix.PathUtilities;

using BratalinProperties = ZalriRix.IxteDex.Properties;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    public partial class BratalinRegistration : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Set in Load and reused by RegisterBratalin and the unregister button. It is empty when the
        /// application folder isn't found.
        /// </summary>
        private string pathToBratalinApp = string.Empty;

        public BratalinRegistration()
        {
            InitializeComponent();
        }

        private void BratalinRegistration_Load(object sender, EventArgs e)
        {
            bool isBratalinRegistered = false;
            bool validEIN = false;

            UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false, false); //Reposition form.

            StringBuilder sb = new StringBuilder();
            sb.Append("Enter your federal employer ID to enable " + GateKeeper.FullProdName + " to register your use of the Bratalin software. ");
            sb.Append("You must register the Bratalin software to print tax forms without a DEMO watermark and calviTro tax forms. ");
            sb.Append("\n\nNote: Registering the Bratalin software requires Internet access.");
            label4.Text = sb.ToString();

            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                label3.Text = "* Business Number";
            }

            string companyID = string.Empty;
            string companyRegisteredName = string.Empty;
            string federalID = string.Empty;

            // The saved file supplies fallback ID and name values, and it is the only source of
            // the employer ID.
            BratalinRegInfoIO.ReadRegInfoFile(out companyID, out companyRegisteredName, out federalID);

            //Query the license server (if online)
            string newCompanyID = string.Empty;
            string newCompanyRegisteredName = string.Empty;

            // Values from the license server take priority over the saved file. The file is used
            // only when the server gives nothing.
            if (ProductRegistration.GetRegistrationInfo(out newCompanyID, out newCompanyRegisteredName) == true)
            {
                txtCompanyId.Text = newCompanyID;
                txtRegisteredName.Text = newCompanyRegisteredName;
            }
            else
            {
                txtCompanyId.Text = companyID;
                txtRegisteredName.Text = companyRegisteredName;
            }

            // The employer ID comes only from the saved file, never from the server.
            txtEIN.Text = federalID;

            BratalinProperties.GetBratalinApplicationFolder(out pathToBratalinApp);

            if (!string.IsNullOrEmpty(pathToBratalinApp))
            {
                Registration bratalinReg = new Registration(pathToBratalinApp);

                try
                {
                    bratalinReg.Initialize(pathToBratalinApp, BratalinProperties.GetVendorCode());
                    isBratalinRegistered = bratalinReg.HasUserRegistered();
                    // Checked early but used only when the expiry date can't be read.
                    validEIN = bratalinReg.HasValidRegCode(federalID);
                    if (isBratalinRegistered == true)
                    {
                        DateTime expirationDate;

                        if (GetBratalinExpirationDate(bratalinReg, federalID, out expirationDate) == true)
                        {
                            // The expiry is midnight at the start of the last day. So on that day
                            // itself the registration already shows as expired.
                            if (expirationDate.CompareTo(DateTime.Now) < 0)
                            {
                                toolStripStatusLabel1.ForeColor = System.Drawing.Color.Red;
                                toolStripStatusLabel1.Font = new System.Drawing.Font(toolStripStatusLabel1.Font, System.Drawing.FontStyle.Bold);
                                toolStripStatusLabel1.Text = "Bratalin registration expired " + expirationDate.ToLongDateString() + "!";
                            }
                            else
                            {
                                toolStripStatusLabel1.Font = new System.Drawing.Font(toolStripStatusLabel1.Font, System.Drawing.FontStyle.Bold);
                                toolStripStatusLabel1.Text = "Bratalin registration expires " + expirationDate.ToLongDateString();
                            }
                        }
                        else if (validEIN == true)
                        {
                            toolStripStatusLabel1.Font = new System.Drawing.Font(toolStripStatusLabel1.Font, System.Drawing.FontStyle.Regular);
                            toolStripStatusLabel1.Text = "Bratalin registration is current";
                        }
                        else
                        {
                            toolStripStatusLabel1.ForeColor = System.Drawing.Color.Red;
                            toolStripStatusLabel1.Font = new System.Drawing.Font(toolStripStatusLabel1.Font, System.Drawing.FontStyle.Regular);
                            toolStripStatusLabel1.Text = "Bratalin registration is expired!";
                        }
                    }
                    else
                    {
                        toolStripStatusLabel1.Font = new System.Drawing.Font(toolStripStatusLabel1.Font, System.Drawing.FontStyle.Regular);
                        toolStripStatusLabel1.Text = "The Bratalin software is not registered";
                    }
                }
                catch (Exception bratalinException)
                {
                    toolStripStatusLabel1.Font = new System.Drawing.Font(toolStripStatusLabel1.Font, System.Drawing.FontStyle.Regular);
                    toolStripStatusLabel1.Text = "Unable to determine the status of the Bratalin software registration";
                }

                bratalinReg = null;
            }
            else
            {
                string strMessage = "Unable to continue: The Bratalin application could not be located on this computer.";
                strMessage += "\n\nSolution: Reinstall the latest version of " + GateKeeper.FullProdName + ".";
                MBMessageBox.mbMsgBox(strMessage);
            }

            // The marker file sits in the application folder.
            string path = ZalriRix.MasterBuilder.IO.FileIO.Combine(pathToBratalinApp, "QA.txt");
            if (File.Exists(path))
            {
                //Only enable for the dev environment
                string domain = string.Empty;
                try
                {
                    domain = Environment.UserDomainName;
                }
                catch { }

                // The test controls appear only for these two domains and only when the marker
                // file's first line matches exactly.
                if ((domain == @"QADOMAIN") || (domain == @"DEVDOMAIN"))
                {
                    StreamReader reader = new StreamReader(path);
                    string line = reader.ReadLine();
                    if (line.Equals("BratalinRegisteredMachineCode=<QA_MACHINE_CODE>"))
                    {
                        dateTimePickerQA.Visible = true;

                        if (isBratalinRegistered == true)
                        {
                            btnQAUnregister.Visible = true;
                        }
                    }
                    reader.Close();
                }
            }
        }
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            //if user hits enter key emulate TAB key
            if (e.KeyChar == 13)
            {
                System.Windows.Forms.SendKeys.Send("{TAB}");
                return;
            }

            if (sender == this.txtCompanyId)
            {
                // Only the company ID box filters keys. Digits and control keys such as Backspace
                // still pass.
                if (char.IsLetter(e.KeyChar) || char.IsPunctuation(e.KeyChar) || char.IsSymbol(e.KeyChar))
                {
                    e.Handled = true;
                }
            }
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtCompanyId.Text))
            {
                MBMessageBox.mbMsgBox("Unable to register Bratalin without a customer ID number.");
                return;
            }

            if (string.IsNullOrEmpty(txtRegisteredName.Text))
            {
                MBMessageBox.mbMsgBox("Unable to register Bratalin without a registered company name.");
                return;
            }

            if (string.IsNullOrEmpty(txtEIN.Text))
            {
                MBMessageBox.mbMsgBox("Unable to continue: Please enter the " + label3.Text + ".");
                txtEIN.Focus();
                return;
            }

            string message = string.Empty;

            if (IsValidEIN(out message) == false)
            {
                MBMessageBox.mbMsgBox(message);
                txtEIN.Focus();
                return;
            }
            else
            {
                // The details must be saved before RegisterBratalin, because that method reads them
                // back from the file rather than from the text boxes.
                if (ZalriRix.MasterBuilder.IO.BratalinRegInfoIO.WriteRegInfoFile(txtCompanyId.Text, txtRegisteredName.Text, txtEIN.Text))
                {
                    RegisterBratalin();
                    // The dialog closes after any attempt. A failed registration has already been
                    // reported by RegisterBratalin.
                    Close();
                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to save registration information: The Bratalin software is not registered.");
                    return;
                }
            }
        }

        private bool IsValidEIN(out string message)
        {
            bool isValid = true;
            message = string.Empty;

            if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
            {
                // US accepts nine digits as 123456789, 12-3456789 or 123-45-6789. The text box
                // MaxLength of 11 fits the longest form.
                isValid = Regex.IsMatch(txtEIN.Text, @"^\d\d\d\d\d\d\d\d\d$");
                if (isValid == false)
                {
                    isValid = Regex.IsMatch(txtEIN.Text, @"^\d\d\-\d\d\d\d\d\d\d$");

                    if (isValid == false)
                    {
                        isValid = Regex.IsMatch(txtEIN.Text, @"^\d\d\d\-\d\d\-\d\d\d\d$");
                        if (isValid == false)
                        {
                            message = "Invalid " + label3.Text + ": The number must contain nine digits and be entered in one of the following formats: " +
                                        "'XXXXXXXXX', 'XX-XXXXXXX' or 'XXX-XX-XXXX'";
                        }
                    }
                }
            }
            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                // Canada accepts only nine plain digits.
                isValid = Regex.IsMatch(txtEIN.Text, @"^\d\d\d\d\d\d\d\d\d$");

                if (isValid == false)
                {
                    message = "Invalid " + label3.Text + ": The number must contain nine digits and be entered without any spaces or puncuation.";
                }
            }

            return (isValid);
        }

        /// <summary>
        /// Same patterns as the instance overload but without a message. For an edition that is
        /// neither US nor Canada it returns false, where the instance overload returns true.
        /// </summary>
        private static bool IsValidEIN(string federalID)
        {
            bool isValid = false;

            if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
            {
                isValid = Regex.IsMatch(federalID, @"^\d\d\d\d\d\d\d\d\d$");
                if (isValid == false)
                {
                    isValid = Regex.IsMatch(federalID, @"^\d\d\-\d\d\d\d\d\d\d$");

                    if (isValid == false)
                    {
                        isValid = Regex.IsMatch(federalID, @"^\d\d\d\-\d\d\-\d\d\d\d$");
                    }
                }
            }
            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                isValid = Regex.IsMatch(federalID, @"^\d\d\d\d\d\d\d\d\d$");
            }

            return (isValid);
        }

        private void RegisterBratalin()
        {
            string companyID = string.Empty;
            string companyRegisteredName = string.Empty;
            string federalID = string.Empty;

            int registrationMonth = 0;
            int registrationYear = 0;

            // The picker is visible only in the dev setup checked in Load. There it sets the
            // expiry directly; otherwise expiry is the current month one year ahead.
            if (dateTimePickerQA.Visible == true)
            {
                registrationMonth = dateTimePickerQA.Value.Month;
                registrationYear = dateTimePickerQA.Value.Year;
            }
            else
            {
                registrationMonth = DateTime.Now.Month;
                // For example, registering in May 2025 gives May 2025 plus one year, which is May
                // 2026.
                registrationYear = DateTime.Now.Year + 1;
            }

            if (BratalinRegInfoIO.ReadRegInfoFile(out companyID, out companyRegisteredName, out federalID) == true)
            {
                if (!string.IsNullOrEmpty(pathToBratalinApp))
                {
                    Registration bratalinReg = new Registration(pathToBratalinApp);

                    try
                    {
                        bratalinReg.Initialize(pathToBratalinApp, BratalinProperties.GetVendorCode());

                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                        try
                        {
                            Register(bratalinReg, companyRegisteredName, federalID, registrationMonth, registrationYear);

                            DateTime expirationDate;

                            if (GetBratalinExpirationDate(bratalinReg, federalID, out expirationDate) == true)
                            {
                                MBMessageBox.mbMsgBox("The Bratalin software registration expires " + expirationDate.ToLongDateString() + ".");
                            }
                            // Reached only when Register did not throw. A failed expiry lookup
                            // still counts as registered.
                            GlobalConstants.gblnIsBratalinRegistered = true;
                        }
                        catch (BratalinRegException bratalinException)
                        {
                            // Reset here as well, because the message box would otherwise show
                            // under the wait cursor.
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            MBMessageBox.mbMsgBox("Bratalin registration has failed: " + bratalinException.Message + "\n\nBratalin software will run in evaluation mode until you have successfully registered it.");
                        }

                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                    catch (BratalinRegException bratalinException)
                    {
                        MBMessageBox.mbMsgBox("Unable to register the Bratalin software: " + bratalinException.Message + "\n\nSolution: Reinstall the latest version of " + GateKeeper.FullProdName + ".");
                    }
                    finally
                    {
                        bratalinReg = null;
                    }
                }
                else
                {
                    string strMessage = "Unable to continue: The Bratalin application could not be located on this computer.";
                    strMessage += "\n\nSolution: Reinstall the latest version of " + GateKeeper.FullProdName + ".";
                    MBMessageBox.mbMsgBox(strMessage);
                }
            }
        }

        /// <summary>
        /// Failures are swallowed, so gblnIsBratalinRegistered stays unchanged. Callers must check
        /// that flag to learn the outcome.
        /// </summary>
        private static void AutoRegisterBratalin(string companyID, string companyRegisteredName, string federalID)
        {
            int registrationMonth = DateTime.Now.Month;
            int registrationYear = DateTime.Now.Year + 1;

            string pathToBratalinApp = string.Empty;

            BratalinProperties.GetBratalinApplicationFolder(out pathToBratalinApp);

            if (!string.IsNullOrEmpty(pathToBratalinApp))
            {
                Registration bratalinReg = new Registration(pathToBratalinApp);

                try
                {
                    bratalinReg.Initialize(pathToBratalinApp, BratalinProperties.GetVendorCode());
                    Register(bratalinReg, companyRegisteredName, federalID, registrationMonth, registrationYear);
                    GlobalConstants.gblnIsBratalinRegistered = true;
                }
                catch
                { }
                finally
                {
                    bratalinReg = null;
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnQAUnregister_Click(object sender, EventArgs e)
        {
            if (MBMessageBox.mbMsgBox("Do you want to unregister the Bratalin software?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Registration bratalinReg = new Registration(pathToBratalinApp);
                bratalinReg.Initialize(pathToBratalinApp, BratalinProperties.GetVendorCode());
                bratalinReg.RemoveAllRegistrationCodes();
                BratalinRegInfoIO.RemoveRegInfoFile();
                GlobalConstants.gblnIsBratalinRegistered = false;
                Close();
            }
        }
        /// <summary>
        /// Reads the expiry of the first installed registration code only. It returns false and
        /// leaves expirationDate as the default DateTime when the code can't be read or its month
        /// or year is out of range.
        /// </summary>
        public static bool GetBratalinExpirationDate(Registration bratalinReg, string bratalinEIN, out System.DateTime expirationDate)
        {
            bool gotDate = false;
            expirationDate = new DateTime();

            try
            {
                // Only the first code is used, even when several are installed.
                string firstRegCode = bratalinReg.GetFirstRegCode();    //In some cases (F&D) there may be multiple reg codes installed

                UserRegCode bratalinStatus;
                bratalinStatus = new UserRegCode();
                bratalinStatus = bratalinReg.GetRegCodeInfo(firstRegCode, bratalinEIN, BratalinProperties.GetVendorCode());

                int year = bratalinStatus.Year;
                int month = bratalinStatus.Month;

                int day;
                // The code stores only a month and year, so the date is set to the last day of
                // that month. February always uses 28 to avoid a leap-year check. For example,
                // month 4 of 2026 gives 30 April 2026, and month 2 of 2028 gives 28 February 2028.
                switch (month)
                {
                    //February has is either 28 or 29 days - use 28 days because it is safer!
                    case 2: day = 28; break;

                    //April, June, September, November
                    case 4: case 6: case 9: case 11: day = 30; break;

                    default: day = 31; break;
                }
                
                // An unset code reports year or month 0. A DateTime built from that would throw,
                // so the guard reports "no date" instead.
                if ((year > 0) && (month > 0 && month < 13) && (day > 0 && day < 32))
                {
                    expirationDate = new DateTime(year, month, day);
                    gotDate = true;
                }
            }
            catch
            {
                //Unable to parse the date...
            }

            return (gotDate);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            using (var help = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, GateKeeper.GetProductEdition())) help.ShowHelp(HelpContextID);
        }

        private void BratalinRegistration_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                using (var help = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, GateKeeper.GetProductEdition())) help.ShowHelp(HelpContextID);
            }
        }

        private void BratalinRegistration_Shown(object sender, EventArgs e)
        {
            // Without a customer ID and company name, registration can't proceed. So every input
            // and Register are disabled, and focus goes to Close.
            if ((txtCompanyId.Text.Length == 0) || (txtRegisteredName.Text.Length == 0))
            {
                txtEIN.ReadOnly = true;
                txtEIN.BackColor = this.BackColor;
                txtEIN.TabStop = false;
                txtEIN.Enabled = false;


                txtCompanyId.Enabled = false;
                txtRegisteredName.Enabled = false;
                btnRegister.Enabled = false;
                btnClose.Focus();

                string strMessage = "Unable to register your Bratalin software: Your Contoso customer ID and registered company name could not be retrieved from the license server.";
                strMessage += "\n\nPossible solution: If you are currently running " + GateKeeper.FullProdName + " with a checked out license use, you must check the license use back in to the license server in order to register your Bratalin software.";
                MBMessageBox.mbMsgBox(strMessage);
            }
        }

        public static void AutoFirstTimeBratalinRegistration()
        {
            string companyID = string.Empty;
            string companyRegisteredName = string.Empty;
            string federalID = string.Empty;

            if (ProductRegistration.GetRegistrationInfo(out companyID, out companyRegisteredName) == true)
            {
                if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                {
                    // The ID field is chosen by edition. Any other edition leaves it empty, which
                    // then fails validation and skips registration.
                    federalID = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "cmpany", "fedtax", "", "");
                }
                else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    federalID = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "cmpany", "licnum", "", "");
                }

                // The file is written only after a successful registration. A later run then still
                // finds no saved details and tries again.
                if (IsValidEIN(federalID) == true)
                {
                    AutoRegisterBratalin(companyID, companyRegisteredName, federalID);
                    
                    if (GlobalConstants.gblnIsBratalinRegistered)
                    {
                        BratalinRegInfoIO.WriteRegInfoFile(companyID, companyRegisteredName, federalID);
                    }
                }
            }
        }

        //Call this method when you run newly installed version of MasterBuilder
        //It will auto-update the existing registration if it expires in 6 months or less
        public static void AutoUpdateBratalinRegistration()
        {
            // Hosted installs are handled only by RegisterBratalinForHostedEnvironment.
            if (HostedEnvironmentManager.IsHosted == true)
            {
                return;
            }

            string companyID = string.Empty;
            string companyRegisteredName = string.Empty;
            string federalID = string.Empty;

            //Check if already registered
            if (BratalinRegInfoIO.ReadRegInfoFile(out companyID, out companyRegisteredName, out federalID) == true)
            {
                string pathToBratalinApp = string.Empty;

                BratalinProperties.GetBratalinApplicationFolder(out pathToBratalinApp);

                if (!string.IsNullOrEmpty(pathToBratalinApp))
                {
                    Registration bratalinReg = new Registration(pathToBratalinApp);

                    try
                    {
                        bratalinReg.Initialize(pathToBratalinApp, BratalinProperties.GetVendorCode());

                        try
                        {
                            DateTime expirationDate;
                            GetBratalinExpirationDate(bratalinReg, federalID, out expirationDate);

                            // Renews when expiry falls within six months from now. The new expiry
                            // is one year after the old one, not after today. For example, if it
                            // is now March 2025 and expiry is June 2025, the registration is
                            // renewed to June 2026.
                            if (DateTime.Now.AddMonths(6) > expirationDate)
                            {
                                DateTime newExpirationDate = expirationDate.AddYears(1);
                                Register(bratalinReg, companyRegisteredName, federalID, newExpirationDate.Month, newExpirationDate.Year);
                            }
                        }
                        catch
                        {}
                    }
                    catch
                    { }
                    finally
                    {
                        bratalinReg = null;
                    }
                }
            }
        }

        //Special registration method for hosted environment (SO# 176946)
        //Since there's no online validation, we need to add the hard coded (not changable in production) values to the Bratalin registration for a few years
        public static void RegisterBratalinForHostedEnvironment()
        {
            // The counterpart of AutoUpdateBratalinRegistration: it runs only when hosted.
            if (HostedEnvironmentManager.IsHosted == false)
            {
                return;
            }

            string pathToBratalinApp = string.Empty;
            string companyID = "40000100001";   //Dummy company ID. Won't be used since hosted clients cannot check out licences
            string federalID = "19-1234567";    //Dummy EIN

            BratalinProperties.GetBratalinApplicationFolder(out pathToBratalinApp);

            if (!string.IsNullOrEmpty(pathToBratalinApp))
            {
                Registration bratalinReg = new Registration(pathToBratalinApp);

                try
                {
                    bratalinReg.Initialize(pathToBratalinApp, BratalinProperties.GetVendorCode());

                    try
                    {
                        DateTime expirationDate;
                        GetBratalinExpirationDate(bratalinReg, federalID, out expirationDate);

                        //Auto-update only if expired
                        if (expirationDate.Year <= DateTime.Now.Year)
                        {
                            int registrationMonth = 12;
                            // Always December, five years ahead. Run in 2025, this gives December
                            // 2030.
                            int registrationYear = DateTime.Now.AddYears(5).Year;     //We'll need update for every hosted update

                            Register(bratalinReg, companyID, federalID, registrationMonth, registrationYear);
                        }
                    }
                    catch
                    { }
                }
                catch
                { }
                finally
                {
                    bratalinReg = null;
                }
            }
        }

        /// <summary>
        /// Writes one code with the given expiry month and year, no state codes, the widest tiers
        /// and all form categories and file options. Exceptions from the library reach the caller.
        /// </summary>
        public static void Register(Registration bratalinReg, string registeredName, string bratalinEIN, int expirationMonth, int expirationYear  )
        {
            // Existing codes are cleared first so that the new code is the only one.
            // GetBratalinExpirationDate reads only the first code, so this keeps it reading the one
            // just written.
            bratalinReg.RemoveAllRegistrationCodes();
            
            UserInfo userInfo;

            userInfo = new UserInfo();
            userInfo.CompanyName = registeredName;
            userInfo.Ein = bratalinEIN;
            userInfo.CustomerIdentifier = null;

            UserRegCode regCode;

            regCode = new UserRegCode();

            // We want to simulated a registred status the has no state registration codes
            // and has a very high number of registered company and employee tiers. We also
            // want to enable all categories and all file options.

            regCode.Month = expirationMonth;
            regCode.Year = expirationYear;
            regCode.State1 = '\0';
            regCode.State2 = '\0';
            regCode.State3 = '\0';
            regCode.CompanyTier = CompanyTierEnum.Unlimited;
            regCode.EmployeeTier = EmployeeTierEnum.Unlimited;
            regCode.FileOptCalvitro = (int)RegCode_FileOpt.chAllForms;
            regCode.FileOptPrint = (int)RegCode_FileOpt.chAllForms;
            regCode.PlainPaper = 1;
            regCode.CatFederal = (int)RegCode_Cat.chAllForms;
            regCode.CatState = (int)RegCode_Cat.chAllForms;
            regCode.CatHumanResources = (int)RegCode_Cat.chAllForms;
            regCode.CatW2 = (int)RegCode_Cat.chAllForms;
            regCode.Cat1099 = (int)RegCode_Cat.chAllForms;

            bratalinReg.RegisterUserEx(userInfo, regCode);
        }

    }
}
