/*
 * Part of a payroll form that makes sure a date custom field exists on payroll deduction records,
 * switches between two panels, exposes a lazily created default instance, and builds its control
 * arrays. The custom-field method takes one of two paths. When no field exists yet, it adds the
 * column and writes its metadata in one transaction. When a field already exists, it checks that
 * field's type and length. Both paths then refresh the server-side column cache and reload the
 * in-memory field caches. The default-instance property and the constructor share static fields to
 * decide which instance becomes the default.
 */
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.APIs;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using NorveTor.SQL;
using NorveTor.Database;
using Sage.Diagnostics;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    internal partial class Frm5_3_1 : VbxForm
    {
        /// <summary>
        /// Returns true when the field is usable and the caches have been reloaded. Returns false
        /// on a caught SQL exception or when an existing field has the wrong definition.
        /// </summary>
        private bool CreateCustomFieldForAlabamaExemptOvertimeExpirationDate(NorveTor.SQL.Connection connection)
        {
            // The create branch runs only when the check reports no field of this name that is not
            // deleted; otherwise the existing definition is validated instead.
            if (!MiddleMan.CustomFieldNameExistsNotDeleted(connection, "payd_u", "alotex"))
            {
                try
                {
                    // Column additions, metadata writes and the cache refresh procedure share one
                    // transaction, and Commit is reached only after every earlier step has
                    // succeeded.
                    using (NorveTor.SQL.Transaction trans = connection.BeginTransaction())
                    {
                        // The same column is added under both the dbo and dbo_SnapShot schemas, so
                        // the two payded tables keep a matching column.
                        trans.AddUDFColumn("dbo", "payded", "payd_u", "alotex", UDFDataType.Date, 1, null, null, null, null, null);
                        trans.AddUDFColumn("dbo_SnapShot", "payded", "payd_u", "alotex", UDFDataType.Date, 1, null, null, null, null, null);
                        // Names and values are built as parallel tab-delimited lists, where each
                        // name pairs with the value at the same position; for example fldtyp pairs
                        // with D and fldlen with 10, which are the values the else branch later
                        // checks.
                        string udfDefFields = "tblnam\tfldnme\tfldnum\t";
                        string udfDefValues = "payd_u\talotex\t0\t";
                        udfDefFields = udfDefFields + "fldtyp\tfldlen\tflddec\tlowval\thghval\t";
                        udfDefValues = udfDefValues + "D\t10\t0\t0\t0\t";
                        udfDefFields = udfDefFields + "relfld\t";
                        udfDefValues = udfDefValues + "payded._idnum\t";
                        udfDefFields = udfDefFields + "tbldsc\t";
                        udfDefValues = udfDefValues + "Payroll Calculation Custom Fields\t";
                        udfDefFields = udfDefFields + "rptmn1\trptmn2\trptmn3\t";
                        // The three values 5, 3 and 1 match the numbers in this form's class name.
                        udfDefValues = udfDefValues + "5\t3\t1\t";
                        string userFldFields = "usrdsc\t";
                        string userFldValues = "Alabama Exempt OT Expiration\t";
                        userFldFields = userFldFields + "usrprm\t";
                        userFldValues = userFldValues + "Expiration date for Alabama special exempt overtime pay rules\t";
                        // The same table-and-field criteria select the row in both udfdef and
                        // usrfld.
                        Dictionary<string, string> dbCriteria = new Dictionary<string, string>();
                        dbCriteria.Add("tblnam", "payd_u");
                        dbCriteria.Add("fldnme", "alotex");
                        MiddleMan.IsUpdatedRecord(trans, "udfdef", udfDefFields, udfDefValues, dbCriteria);
                        MiddleMan.IsUpdatedRecord(trans, "usrfld", userFldFields, userFldValues, dbCriteria);

                        // The refresh procedure runs inside the transaction, so it sees the new
                        // column before commit.
                        DatabaseConnection.singleton.Database.ExecuteNonQuery(trans, "EXEC [Common].[Refresh_LoadStaticColumnPropertiesCache_dbo]");

                        trans.Commit();

                        // In-memory updates happen only after Commit succeeds, so the local cache
                        // never lists a column that was not committed.
                        _udfMan.AddUDF("payd_u.alotex", string.Empty, 0, true);//Create cached copy of UDF column
                        MiddleMan.ClearFieldLibraryCache(true);

                        MiddleMan.LoadStaticColumnProperties(connection);
                        MiddleMan.LoadStaticFieldProperties(DatabaseConnection.singleton.Database);
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                    return false;
                }
            }
            else
            {
                // An existing field is read back as a tab-delimited string; Str_Nxt_Stx returns
                // the next piece and shortens the string through ref, so "D\t10\t" yields type "D"
                // and then length 10.
                Dictionary<string, string> dbCriteria = new Dictionary<string, string>();
                dbCriteria.Add("tblnam", "payd_u");
                dbCriteria.Add("fldnme", "alotex");
                string udfSchema = MiddleMan.GetField(connection, "udfdef", "fldtyp,fldlen", dbCriteria);
                string type = MBString.Str_Nxt_Stx(ref udfSchema, "\t");
                int length = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref udfSchema, "\t"));

                // Anything other than the creation values D and 10 is logged and returns false
                // before any cache refresh.
                if (type != "D" || length != 10)
                {
                    Sage.Diagnostics.Log.Error("Unable to save calculation. A custom field named 'alotex' exists but it does not have the required properties for the expiration date of the special Alabama exempt overtime rules.");
                    return false;
                }
            }

            // This refresh runs on both paths, so after a fresh creation the procedure and cache
            // reloads run a second time.
            try
            {
                using (NorveTor.SQL.Transaction trans = connection.BeginTransaction())
                {
                   DatabaseConnection.singleton.Database.ExecuteNonQuery(trans, "EXEC [Common].[Refresh_LoadStaticColumnPropertiesCache_dbo]");

                    trans.Commit();
                }

                MiddleMan.ClearFieldLibraryCache(true);
                MiddleMan.LoadStaticColumnProperties(connection);
                MiddleMan.LoadStaticFieldProperties(DatabaseConnection.singleton.Database);
            }
            catch (NorveTor.SQL.Exceptions.SQLException ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The two panels are shown one at a time: the other is hidden before this one is shown and
        /// raised.
        /// </summary>
        private void ShowStateSickHoursPanel()
        {
            pnlAccounts.Visible = false;
            pnlStateSickHours.Visible = true;
            pnlStateSickHours.BringToFront();
        }

        private void ShowAccountsPanel()
        {
            pnlStateSickHours.Visible = false;
            pnlAccounts.Visible = true;
            pnlAccounts.BringToFront();
        }

        /// <summary>
        /// Creates a new form when none exists or the old one is disposed. The initializing flag
        /// lets the constructor register itself as the default. The setter stores any value
        /// unchecked, and assigning null makes the next get build a new form.
        /// </summary>
        public static Frm5_3_1 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm5_3_1();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set => m_vb6FormDefInstance = value;
        }

        private string LstRcd = string.Empty;

        private string ThsFle = string.Empty;

        private string CpyTxt = string.Empty;

        private string QryFil = string.Empty;

        private string LckStr = string.Empty;

        private string formBasicCaption = string.Empty;

        private UIManagement.DropManager _dropMan = new UIManagement.DropManager();

        private List<UIManagement.FieldChange> headerHistories = new List<UIManagement.FieldChange>();

        private UIManagement.UDFManager _udfMan = new UIManagement.UDFManager();

        private UDFManager _copyUDMan = new UDFManager();

        private UserDefinedFields customFields = new UserDefinedFields();

        /// <summary>
        /// Starts at -1, which is never a valid list index.
        /// </summary>
        private int lastSelectedTaxTypeIndex = -1;

        private int lastSelectedCalcTypeIndex = -1;

        /// <summary>
        /// With no default instance yet, this form becomes the default when built through
        /// DefInstance, or when its type declares the assembly's entry point. Any exception from
        /// the reflection lookup, such as a null EntryPoint, is logged and construction continues.
        /// </summary>
        public Frm5_3_1()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        // For the start-up form, the first instance created is the default instance.
                        if (ReferenceEquals(System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType, this.GetType()))
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                    }
                }
            }

            // The flag is true only while the designer setup runs.
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;

            // The control-group initializers run after designer setup has finished and the flag is
            // cleared.
            InitializeCombo1();
            InitializeLabel1();
            InitializeText1();
            InitializeBtn_Find();
            InitializeBtn_Sht();
            InitializeCheck1();
            InitializeBtn_Wnd();
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // Owned components are released only on explicit disposal, not from a finalizer call.
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Each control array has a fixed length, for example 33 slots in Text1 and 18 in Check1.
        /// Every slot is null until assigned, and an index at or past the length throws.
        /// </summary>
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];

        public Button[] Btn_Sht = new Button[1];

        public Button[] Btn_Wnd = new Button[1];

        public VbxCheckBox[] Check1 = new VbxCheckBox[18];

        public VbxComboBox[] Combo1 = new VbxComboBox[9];

        public Label[] Label1 = new Label[4];

        public Label[] Shape1 = new Label[1];

        public Label[] Shape2 = new Label[5];

        public VbxTextBox[] Text1 = new VbxTextBox[33];
    }
}
