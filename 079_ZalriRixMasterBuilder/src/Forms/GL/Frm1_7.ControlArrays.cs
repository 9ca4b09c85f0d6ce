/*
 * Gathers controls that exist as separate numbered fields into indexed collections such as Text1
 * and Combo1, so other code can reach a control by number. Each Initialize method fills one
 * collection, and the index always equals the number in the field's name. Each method stores
 * whatever its fields hold when it runs, so it belongs after those fields are set. PeriodBudget is
 * a small holder for one budget amount per account, fiscal year and period.
 */
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Interfaces;
using ZalriRix.MasterBuilder.CodePort.PeachtreeAccountingForms.Controllers;
using ZalriRix.MasterBuilder.CodePort.PeachtreeAccountingForms.Restrictions;
namespace ZalriRix.MasterBuilder.Forms.GL;

internal partial class Frm1_7 : VbxForm
{
    /// <summary>
    /// One budget figure keyed by ledger account, fiscal year and period. The setters are open, so
    /// a value can change after construction.
    /// </summary>
    internal class PeriodBudget
    {
        internal decimal LedgerAccount { get; set; }
        internal int FiscalYear { get; set; }
        internal int Period { get; set; }
        internal decimal Budget { get; set; }
        /// <summary>
        /// Copies the four arguments as given with no checks, so zero or negative years, periods
        /// and budgets are kept unchanged.
        /// </summary>
        internal PeriodBudget(decimal ledgerAccount, int fiscalYear, int period, decimal budget)
        {
            this.LedgerAccount = ledgerAccount;
            this.FiscalYear = fiscalYear;
            this.Period = period;
            this.Budget = budget;
        }
    }
    /// <summary>
    /// Only slots 1 and 2 are filled, so slot 0 of Combo1 is never set here.
    /// </summary>
    private void InitializeCombo1()
    {
        this.Combo1[1] = this._Combo1_1;
        this.Combo1[2] = this._Combo1_2;
    }
    private void InitializeBtn_Find()
    {
        this.Btn_Find[0] = this._Btn_Find_0;
    }
    private void InitializeBtn_Sht()
    {
        this.Btn_Sht[0] = this._Btn_Sht_0;
    }
    /// <summary>
    /// The single button goes in slot 1, matching its name, not slot 0.
    /// </summary>
    private void InitializeQry_Btn()
    {
        this.Qry_Btn[1] = this._Qry_Btn_1;
    }
    /// <summary>
    /// Like Qry_Btn, the one control lands at its named index, 2, leaving lower slots unset here.
    /// </summary>
    private void InitializeCmb_Lst()
    {
        this.Cmb_Lst[2] = this._Cmb_Lst_2;
    }
    private void InitializeBtn_Wnd()
    {
        this.Btn_Wnd[0] = this._Btn_Wnd_0;
    }
    private void InitializeLabel3()
    {
        this.Label3[2] = this._Label3_2;
        this.Label3[1] = this._Label3_1;
    }
    /// <summary>
    /// Every index from 0 through 46 is set exactly once, 47 controls in all. The out-of-sequence
    /// lines near the end (33, 0, 18, 17) change nothing, because no index repeats.
    /// </summary>
    private void InitializeText1()
    {
        this.Text1[46] = this._Text1_46;
        this.Text1[45] = this._Text1_45;
        this.Text1[44] = this._Text1_44;
        this.Text1[43] = this._Text1_43;
        this.Text1[42] = this._Text1_42;
        this.Text1[41] = this._Text1_41;
        this.Text1[40] = this._Text1_40;
        this.Text1[39] = this._Text1_39;
        this.Text1[38] = this._Text1_38;
        this.Text1[37] = this._Text1_37;
        this.Text1[36] = this._Text1_36;
        this.Text1[35] = this._Text1_35;
        this.Text1[34] = this._Text1_34;
        this.Text1[32] = this._Text1_32;
        this.Text1[31] = this._Text1_31;
        this.Text1[30] = this._Text1_30;
        this.Text1[29] = this._Text1_29;
        this.Text1[28] = this._Text1_28;
        this.Text1[27] = this._Text1_27;
        this.Text1[26] = this._Text1_26;
        this.Text1[25] = this._Text1_25;
        this.Text1[24] = this._Text1_24;
        this.Text1[23] = this._Text1_23;
        this.Text1[22] = this._Text1_22;
        this.Text1[21] = this._Text1_21;
        this.Text1[20] = this._Text1_20;
        this.Text1[19] = this._Text1_19;
        this.Text1[16] = this._Text1_16;
        this.Text1[15] = this._Text1_15;
        this.Text1[14] = this._Text1_14;
        this.Text1[13] = this._Text1_13;
        this.Text1[12] = this._Text1_12;
        this.Text1[11] = this._Text1_11;
        this.Text1[10] = this._Text1_10;
        this.Text1[9] = this._Text1_9;
        this.Text1[8] = this._Text1_8;
        this.Text1[7] = this._Text1_7;
        this.Text1[6] = this._Text1_6;
        this.Text1[5] = this._Text1_5;
        this.Text1[4] = this._Text1_4;
        this.Text1[3] = this._Text1_3;
        this.Text1[33] = this._Text1_33;
        this.Text1[0] = this._Text1_0;
        this.Text1[18] = this._Text1_18;
        this.Text1[17] = this._Text1_17;
        this.Text1[2] = this._Text1_2;
        this.Text1[1] = this._Text1_1;
    }
}
