
/*
 * Keeps a payroll record form's two grids, menus and totals in step with the record being edited.
 * Ebl_Gds reads the record type from PayRecCmb[0] and a flag from Text1[40], then sets grid edit
 * lists, menu and button states and field background colours. Those colours later act as switches,
 * because Clc_Grid1 writes the ACA and federally qualified overtime fields only when their
 * background is SystemColors.Window. Clc_Grid1 totals Grid1's lines into hours, dollar and gross
 * fields and copies the gross into Text1[38]. Clc_Grd reloads Grid2 from the tmcddd table and then
 * calls Clc_Grid2, which combines Text1[38] with Grid2's amounts into net pay and cost totals, so
 * Clc_Grid1 has to run first for those figures to reflect the current lines.
 */
namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using ZalriRix.MasterBuilder.Data;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.DataAccess;
    using ZalriRix.DateUtilities;
    using ZalriRix.BusinessLogic;
    using ZalriRix.NumberUtilities;
    using ZalriRix.StringUtilities;
    using ZalriRix.BusinessObjects.Payroll;

    internal partial class Frm5_2_2 : VbxForm
    {
        /// <summary>
        /// Sets grid edit lists, menu and button enablement and some field colours from the record
        /// type in PayRecCmb[0] and the flag in Text1[40]. Later steps override earlier ones: the
        /// switch sets a baseline, the flag 2 or 3 check repaints Text1[12], and the canEditOrVoid
        /// block runs last, so a record that can't be edited or voided always ends with both grids
        /// set to "none" whatever its type.
        /// </summary>
        public void Ebl_Gds()
        {
            int Rim_Typ;
            int Rim_Flg;
            Rim_Typ = 0;
            Rim_Flg = 0;
            // Both values are parsed as numbers and truncated to int; a type outside 1 to 7
            // matches no case, so only the two checks after the switch change anything.
            Rim_Typ = (int)MBString.Str_Num_Val(PayRecCmb[0].Text);
            Rim_Flg = (int)MBString.Str_Num_Val(Text1[40].Text);
            switch (Rim_Typ)
            {
                case 1:
                case 2:
                case 7:
                    // With flag 1, Text1[16], [12], [6] and [42] get the Window background (or the
                    // security colour when HasSecurity is set) and both grids receive an empty
                    // edit list; Clc_Grid1 recalculates only in this flag-1 state or when Text1[0]
                    // is blank.
                    if (Rim_Flg == 1)
                    {
                        Text1[16].BackColor = Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
                        Text1[12].BackColor = Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
                        Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
                        Text1[42].BackColor = Text1[42].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
                        GridManager.Grd_Set_Edt(Grid1, "");
                        GridManager.Grd_Set_Edt(Grid2, "");
                        Mnu_JobCosts.Enabled = false;
                        Mnu_EquipCosts.Enabled = false;
                        Mnu_Import.Enabled = true;
                        Mnu_TaxDetail.Enabled = true;
                        Mnu_PaygroupDetails.Enabled = false;
                        Mnu_WorkCompDetails.Enabled = false;
                        Btn_View[2].Enabled = true;
                        Btn_View[3].Enabled = false;
                        Btn_View[4].Enabled = false;
                        Mnu_DirectDepositNetDistribution.Enabled = false;
                    }
                    else
                    {
                        // Flags 2 and 3 pass a list of six tmcdln columns for Grid1, while any
                        // other flag passes "none"; Grid2 gets "none" in both cases.
                        if (Rim_Flg == 2 || Rim_Flg == 3)
                        {
                            GridManager.Grd_Set_Edt(Grid1, "tmcdln.dtewrk,tmcdln.dscrpt,tmcdln.crtfid,tmcdln.absnce,tmcdln.usrdf1,tmcdln.ntetxt");
                        }
                        else
                        {
                            GridManager.Grd_Set_Edt(Grid1, "none");
                        }
                        GridManager.Grd_Set_Edt(Grid2, "none");

                        // Unlike flag 1, this branch enables the job, equipment, paygroup, work
                        // comp and direct deposit menus plus all three view buttons, and disables
                        // import.
                        Mnu_JobCosts.Enabled = true;
                        Mnu_EquipCosts.Enabled = true;
                        Mnu_Import.Enabled = false;
                        Mnu_TaxDetail.Enabled = true;
                        Mnu_PaygroupDetails.Enabled = true;
                        Mnu_WorkCompDetails.Enabled = true;
                        Btn_View[2].Enabled = true;
                        Btn_View[3].Enabled = true;
                        Btn_View[4].Enabled = true;
                        Mnu_DirectDepositNetDistribution.Enabled = true;
                    }
                    break;
                case 3:
                case 6:
                    // Text1[0] holds the record number that Clc_Grd uses in its tmcddd query; when
                    // it parses to zero Grid2 gets an empty edit list instead of "none", while
                    // Grid1 gets "none" either way.
                    if (MBString.Str_Num_Val(Text1[0].Text) == decimal.Zero)
                    {
                        GridManager.Grd_Set_Edt(Grid1, "none");
                        GridManager.Grd_Set_Edt(Grid2, ""); //Deductions
                    }
                    else
                    {
                        GridManager.Grd_Set_Edt(Grid1, "none");
                        GridManager.Grd_Set_Edt(Grid2, "none");
                    }

                    // Types 3 and 6 disable every menu item and view button this method touches,
                    // whichever branch ran above.
                    Mnu_TaxDetail.Enabled = false;
                    Mnu_PaygroupDetails.Enabled = false;
                    Mnu_WorkCompDetails.Enabled = false;
                    Btn_View[2].Enabled = false;
                    Btn_View[3].Enabled = false;
                    Btn_View[4].Enabled = false;
                    Mnu_DirectDepositNetDistribution.Enabled = false;

                    Mnu_JobCosts.Enabled = false;
                    Mnu_EquipCosts.Enabled = false;
                    Mnu_Import.Enabled = false;
                    break;

                case 4:
                    // Type 4 with a zero record number mirrors the flag-1 setup but names five
                    // tmcdln columns for Grid1; this case tests Text1[0], not the flag.
                    if (MBString.Str_Num_Val(Text1[0].Text) == decimal.Zero)
                    {
                        Text1[16].BackColor = Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
                        Text1[12].BackColor = Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
                        Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
                        Text1[42].BackColor = Text1[42].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
                        GridManager.Grd_Set_Edt(Grid1, "tmcdln.loctax,tmcdln.paytyp,tmcdln.payrte,tmcdln.hrswrk,tmcdln.cmpcde");

                        GridManager.Grd_Set_Edt(Grid2, "");
                        Mnu_JobCosts.Enabled = false;
                        Mnu_EquipCosts.Enabled = false;
                        Mnu_Import.Enabled = true;
                        Mnu_TaxDetail.Enabled = true;
                        Mnu_PaygroupDetails.Enabled = false;
                        Mnu_WorkCompDetails.Enabled = false;
                        Btn_View[2].Enabled = true;
                        Btn_View[3].Enabled = false;
                        Btn_View[4].Enabled = false;
                        Mnu_DirectDepositNetDistribution.Enabled = false;
                    }
                    else
                    {

                        // Once the record number is nonzero, both grids get "none" and only job
                        // costs, equipment costs, tax detail and view button 2 stay enabled.
                        GridManager.Grd_Set_Edt(Grid1, "none");
                        GridManager.Grd_Set_Edt(Grid2, "none");
                        Mnu_JobCosts.Enabled = true;
                        Mnu_EquipCosts.Enabled = true;
                        Mnu_Import.Enabled = false;
                        Mnu_TaxDetail.Enabled = true;
                        Mnu_PaygroupDetails.Enabled = false;
                        Mnu_WorkCompDetails.Enabled = false;
                        Btn_View[2].Enabled = true;
                        Btn_View[3].Enabled = false;
                        Btn_View[4].Enabled = false;
                        Mnu_DirectDepositNetDistribution.Enabled = false;
                    }

                    break;
                case 5:
                    // Type 5 turns off both grids and every menu item and view button handled
                    // here, regardless of Text1[0] or the flag.
                    GridManager.Grd_Set_Edt(Grid1, "none");
                    GridManager.Grd_Set_Edt(Grid2, "none");
                    Mnu_TaxDetail.Enabled = false;
                    Mnu_PaygroupDetails.Enabled = false;
                    Mnu_WorkCompDetails.Enabled = false;
                    Btn_View[2].Enabled = false;
                    Btn_View[3].Enabled = false;
                    Btn_View[4].Enabled = false;
                    Mnu_DirectDepositNetDistribution.Enabled = false;

                    Mnu_JobCosts.Enabled = false;
                    Mnu_EquipCosts.Enabled = false;
                    Mnu_Import.Enabled = false;
                    break;

            }
            // Runs after the switch so Text1[12] gets the Window colour (or the security colour)
            // for flags 2 and 3 under any record type, including types that left it untouched
            // above.
            if (Rim_Flg == 2 || Rim_Flg == 3)
            {
                Text1[12].BackColor = Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
            }

            // Kept last so it overrides whatever the switch set: fields are painted in the form's
            // own BackColor instead of SystemColors.Window, which also makes Clc_Grid1 leave
            // Text1[44] and Text1[45] alone since it checks for the Window colour; DirDepos and
            // both grids are disabled as well.
            if (canEditOrVoid == false)
            {
                Text1[2].BackColor = Text1[2].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                Text1[3].BackColor = Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                Text1[16].BackColor = Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                Text1[12].BackColor = Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                Text1[42].BackColor = Text1[42].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                Text1[44].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                Text1[45].BackColor = Text1[42].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                DirDepos.Enabled = false;
                GridManager.Grd_Set_Edt(Grid1, "none");
                GridManager.Grd_Set_Edt(Grid2, "none");
            }
        }


        /// <summary>
        /// Rebuilds Grid2 from the tmcddd rows of the current record, one row per clcnum, then
        /// sizes the grid and recalculates its totals through Clc_Grid2.
        /// </summary>
        public void Clc_Grd()
        {
            //Operation:    Calc grid 2 details
            //Returns:      Nothing           
            int Lop_Ctr;
            int Rim_Typ;
            string Rim_Tmp;
            string Rim_Tmp1;
            string Rim_Tmp2;
            decimal Rim_Tot;
            string Rim_Lne = string.Empty;
            string[] Rim_Itm;
            string RimStrSQL;
            string Rim_Fld;
            // Redraw stays off until the end of the method so the clear, fill and resize happen
            // without repainting in between.
            Grid2.Redraw = false;
            // The grid is cleared first, so a record number with no tmcddd rows leaves Grid2 empty
            // and Grd_Put is skipped.
            GridManager.Clr_Grd(Grid2);
            // A blank Text1[0] means there is no record to load; the else branch then supplies one
            // empty row instead.
            if (Text1[0].Text != "")
            {
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Columns come back in this order and are read at indexes 1 to 4 of Rim_Itm:
                    // clcnum, amount, ovrrid, ytdamt.
                    Rim_Fld = "tmcddd.clcnum,tmcddd.amount,tmcddd.ovrrid,tmcddd.ytdamt";

                    // The record number is parsed to a decimal and rendered back as text, and rows
                    // are sorted by clcnum so the grid lists them in that order.
                    RimStrSQL = "Select " + Rim_Fld + " from tmcddd where tmcddd.recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " order by tmcddd.clcnum";

                    Rim_Itm = new string[5];
                    var rowData = conn.ReadData(RimStrSQL, true, true);
                    var rows = rowData.GetFieldData();
                    foreach (var row in rows)
                    {
                        Rim_Itm = row.ConvertToStringArray();
                        // For each row the calc number is looked up in payded by recnum, returning
                        // name and type as tab-separated text in ClcDta; the two Str_Nxt_Str calls
                        // with ref ClcDta take the name and then the type.
                        ClcDta = MiddleMan.GetField(conn,"payded", "clcnme,clctyp", Rim_Itm[1], "recnum");
                        Rim_Tmp = MBString.Str_Nxt_Str(1, ref ClcDta, "\t");
                        Rim_Tmp1 = MBString.Str_Nxt_Str(1, ref ClcDta, "\t");
                        // Each grid row is built as tab-separated cells: calc number and name,
                        // type label, amount, override, year-to-date; the year-to-date cell ends
                        // with a carriage return instead of a tab, closing the row.
                        Rim_Lne = Rim_Lne + Rim_Itm[1] + " - " + Rim_Tmp + "\t";
                        Rim_Typ = (int)MBString.Str_Num_Val(Rim_Tmp1);
                        // Each label starts with its type number, which is what Clc_Grid2 later
                        // parses from column 2 to pick the total the row's amount goes into.
                        switch (Rim_Typ)
                        {
                            case 1: //Deduct from Employee
                                Rim_Lne += "1 - Deduct from Employee" + "\t";
                                break;
                            case 2: //Add to Gross
                                Rim_Lne += "2 - Add to Gross" + "\t";
                                break;
                            case 3: //Employer Cost
                                Rim_Lne += "3 - Employer Cost" + "\t";
                                break;
                            case 4: //Add/Deduct
                                Rim_Lne += "4 - Add/Deduct" + "\t";
                                break;
                            case 5: //Accrue Hours
                                Rim_Lne += "5 - Accrue Hours" + "\t";
                                break;
                        }
                        // Zero amounts show as an empty cell rather than 0.00; an amount of 25 is
                        // formatted as currency, while 0 just adds a tab.
                        Rim_Tot = MBString.Str_Num_Val(Rim_Itm[2]);
                        if (Math.Abs(Rim_Tot) > decimal.Zero)
                        {
                            Rim_Lne = Rim_Lne + MBString.Str_Fmt_Cur(Rim_Tot) + "\t";
                        }
                        else
                        {
                            Rim_Lne += "\t";
                        }
                        Rim_Tmp2 = Rim_Itm[3];
                        // Only an exact uppercase Y in ovrrid shows as Yes; anything else,
                        // including an empty value, leaves the cell blank.
                        if (Rim_Tmp2 == "Y")
                        {
                            Rim_Lne += "Yes" + "\t";
                        }
                        else
                        {
                            Rim_Lne += "\t";
                        }
                        // Year-to-date follows the same zero-to-blank rule as the amount, but
                        // closes the row with a carriage return.
                        Rim_Tot = MBString.Str_Num_Val(Rim_Itm[4]);
                        if (Math.Abs(Rim_Tot) > decimal.Zero)
                        {
                            Rim_Lne = Rim_Lne + MBString.Str_Fmt_Cur(Rim_Tot) + "\r";
                        }
                        else
                        {
                            Rim_Lne += "\r";
                        }
                    }
                }

            }
            else
            {
                // With no record, a tab and a row break give Grid2 a single blank row.
                Rim_Lne += "\t\r";
            }
            if (Rim_Lne.Length > 0)
            {
                // Text goes in starting at row 1, the first row that the totalling loops read.
                GridManager.Grd_Put(Grid2, 1, 0, 1, 0, Rim_Lne);
            }

            // Scans row 1 from column 1 onward and resizes the grid once, on the first non-empty
            // cell; if every cell in the first row is blank, the grid keeps its current sizes.
            Lop_Ctr = 1;
            while ((Lop_Ctr <= Grid2.Cols - 1))
            {
                if (Grid2.get_TextMatrix(1, Lop_Ctr) != "")
                {
                    GridManager.Grd_Sze(Grid2, 0, 0);
                    break;
                }
                Lop_Ctr = Lop_Ctr + 1;
            }

            // Totals are recalculated from the grid text just written, so Clc_Grid2 works from the
            // same formatted amounts the user sees.
            Clc_Grid2(); //Calc grid2 totals

            Grid2.Redraw = true;
        }

        //******************************************************************
        public void Clc_Grid2()
        {
            //Operation:    Calc grid 2 totals
            //Returns:      Nothing

            decimal Lop_Tot;
            // Sums Grid2 rows 1 through Fnd_Lst by the type number in column 2, using the amount
            // in column 3, then derives net pay, total deductions, additions to gross and employee
            // cost; gross comes from Text1[38], which Clc_Grid1 fills.
            decimal Rim_EmrTot = decimal.Zero;
            decimal Rim_GrsAdd = decimal.Zero;
            decimal Rim_GrsDed = decimal.Zero;
            decimal Rim_GrsPay;
            int Rim_Typ;
            decimal Rim_1;
            for (int Lop_Row = 1; Lop_Row <= GridManager.Fnd_Lst(Grid2); Lop_Row++)
            {
                Rim_1 = MBString.Str_Num_Val(Grid2.get_TextMatrix(Lop_Row, 3));
                // Rows whose amount parses to zero, including blank rows, are skipped before the
                // type is read.
                if (Rim_1 != decimal.Zero)
                {
                    Rim_Typ = (int)MBString.Str_Num_Val(Grid2.get_TextMatrix(Lop_Row, 2));
                    // Type 4 adds the same amount to both deductions and additions, so it cancels
                    // out of net pay yet still appears in Text1[32] and Text1[14]; type 5 and
                    // unknown types add to no total.
                    switch (Rim_Typ)
                    {
                        case 1: //deduction
                            Rim_GrsDed += Rim_1;
                            break;  
                        case 2: //Add to Gross
                            Rim_GrsAdd += Rim_1;
                            break;
                        case 3: //Employer Cost
                            Rim_EmrTot += Rim_1;
                            break;
                        case 4: //Add/Deduct
                            Rim_GrsDed += Rim_1;
                            Rim_GrsAdd += Rim_1;
                            break;
                    }
                }

            }

            Rim_GrsPay = MBString.Str_Num_Val(Text1[38].Text);
            // Net pay is gross plus additions minus deductions: gross 1000, additions 50 and
            // deductions 150 give 900.
            Lop_Tot = Rim_GrsPay + Rim_GrsAdd - Rim_GrsDed;
            // Each total is written as currency, or blanked when exactly zero, so an empty field
            // means zero.
            if (Math.Abs(Lop_Tot) > decimal.Zero)
            {
                Text1[36].Text = MBString.Str_Fmt_Cur(Lop_Tot);// 'Net Pay
            }
            else
            {
                Text1[36].Text = "";

            }

            if (Math.Abs(Rim_GrsDed) > decimal.Zero)
            {
                Text1[32].Text = MBString.Str_Fmt_Cur(Rim_GrsDed);// 'Deduct from Employee
            }
            else
            {
                Text1[32].Text = "";
            }

            if (Math.Abs(Rim_GrsAdd) > decimal.Zero)
            {
                Text1[14].Text = MBString.Str_Fmt_Cur(Rim_GrsAdd);// 'Add to Gross
            }
            else
            {
                Text1[14].Text = "";
            }

            // The shown figure is gross plus additions plus employer cost: gross 1000, additions
            // 50 and employer cost 80 show 1130.
            if (Math.Abs(Rim_GrsPay + Rim_EmrTot) > decimal.Zero)
            {
                _Text1_46.Text = MBString.Str_Fmt_Cur(Rim_GrsPay + Rim_GrsAdd + Rim_EmrTot);// 'Emtl. Cost
            }
            else
            {
                _Text1_46.Text = "";
            }

        }
        /// <summary>
        /// Totals Grid1's timecard lines by system pay type into hours and dollar fields, sets the
        /// gross in Text1[35] and Text1[38], and fills the ACA and federally qualified overtime
        /// fields.
        /// </summary>
        public void Clc_Grid1()
        {
            decimal Rim_Adj;
            decimal Rim_Dol = decimal.Zero;
            decimal Rim_Dol1 = decimal.Zero;
            decimal Rim_Dol2 = decimal.Zero;
            decimal Rim_Dol3 = decimal.Zero;
            decimal Rim_Dol4 = decimal.Zero;
            decimal Rim_Dol5 = decimal.Zero;
            decimal Rim_Dol6 = decimal.Zero;
            decimal Rim_Dol7 = decimal.Zero;
            decimal Rim_Dol8 = decimal.Zero;
            decimal Rim_Dol9 = decimal.Zero;
            decimal Rim_DolTot;
            decimal Rim_Hrs = decimal.Zero;
            decimal Rim_Hrs1 = decimal.Zero;
            decimal Rim_Hrs2 = decimal.Zero;
            decimal Rim_Hrs3 = decimal.Zero;
            decimal Rim_Hrs4 = decimal.Zero;
            decimal Rim_Hrs5 = decimal.Zero;
            decimal Rim_Hrs6 = decimal.Zero;
            decimal Rim_HrsTot;
            decimal Rim_Rte;
            decimal Rim_Rte6;
            decimal Rim_Rte10;
            decimal Rim_Tot;
            decimal Rim_Tot1;
            decimal Rim_Tot2;
            decimal Rim_Tot3 = decimal.Zero;
            decimal RimCompensationHours = decimal.Zero;
            decimal RimCompensationPay = decimal.Zero;
            System.Nullable<DateTime> Rim_Dte;
            TcdLin[] Rim_Lne = null;
            int Rim_Typ;
            int Rim_Lop;
            decimal Rim_Pnd;
            // Nothing is recalculated unless Text1[0] is blank or Text1[40] parses to 1; otherwise
            // every field this method writes keeps whatever it already holds.
            if (Text1[0].Text == "" || MBString.Str_Num_Val(Text1[40].Text) == decimal.One)
            {
                Rim_Tot1 = MBString.Str_Num_Val(Text1[16].Text);// 'Reg Pay (salary)
                Rim_Tot2 = MBString.Str_Num_Val(Text1[11].Text); // 'Holiday premium
                // The Text1[42] amount joins the gross only in the Enterprise edition; in any
                // other edition Rim_Tot3 stays zero.
                if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Enterprise)
                {
                    Rim_Tot3 = MBString.Str_Num_Val(Text1[42].Text); 
                }
                Rim_Lop = 1;
                while ((Rim_Lop <= GridManager.Fnd_Lst(Grid1)))
                {
                    // Grid1 columns read per row: 1 date worked, 11 pay type record number, 12
                    // payroll group, 13 rate, 14 hours; case 7 also reads columns 15 and 16.
                    Rim_Dte = GetNullableDate(Grid1.get_TextMatrix(Rim_Lop, 1));
                    Rim_HrsTot = MBString.Str_Num_Val(Grid1.get_TextMatrix(Rim_Lop, 14));
                    Rim_Rte = MBString.Str_Num_Val(Grid1.get_TextMatrix(Rim_Lop, 13));
                    Rim_Pnd = MBString.Str_Num_Val(Grid1.get_TextMatrix(Rim_Lop, 12)); //payroll group #
                    int rowPayType = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Rim_Lop, 11));
                    // The row's pay type record number is mapped to its system pay type through
                    // _payTypes; with no match FirstOrDefault yields 0, so that row adds to no
                    // bucket below but still goes into Rim_Lne and the ACA totals.
                    Rim_Typ = _payTypes.Where(x => x.RecordNumber == rowPayType).Select(x => x.SystemPayType).FirstOrDefault();
                    
                    // The line array grows by one per row so Rim_Lne[n] matches grid row n; index
                    // 0 is left at its default, and the whole array is later passed to
                    // GetFederallyQualifiedOvertime.
                    Array.Resize(ref Rim_Lne, Rim_Lop + 1);
                    Rim_Lne[Rim_Lop].DteWrk = Rim_Dte.HasValue ? MBDate.FormatDate(Rim_Dte.Value) : string.Empty;
                    Rim_Lne[Rim_Lop].SystemPayType = Rim_Typ;
                    Rim_Lne[Rim_Lop].PayGrp = Rim_Pnd;
                    Rim_Lne[Rim_Lop].PayRte = Rim_Rte;
                    Rim_Lne[Rim_Lop].HrsWrk = Rim_HrsTot;
                    // Types 1 to 6 add hours, and hours times rate, to paired buckets; 40 hours at
                    // a rate of 20 adds 800 to Rim_Dol.
                    switch (Rim_Typ)
                    {
                        case 1://Regular
                            Rim_Hrs += Rim_HrsTot;
                            Rim_Dol += Rim_HrsTot * Rim_Rte;
                            break;
                        case 2:
                            Rim_Hrs1 += Rim_HrsTot;
                            Rim_Dol1 += Rim_HrsTot * Rim_Rte;
                            break;
                        case 3:
                            Rim_Hrs2 += Rim_HrsTot;
                            Rim_Dol2 += Rim_HrsTot * Rim_Rte;
                            break;
                        case 4:
                            Rim_Hrs3 += Rim_HrsTot;
                            Rim_Dol3 += Rim_HrsTot * Rim_Rte;
                            break;
                        case 5:
                            Rim_Hrs4 += Rim_HrsTot;
                            Rim_Dol4 += Rim_HrsTot * Rim_Rte;
                            break;
                        case 6:
                            Rim_Hrs5 += Rim_HrsTot;
                            Rim_Dol5 += Rim_HrsTot * Rim_Rte;
                            break;
                        case 7:
                            // Type 7 sums column 16 into Rim_Dol6 and column 16 times column 15
                            // into Rim_Dol7, counting the row's hours in Rim_Hrs6; only Rim_Dol7
                            // reaches the gross, and Rim_Dol7 with Rim_Hrs6 later gives the figure
                            // in Text1[39].
                            Rim_Rte6 = MBString.Str_Num_Val(Grid1.get_TextMatrix(Rim_Lop, 16));
                            Rim_Dol6 += Rim_Rte6;
                            Rim_Hrs6 += Rim_HrsTot;
                            Rim_Dol7 += Rim_Rte6 * MBString.Str_Num_Val(Grid1.get_TextMatrix(Rim_Lop, 15));
                            break;
                        case 8:
                            // Types 8 and 9 add the rate column itself as a dollar amount, with no
                            // hours.
                            Rim_Dol8 += Rim_Rte;
                            break;
                        case 9:
                            Rim_Dol9 += Rim_Rte;
                            break;
                    }
                    // Every row, whatever its type, is passed with its date and hours to the ACA
                    // accumulator, which updates RimCompensationHours and RimCompensationPay by
                    // reference.
                    AccummulateACAHoursFromTimecardLines(Rim_Dte, Rim_HrsTot, ref RimCompensationHours, ref RimCompensationPay);
                    Rim_Lop = Rim_Lop + 1;
                }
                // Buckets are rounded to two places after all rows are summed, not per line, so
                // fractions of a cent across lines add up before rounding; Rim_Dol6 is not
                // rounded.
                Rim_Dol = MBNumber.Rnd_Num(Rim_Dol, 2);
                Rim_Dol1 = MBNumber.Rnd_Num(Rim_Dol1, 2);
                Rim_Dol2 = MBNumber.Rnd_Num(Rim_Dol2, 2);
                Rim_Dol3 = MBNumber.Rnd_Num(Rim_Dol3, 2);
                Rim_Dol4 = MBNumber.Rnd_Num(Rim_Dol4, 2);
                Rim_Dol5 = MBNumber.Rnd_Num(Rim_Dol5, 2);
                Rim_Dol7 = MBNumber.Rnd_Num(Rim_Dol7, 2);
                Rim_Dol8 = MBNumber.Rnd_Num(Rim_Dol8, 2);
                Rim_Dol9 = MBNumber.Rnd_Num(Rim_Dol9, 2);
                Rim_Tot = Rim_Hrs + Rim_Hrs1 + Rim_Hrs2 + Rim_Hrs3 + Rim_Hrs4 + Rim_Hrs5 + Rim_Hrs6;
                // Gross adds Text1[16], Text1[42] (Enterprise only), Text1[11] and the dollar
                // buckets, leaving out Rim_Dol6 and Rim_Dol8: salary 500 plus 800 regular and 150
                // from type 2 gives 1450.
                Rim_DolTot = Rim_Tot1 + Rim_Tot3 + Rim_Tot2 + Rim_Dol + Rim_Dol1 + Rim_Dol2 + Rim_Dol3 + Rim_Dol4 + Rim_Dol5 + Rim_Dol7 + Rim_Dol9;
                // Every total here uses a 0.004 threshold, so any value that would show as 0.00 is
                // left blank instead.
                if (Math.Abs(Rim_Hrs) > 0.004m)
                {
                    Text1[19].Text = MBString.Str_Fmt_Cur(Rim_Hrs);
                }
                else
                {
                    Text1[19].Text = "";
                }
                if (Math.Abs(Rim_Dol) > 0.004m)
                {
                    Text1[22].Text = MBString.Str_Fmt_Cur(Rim_Dol);
                }
                else
                {
                    Text1[22].Text = "";
                }
                if (Math.Abs(Rim_Hrs1) > 0.004m)
                {
                    Text1[20].Text = MBString.Str_Fmt_Cur(Rim_Hrs1);
                }
                else
                {
                    Text1[20].Text = "";
                }
                if (Math.Abs(Rim_Dol1) > 0.004m)
                {
                    Text1[23].Text = MBString.Str_Fmt_Cur(Rim_Dol1);
                }
                else
                {
                    Text1[23].Text = "";
                }
                if (Math.Abs(Rim_Hrs2) > 0.004m)
                {
                    Text1[21].Text = MBString.Str_Fmt_Cur(Rim_Hrs2);
                }
                else
                {
                    Text1[21].Text = "";
                }
                if (Math.Abs(Rim_Dol2) > 0.004m)
                {
                    Text1[13].Text = MBString.Str_Fmt_Cur(Rim_Dol2);
                }
                else
                {
                    Text1[13].Text = "";
                }
                if (Math.Abs(Rim_Hrs3) > 0.004m)
                {
                    Text1[24].Text = MBString.Str_Fmt_Cur(Rim_Hrs3);
                }
                else
                {
                    Text1[24].Text = "";
                }
                if (Math.Abs(Rim_Dol3) > 0.004m)
                {
                    Text1[26].Text = MBString.Str_Fmt_Cur(Rim_Dol3);
                }
                else
                {
                    Text1[26].Text = "";
                }
                if (Math.Abs(Rim_Hrs4) > 0.004m)
                {
                    Text1[25].Text = MBString.Str_Fmt_Cur(Rim_Hrs4);
                }
                else
                {
                    Text1[25].Text = "";
                }
                if (Math.Abs(Rim_Dol4) > 0.004m)
                {
                    Text1[27].Text = MBString.Str_Fmt_Cur(Rim_Dol4);
                }
                else
                {
                    Text1[27].Text = "";
                }
                if (Math.Abs(Rim_Hrs5) > 0.004m)
                {
                    Text1[15].Text = MBString.Str_Fmt_Cur(Rim_Hrs5);
                }
                else
                {
                    Text1[15].Text = "";
                }
                if (Math.Abs(Rim_Dol5) > 0.004m)
                {
                    Text1[8].Text = MBString.Str_Fmt_Cur(Rim_Dol5);
                }
                else
                {
                    Text1[8].Text = "";
                }
                if (Math.Abs(Rim_Dol6) > 0.004m)
                {
                    Text1[34].Text = MBString.Str_Fmt_Cur(Rim_Dol6);
                }
                else
                {
                    Text1[34].Text = "";
                }
                if (Math.Abs(Rim_Dol7) > 0.004m)
                {
                    Text1[17].Text = MBString.Str_Fmt_Cur(Rim_Dol7);
                }
                else
                {
                    Text1[17].Text = "";
                }
                if (Math.Abs(Rim_Dol8) > 0.004m)
                {
                    // The type 8 total is shown wrapped in braces and, unlike the other dollar
                    // buckets, is not part of the gross.
                    Text1[18].Text = "{" + MBString.Str_Fmt_Cur(Rim_Dol8) + "}";
                }
                else
                {
                    Text1[18].Text = "";
                }
                if (Math.Abs(Rim_Dol9) > 0.004m)
                {
                    Text1[29].Text = MBString.Str_Fmt_Cur(Rim_Dol9);
                }
                else
                {
                    Text1[29].Text = "";
                }
                if (Math.Abs(Rim_Tot) > 0.004m)
                {
                    Text1[37].Text = MBString.Str_Fmt_Cur(Rim_Tot);
                }
                else
                {
                    Text1[37].Text = "";
                }
                if (Math.Abs(Rim_DolTot) > 0.004m)
                {
                    Text1[35].Text = MBString.Str_Fmt_Cur(Rim_DolTot);
                }
                else
                {
                    Text1[35].Text = "";
                }
                // Gross is copied as formatted text into Text1[38], which Clc_Grid2 reads as the
                // starting point for net pay and employee cost.
                Text1[38].Text = Text1[35].Text;
                // Both values must be nonzero before dividing, which keeps the divisor Rim_Hrs6
                // from being zero; 120 over 8 hours gives 15, written with ToString rather than
                // currency formatting.
                if (Math.Abs(Rim_Hrs6) > decimal.Zero && Math.Abs(Rim_Dol7) > decimal.Zero)
                {
                    Rim_Adj = MBNumber.Rnd_Num(Rim_Dol7 / Rim_Hrs6, 2);
                    Text1[39].Text = Rim_Adj.ToString();
                }
                else
                {
                    Text1[39].Text = "";

                }

                // Without the ACA override, computed hours and pay overwrite Text1[44] and
                // Text1[45] only while their background is SystemColors.Window; a field painted
                // another colour, such as the form colour Ebl_Gds applies when canEditOrVoid is
                // false, keeps its text, and zero becomes blank.
                if (!chkACAOverride.Checked)
                {
                    if (Text1[44].BackColor == SystemColors.Window)
                    {
                        if (RimCompensationHours != decimal.Zero)
                        {
                            Text1[44].Text = MBString.Str_Fmt_Cur(RimCompensationHours);
                        }
                        else
                        {
                            Text1[44].Text = string.Empty;
                        }
                    }
                    if (Text1[45].BackColor == SystemColors.Window)
                    {
                        if (RimCompensationPay != decimal.Zero)
                        {
                            Text1[45].Text = MBString.Str_Fmt_Cur(RimCompensationPay);
                        }
                        else
                        {
                            Text1[45].Text = string.Empty;
                        }
                    }
                }
                else
                {
                    // With the override checked, user entries are kept and only an empty
                    // Window-coloured field is filled with 0.00.
                    if ((Text1[44].BackColor == SystemColors.Window) && Text1[44].Text.Length == 0)
                    {
                        Text1[44].Text = "0.00";
                    }
                    if ((Text1[45].BackColor == SystemColors.Window) && Text1[45].Text.Length == 0)
                    {
                        Text1[45].Text = "0.00";
                    }
                }
                
                // Unless federal overtime is overridden, a PayrollRecord is built from the header
                // fields and the totals above and passed with the lines and EmpPrd to
                // GetFederallyQualifiedOvertime, whose two out values go to Text1[51] and
                // Text1[52].
                if (!chkFedOvtOverride.Checked)
                {
                    var record = new PayrollRecord();
                    record.EmployeeNumber = MBString.Str_Num_Val(Text1[1].Text);
                    // Dates are passed as the raw text of the period and check date fields; the
                    // pay type comes from PayRecCmb[0], as in Ebl_Gds.
                    record.PeriodStart = Text1[2].Text;
                    record.PeriodEnd = Text1[3].Text;
                    record.CheckDate = Text1[5].Text;
                    record.PayType = (int)MBString.Str_Num_Val(PayRecCmb[0].Text);
                    record.Salary = Rim_Tot1;
                    record.TotalHours = Rim_Tot;
                    record.RegularHours = Rim_Hrs;
                    record.OvertimeHours = Rim_Hrs1;
                    record.PremiumHours = Rim_Hrs2;
                    record.OvertimePay = Rim_Dol1;
                    record.PremiumPay = Rim_Dol2;
                    record.PayRate1 = MBString.Str_Num_Val(Text1[7].Text);
                    record.PayRate2 = MBString.Str_Num_Val(Text1[9].Text);
                    record.PayRate3 = MBString.Str_Num_Val(Text1[10].Text);
                    
                    using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // Rim_Rte6 and Rim_Rte10 are reused here for the two out results,
                        // replacing the type 7 value Rim_Rte6 held during the loop.
                        DBPayrollFunctions.GetFederallyQualifiedOvertime(conn, record, Rim_Lne, EmpPrd, out Rim_Rte6, out Rim_Rte10);
                        // A field not in the Window colour is cleared rather than left with an old
                        // figure; a zero result also shows blank.
                        if (Text1[51].BackColor == SystemColors.Window)
                        {
                            Text1[51].Text = Rim_Rte6 == decimal.Zero ? string.Empty : MBString.Str_Fmt_Cur(Rim_Rte6);
                        }
                        else
                        {
                            Text1[51].Text = string.Empty;
                        }
                        if (Text1[52].BackColor == SystemColors.Window)
                        {
                            Text1[52].Text = Rim_Rte10 == decimal.Zero ? string.Empty : MBString.Str_Fmt_Cur(Rim_Rte10);
                        }
                        else
                        {
                            Text1[52].Text = string.Empty;
                        }
                    }
                }
                else // Manual Federally Qualified overtime
                {
                    // In manual mode existing entries stand and only an empty Window-coloured
                    // field gets 0.00, the same rule as the ACA override.
                    if ((Text1[51].BackColor == SystemColors.Window) && Text1[51].Text.Length == 0)
                    {
                        Text1[51].Text = "0.00";
                    }
                    if ((Text1[52].BackColor == SystemColors.Window) && Text1[52].Text.Length == 0)
                    {
                        Text1[52].Text = "0.00";
                    }
                }
            }
        }
    }
}
