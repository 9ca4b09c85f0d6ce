/*
 * Form-level persistence and setup helpers for the partial FormManager class. The Frm_Lod_*
 * routines prepare one bound control each: they look up its field properties from its DataField,
 * hide it if GateKeeper rejects it, and otherwise apply tab stops, label colour, defaults and
 * helper buttons. The helper buttons are grown into form arrays that are reached by reflection.
 * Frm_Sve_Dft stores a form's window geometry in MscTbl under a per-user key. Frm_Sve_Tmp
 * serialises the form's control values into a tmplte row, and Frm_Tmp_Mnu enables the template
 * menu only when a tmplte row exists for the form. Both saves collect tab-delimited text and then
 * replace the tabs with MBString.CHR165 before writing it in one committed transaction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Outlook = Microsoft.Office.Interop.Outlook;
using Sage.CAS.WrapperServices;
using Sage.CAS.SDO;
using Sage.Common.Syndication;
using NorveTor.SQL.Exceptions;
using NorveTor.SQL.Schema;
using SqlData = System.Data.SqlClient;
using NorveTor.SQL;
using ZalriRix.DataAccess.DataLicensing;
using static ZalriRix.DataAccess.MiddleMan;
using ZalriRix.DatabaseHandling.Repository;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Features;
using ZalriRix.MasterBuilder.Features.Common;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.Reporting;
using ZalriRix.SagePayroll.PayrollData;
using ZalriRix.SagePayroll.PayrollData.ORM;
using ZalriRix.SagePayroll.TaxCalculation;
using ZalriRix.StringUtilities;
using ZalriRix.Workflow;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.UIManagement
{
  internal partial class FormManager
  {
    /// <summary>
    /// Sets up a bound combo box when its form loads. A blank DataField leaves the combo untouched.
    /// Otherwise the order is: gate check, tab stop, list fill, dynamic label, default value, then
    /// grouping through Frm_Grp_Fld.
    /// </summary>
    static void Frm_Lod_Cmb(VbxComboBox ComboX, Form FormX)
    {
      FldPrp FldDef;
      string UpdFld;
      string TblDta;
      //Apply rules defined in the field table

      TblDta = ComboX.DataField;
      if (TblDta.Length > 0)
      {
        FldDef = MiddleMan.Dbs_Get_Prp_New(TblDta);

        // GateKeeper is given the last six characters of DataField, upper-cased. A field shorter
        // than six is passed whole, because Math.Min caps the length. If the check fails, the
        // combo is hidden, taken out of the tab order, and no further setup runs.
        if (!GateKeeper.GK_Lod_Obj(3,
          (TblDta.Substring(TblDta.Length - Math.Min(TblDta.Length, 6))).ToUpper(), 0, FormX.Name))
        {
          ComboX.Visible = false;
          ComboX.TabStop = false;
          return;
        }
        if (FldDef.UsrSkp != 0) ComboX.TabStop = false;

        // Only the first six characters of the trimmed related field are used as the lookup name.
        // An empty RelFld skips list filling entirely.
        UpdFld = FldDef.RelFld.Trim().Substring(0, Math.Min(FldDef.RelFld.Trim().Length, 6));
        if (UpdFld.Length > 0)
        {
          // These five related names never fill the combo here; every other related name fills it
          // through DBFunctions.Dbs_Tbl_Cmb.
          switch (UpdFld.ToLower())
          {
            case "jobphs":
            case "biditm":
            case "lgrsub":
            case "srveqp":
            case "srvloc":
              break;
            default:
              DBFunctions.Dbs_Tbl_Cmb(UpdFld, ref ComboX);
              break;
          }
        }
        // A null Tag skips the label, and so does a Tag of "ND", whatever its case or padding. The
        // label is only built when at least one of the three descriptions is non-blank.
        if (ComboX.Tag != null && ComboX.Tag.ToString().Trim().ToUpper() != "ND")
        {
          if (FldDef.FldDsc.Trim().Length > 0 || FldDef.UsrDsc.Trim().Length > 0 || FldDef.CanDsc.Trim().Length > 0)
          {
            Color dynamicLabelColor = SystemColors.WindowText;
            // Required wins over skipped. For example, FldReq=1, UsrEdt=0 and UsrSkp=1 gives blue,
            // not gray. UsrEdt=1 removes the blue even for a required field.
            if ((FldDef.FldReq == 1 || FldDef.UsrReq == 1) && FldDef.UsrEdt != 1)
            {
              dynamicLabelColor = Color.Blue;
            }
            else if (FldDef.UsrSkp == 1)
            {
              dynamicLabelColor = SystemColors.GrayText;
            }
            var DynamicLabelValue = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldDef.FldDsc, FldDef.UsrDsc, FldDef.CanDsc);
            ComboX.UpdateDynamicLabel(DynamicLabelValue, dynamicLabelColor);
          }
        }
        //Get default value if needed
        ListBoxManager.Lst_Dft_Cmb(1, ComboX, FldDef.Defalt);
        Frm_Grp_Fld(ComboX);
      }
    }

    /// <summary>
    /// Sets up a bound text box and any helper buttons beside it. The text is cleared first, so a
    /// hidden or failing field is left empty. Any exception is logged and stops the remaining
    /// setup.
    /// </summary>
    static void Frm_Lod_Txt(VbxTextBox TextX, List<string> indexes, Form FormX)
    {
      #region Script
      int TopX, LeftX;
      int LoopX = 0;
      #endregion

      TextX.Text = string.Empty;
      try
      {
        string TblDta = TextX.DataField;
        if (TblDta.Length > 0)
        {
          FldPrp FldDef = MiddleMan.Dbs_Get_Prp_New(TblDta);
          // This uses the same gate as the combo loader: the last six characters of DataField,
          // upper-cased. A rejected box is hidden and loses its tab stop before defaults are
          // applied.
          if (!GateKeeper.GK_Lod_Obj(3,
              (TblDta.Substring(TblDta.Length - Math.Min(TblDta.Length, 6))).ToUpper(), 0, FormX.Name))
          {
            TextX.Visible = false;
            TextX.TabStop = false;
            return;
          }
          Frm_Set_Dft(TextX, FldDef, -1, false);
          if (TextX.Tag != null && TextX.Tag.ToString().Trim().ToUpper() != "ND")
          {
            if (FldDef.FldDsc.Trim().Length > 0 || FldDef.UsrDsc.Trim().Length > 0 || FldDef.CanDsc.Trim().Length > 0)
            {
              Color dynamicLabelColor = SystemColors.WindowText;
              if ((FldDef.FldReq == 1 || FldDef.UsrReq == 1) && FldDef.UsrEdt != 1)
              {
                dynamicLabelColor = Color.Blue;
              }
              else if (FldDef.UsrSkp == 1)
              {
                dynamicLabelColor = SystemColors.GrayText;
              }
              var DynamicLabelValue = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldDef.FldDsc, FldDef.UsrDsc, FldDef.CanDsc);
              TextX.UpdateDynamicLabel(DynamicLabelValue, dynamicLabelColor);
            }
          }

          // LoopX is the box's position in its control array. Every button block below requires
          // LoopX > 0, so a box without an array index never gets helper buttons.
          LoopX = ControlArrays.GetControlIndex(TextX);
          // Unlike the gate check, this match against indexes is not upper-cased, so the suffix
          // must match exactly.
          if (indexes.Contains(TextX.DataField.Substring(TextX.DataField.Length - Math.Min(TextX.DataField.Length, 6))))
          {
            if (TextX.Tag != null && TextX.Tag.ToString().Trim().ToUpper() != "ND" && FldDef.FndBtn == 1 &&
              LoopX > 0)
            {
              // Btn_Find is read from the form by reflection. It is grown so that slot LoopX
              // exists, and then written back so the form sees the enlarged array.
              var buttonFindArr = TypeResolver.GetReflectedFieldFromForm<VbxPictureBox[]>(FormX, "Btn_Find");
              if (buttonFindArr != null)
              {
                ControlArrays.AddDynamicPictureBox(ref buttonFindArr, LoopX);
                
                buttonFindArr[LoopX].Visible = false;
                TypeResolver.SetReflectedFieldOnForm<VbxPictureBox[]>(FormX, "Btn_Find", buttonFindArr);

                // When the text box sits inside a container rather than directly on the form, the
                // button is moved into the same container. This keeps its coordinates in the same
                // space as the box.
                if (TextX.Parent.Name != FormX.Name)
                {
                  buttonFindArr[LoopX].Parent = TextX.Parent;
                }

                // The find button sits 45 twips (converted to pixels) to the left of the box. It
                // is one pixel lower and two pixels shorter, so it fits inside the box's height.
                LeftX = TextX.Left - (int)MBNumber.TwipsToPixelsX(45);
                TopX = TextX.Top;
                buttonFindArr[LoopX].Location = new Point(LeftX, TopX + 1);
                buttonFindArr[LoopX].Height = (TextX.Height - 2);
              }
            }
          }
          // The window button is placed flush against the right edge of the box. Date fields ("D")
          // get a calendar tooltip.
          if (FldDef.WndBtn == 1 && LoopX > 0)
          {
            var btnWndArr = TypeResolver.GetReflectedFieldFromForm<Button[]>(FormX, "Btn_Wnd");
            ControlArrays.AddDynamicButtons(ref btnWndArr, LoopX);
            TypeResolver.SetReflectedFieldOnForm<Button[]>(FormX, "Btn_Wnd", btnWndArr);
            if (TextX.Parent.Name != FormX.Name)
            {
              btnWndArr[LoopX].Parent = TextX.Parent;
            }
            if (FldDef.FldTyp == "D")
            {
              var toolTip1 = TypeResolver.GetReflectedFieldFromForm<ToolTip>(FormX, "ToolTip1");
              toolTip1.SetToolTip(btnWndArr[LoopX], "Display calendar");
            }
            LeftX = TextX.Left + TextX.Width;
            TopX = TextX.Top;
            btnWndArr[LoopX].Location = new Point(LeftX, TopX);
          }
          // The quick-list button uses the same Btn_Wnd slot as the window button. If both flags
          // are set, this block runs second, so its tooltip and position are the ones that remain.
          if (FldDef.QwkLst == 1 && LoopX > 0)
          {
            var btnWndArr = TypeResolver.GetReflectedFieldFromForm<Button[]>(FormX, "Btn_Wnd");
            ControlArrays.AddDynamicButtons(ref btnWndArr, LoopX);
            TypeResolver.SetReflectedFieldOnForm<Button[]>(FormX, "Btn_Wnd", btnWndArr);
            if (TextX.Parent.Name != FormX.Name)
            {
              btnWndArr[LoopX].Parent = TextX.Parent;
            }
            var toolTip1 = TypeResolver.GetReflectedFieldFromForm<ToolTip>(FormX, "ToolTip1");
            toolTip1.SetToolTip(btnWndArr[LoopX], "Display Quick List");
            LeftX = TextX.Left + TextX.Width;
            TopX = TextX.Top;
            btnWndArr[LoopX].Location = new Point(LeftX, TopX);
          }
          if (FldDef.ShtBtn != 0 && LoopX > 0)
          {
            var btnShtArr = TypeResolver.GetReflectedFieldFromForm<Button[]>(FormX, "Btn_Sht");
            if (btnShtArr != null)
            {
              ControlArrays.AddDynamicButtons(ref btnShtArr, LoopX);
              TypeResolver.SetReflectedFieldOnForm<Button[]>(FormX, "Btn_Sht", btnShtArr);
              if (TextX.Parent.Name != FormX.Name)
              {
                btnShtArr[LoopX].Parent = TextX.Parent;
              }
              // When a Btn_Wnd button is also present, the Btn_Sht button is pushed further right
              // by the width of Btn_Wnd element 0. This assumes that all window buttons share that
              // width.
              if (FldDef.QwkLst == 1 || FldDef.WndBtn == 1)
              {
                var btnWndArr = TypeResolver.GetReflectedFieldFromForm<Button[]>(FormX, "Btn_Wnd");
                LeftX = TextX.Left + TextX.Width + btnWndArr[0].Width;
              }
              else
              {
                LeftX = TextX.Left + TextX.Width;
              }
              TopX = TextX.Top;
              btnShtArr[LoopX].Location = new Point(LeftX, TopX);
            }
          }
          // Multi-line boxes only get the on-leave check. Single-line boxes get both
          // ModalCheckOnLeave and InlineChecking, set from the same SplChk value.
          if (TextX.Multiline)
          {
            TextX.ModalCheckOnLeave = (FldDef.SplChk == 0) ? false : true;
          }
          else
          {
            TextX.ModalCheckOnLeave = TextX.InlineChecking = (FldDef.SplChk == 0) ? false : true;
          }
          Frm_Grp_Fld(TextX);
        }
      }
      catch (Exception exc)
      {
        Sage.Diagnostics.Log.Exception(exc);
      }
    }

    /// <summary>
    /// This is the WPF counterpart of Frm_Lod_Txt. It applies the same gate, default and label
    /// rules, plus a spell-check switch, but creates no helper buttons. Any exception is swallowed
    /// without logging.
    /// </summary>
    static void Frm_Lod_Txt_SpellChecker(WpfTextBox TextX, Form FormX)
    {
      #region Script
      string UpdFld;

      #endregion

      TextX.Text = string.Empty;
      try
      {
        UpdFld = TextX.DataField;
        if (UpdFld.Length > 0)
        {
          FldPrp FldDef = MiddleMan.Dbs_Get_Prp_New(UpdFld);

          if (!GateKeeper.GK_Lod_Obj(3,
              (UpdFld.Substring(UpdFld.Length - Math.Min(UpdFld.Length, 6))).ToUpper(), 0, FormX.Name))
          {
            TextX.Visible = false;
            TextX.TabStop = false;
            return;
          }
          Frm_Set_Dft_SpellChecker(TextX, FldDef, -1);
          if (TextX.Tag != null && TextX.Tag.ToString().Trim().ToUpper() != "ND")
          {
            if (FldDef.FldDsc.Trim().Length > 0 || FldDef.UsrDsc.Trim().Length > 0 || FldDef.CanDsc.Trim().Length > 0)
            {
              Color dynamicLabelColor = SystemColors.WindowText;
              if ((FldDef.FldReq == 1 || FldDef.UsrReq == 1) && FldDef.UsrEdt != 1)
              {
                dynamicLabelColor = Color.Blue;
              }
              else if (FldDef.UsrSkp == 1)
              {
                dynamicLabelColor = SystemColors.GrayText;
              }
              var DynamicLabelValue = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldDef.FldDsc, FldDef.UsrDsc, FldDef.CanDsc);
              TextX.UpdateDynamicLabel(DynamicLabelValue, dynamicLabelColor);
            }
          }
          // Any non-zero SplChk turns spell checking on.
          TextX.SpellCheck = FldDef.SplChk != 0;
          Frm_Grp_Fld(TextX);
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Saves the form's window state and bounds to MscTbl under a per-user name. A minimised form
    /// is not saved, because the switch returns before anything is written.
    /// </summary>
    public static void Frm_Sve_Dft(Form FormX, string formName, string ReportListboxWidth)
    {
      #region Script
      string formName_T = string.Empty;
      string LinkFile_T = string.Empty;
      string Title_T = string.Empty;
      string kryWrd_T = string.Empty;
      string[] FrmData = new string[3];

      try
      {
        switch (FormX.WindowState)
        {
          case FormWindowState.Minimized:
            {
              return;
            }
        }

        // With no formName, the key comes from the window caption, cut at the first "|". For
        // example, caption "Job Entry | Main" with CurUsr "ADM" gives kryWrd_T "Job Entry" and
        // formName_T "Job Entry-ADM". The link key uses at most 10 caption characters plus "-" and
        // the user, capped at 30.
        if (formName.Trim().Length == 0)
        {
          Title_T = FormX.Text.Replace(" ", "");
          Title_T = FormX.Text.Replace("-", "");
          kryWrd_T = Title_T;
          if (kryWrd_T.Contains("|"))
          {
            kryWrd_T = kryWrd_T.Substring(0, kryWrd_T.IndexOf("|")).TrimEnd();
          }
          formName_T = (kryWrd_T.Substring(0, Math.Min(kryWrd_T.Length, 25))
            + "-" + GlobalConstants.CurUsr).Substring(0, Math.Min((kryWrd_T.Substring(0, Math.Min(kryWrd_T.Length, 25))
            + "-" + GlobalConstants.CurUsr).Length, 150));
          LinkFile_T = (Title_T.Substring(0, Math.Min(Title_T.Length, 10))
            + "-" + GlobalConstants.CurUsr).Substring(0, Math.Min((Title_T.Substring(0, Math.Min(Title_T.Length, 10))
            + "-" + GlobalConstants.CurUsr).Length, 30));
        }
        else
        {
          // With an explicit formName, both keys are built from formName itself: up to 25
          // characters for the record name and up to 10 for the link key. Each is followed by "-"
          // and the current user.
          kryWrd_T = formName;
          if (kryWrd_T.Contains("|"))
          {
            kryWrd_T = kryWrd_T.Substring(0, kryWrd_T.IndexOf("|")).TrimEnd();
          }
          formName_T = (formName.Substring(0, Math.Min(formName.Length, 25))
            + "-" + GlobalConstants.CurUsr).Substring(0, Math.Min((formName.Substring(0, Math.Min(formName.Length, 25))
            + "-" + GlobalConstants.CurUsr).Length, 150));
          LinkFile_T = (formName.Substring(0, Math.Min(formName.Length, 10))
            + "-" + GlobalConstants.CurUsr).Substring(0, Math.Min((formName.Substring(0, Math.Min(formName.Length, 10))
            + "-" + GlobalConstants.CurUsr).Length, 30));
        }
        // Both keys are padded by MBString.Str_Pad_Wrd to 150 characters before they are used as
        // lookup values.
        formName_T = MBString.Str_Pad_Wrd(formName_T, 150);
        LinkFile_T = MBString.Str_Pad_Wrd(LinkFile_T, 150);

        FrmData[1] = formName_T;
        // A maximised form stores only its state and the list width, with the four position fields
        // left empty. This is why there are five tabs in a row. Otherwise the line is state, Top,
        // Left, Width, Height and list width, followed by "PIXELS".
        if (FormX.WindowState == FormWindowState.Maximized)
        {
          FrmData[2] = ((int)(FormX.WindowState)) + "\t\t\t\t\t" + ReportListboxWidth + "\tPIXELS";
        }
        else
        {
          FrmData[2] = ((int)(FormX.WindowState))
              + "\t"
              + FormX.Top.ToString()
              + "\t"
              + FormX.Left.ToString()
              + "\t"
              + FormX.Width.ToString()
              + "\t"
              + FormX.Height.ToString()
              + "\t"
              + ReportListboxWidth
              + "\tPIXELS";
        }
        // The tab separators are swapped for MBString.CHR165 before storage.
        FrmData[2] = FrmData[2].Replace("\t", MBString.CHR165);
        var data = new List<RecordDataInfo>();
        data.Add(new RecordDataInfo("dtanme", FrmData[1]));
        data.Add(new RecordDataInfo("dtalin", FrmData[2]));

        using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
        {
          try
          {
            // Inside one transaction, the row keyed by the link name is deleted without failing if
            // absent. Then the dtanme/dtalin pair is written through IsUpdatedRecord, keyed on
            // FrmData[1]. SQL errors are logged and the transaction is not committed.
            using (NorveTor.SQL.Transaction tn = cn.BeginTransaction())
            {
              MiddleMan.DeleteRecordNoFailure(tn, "MscTbl", LinkFile_T, "dtanme");
              MiddleMan.IsUpdatedRecord(tn, "MscTbl", data, FrmData[1], "dtanme");
              tn.Commit();
            }
          }
          catch (NorveTor.SQL.Exceptions.SQLException ex)
          {
            Sage.Diagnostics.Log.Exception(ex);
          }
        }
      }
      catch (Exception ex)
      {
        Sage.Diagnostics.Log.Exception(ex);
      }
      #endregion
    }

    /// <summary>
    /// Overload that saves without a report list width.
    /// </summary>
    public static void Frm_Sve_Dft(Form FormX, string formName)
    {
      Frm_Sve_Dft(FormX, formName, string.Empty);
    }

    /// <summary>
    /// Overload that derives the name from the window caption and saves no list width.
    /// </summary>
    public static void Frm_Sve_Dft(Form FormX)
    {
      Frm_Sve_Dft(FormX, string.Empty, string.Empty);
    }

    /// <summary>
    /// Overload that saves a template without user-defined fields.
    /// </summary>
    public static void Frm_Sve_Tmp(Form FormX, string FormNme)
    {
      Frm_Sve_Tmp(FormX, FormNme, null);
    }

    /// <summary>
    /// Shows the SaveTemplate dialog and, if a template name comes back in GlobalConstants.TmpNte,
    /// writes every filled bound control of FormX into tmplte as one delimited line.
    /// GlobalConstants.TmpltFrm is set to FormNme before the dialog opens. Errors outside the SQL
    /// write are logged and reported in a message box.
    /// </summary>
    public static void Frm_Sve_Tmp(Form FormX, string FormNme, UDFManager udfMan)
    {
      #region Script
      int iTemp = 0;
      string Key_Fld_T = string.Empty;
      string strFldTypeRstrct_T = string.Empty;
      string cnTrl_Nme_T = string.Empty;
      string TmpNte_T = string.Empty;
      string strFlttrText_T = string.Empty;

      int[] mLngResults = new int[3];
      string[] mStrResults = new string[3];
      #endregion

      var userSaveData = new List<RecordDataInfo>();
      FldPrp fldPrp = new FldPrp();

      try
      {
        GlobalConstants.TmpNte = string.Empty;
        GlobalConstants.TmpltFrm = FormNme;
        Frm_Shw_Frm(SaveTemplate.DefInstance, 1);
        // An empty TmpNte after the dialog means nothing was named, so the method ends without
        // saving.
        switch (GlobalConstants.TmpNte.Length == 0)
        {
          case false:
            {
              // The stored key is "note~FormNme", padded to 150 characters. Frm_Tmp_Mnu later
              // matches the part after "~" against the form name.
              TmpNte_T = GlobalConstants.TmpNte + "~" + FormNme;
              TmpNte_T = MBString.Str_Pad_Wrd(TmpNte_T, 150);

              mStrResults[1] = TmpNte_T;

              System.Collections.Generic.List<System.Windows.Forms.Control> childControlList = new List<System.Windows.Forms.Control>();
              ControlArrays.GetNestedChildControls(FormX, childControlList);

              mStrResults[2] = string.Empty;
              foreach (System.Windows.Forms.Control childControl in childControlList)
              {
                // Only text boxes that are members of a control array (index > 0) are saved, and
                // TEXT2 to TEXT5 are left out. Each saved value is written as
                // "field<tab>value<tab>".
                if (childControl is VbxTextBox && // Vb form TextBox
                  ControlArrays.GetControlIndex(childControl) > 0 &&
                  !(childControl.Name.ToUpper() == "TEXT2" ||
                    childControl.Name.ToUpper() == "TEXT3" ||
                    childControl.Name.ToUpper() == "TEXT4" ||
                    childControl.Name.ToUpper() == "TEXT5"))
                {
                  Key_Fld_T = ((VbxTextBox)childControl).DataField;
                  if (Key_Fld_T.Length > 0 && childControl.Text.Length > 0)
                  {
                    MiddleMan.Dbs_Get_Prp_New(Key_Fld_T, ref fldPrp);
                    switch (fldPrp.FldTyp)
                    {
                      // Date-typed fields are not written into the template.
                      case "D":
                        {
                          break;
                        }
                      case "N":
                      case "X":
                        {
                          // Numeric fields with a related field are stored as the number
                          // MBString.Str_Num_Val reads from the text. Other numeric fields keep
                          // their raw text.
                          if (fldPrp.RelFld.Length > 0)
                            mStrResults[2] = mStrResults[2] + Key_Fld_T + "\t"
                              + MBString.Str_Num_Val(childControl.Text).ToString().TrimStart()
                              + "\t";
                          else
                            mStrResults[2] = mStrResults[2] + Key_Fld_T + "\t" + childControl.Text + "\t";
                          break;
                        }
                      default:
                        {
                          mStrResults[2] = mStrResults[2] + Key_Fld_T + "\t" + childControl.Text + "\t";
                          break;
                        }
                    }
                  }
                }
                else if (childControl is WpfTextBox) // Wpf User Control TextBox
                {
                  Key_Fld_T = ((WpfTextBox)childControl).DataField;
                  if (Key_Fld_T.Length > 0 && childControl.Text.Length > 0)
                  {
                    mStrResults[2] = mStrResults[2] + Key_Fld_T + "\t" + childControl.Text + "\t";
                  }
                }
                else if (childControl is VbxComboBox) // Vb form ComboBox
                {
                  Key_Fld_T = ((VbxComboBox)childControl).DataField;
                  if (Key_Fld_T.Length > 0 && childControl.Text.Length > 0)
                  {
                    // Combo boxes are always stored as the numeric value parsed from their text.
                    mStrResults[2] = mStrResults[2] + Key_Fld_T + "\t"
                      + MBString.Str_Num_Val(Convert.ToString(childControl.Text)).ToString().TrimStart()
                      + "\t";
                  }
                }
                else if (childControl is VbxCheckBox) // Vb form CheckBox
                {
                  Key_Fld_T = ((VbxCheckBox)childControl).DataField;
                  // Check boxes are written only when checked, with value 1. An unchecked box
                  // leaves no entry.
                  if (Key_Fld_T.Length > 0 && ((VbxCheckBox)childControl).CheckState == CheckState.Checked)
                  {
                    mStrResults[2] = mStrResults[2] + Key_Fld_T + "\t1\t";
                  }
                }
                else if (childControl is MBGrid)
                {
                  // Process Grids
                  MBGrid Grd_Ary = childControl as MBGrid;
                  if (Grd_Ary != null)
                  {
                    // A grid block starts with "Begin~name" and is followed by its Tag column
                    // list. After that come "row<tab>col<tab>value" triples for rows 1 to Rows-1
                    // and columns 1 to colMax-1, and the block closes with "EndGrid".
                    mStrResults[2] = mStrResults[2] + "Begin~" + Grd_Ary.Name + "\t";
                    Key_Fld_T = Convert.ToString(Grd_Ary.Tag);

                    int colMax = Grd_Ary.Cols;
                    // colMax stays Grd_Ary.Cols unless the Tag is longer than six characters. In
                    // that case it is computed from the Tag with the first six characters taken as
                    // the table name.
                    if (Key_Fld_T != null && Key_Fld_T.Length > 6)
                    {
                      string strTable = Key_Fld_T.Substring(0, 6);
                      colMax = MBString.Str_Ins_Col(Key_Fld_T, strTable + "._idnum", ",");
                    }
                    strFlttrText_T = Key_Fld_T;
                    strFldTypeRstrct_T = string.Empty;
                    iTemp = 0;
                    // This walks the comma-separated Tag fields and records the 1-based position
                    // of each one that has a related field. For example, Tag "a,b,c" where only b
                    // has a RelFld gives "2<tab>".
                    while (strFlttrText_T.Length > 0)
                    {
                      iTemp = iTemp + 1;
                      cnTrl_Nme_T = MBString.Str_Nxt_Str(1, ref strFlttrText_T, ",");
                      MiddleMan.Dbs_Get_Prp_New(cnTrl_Nme_T, ref fldPrp);
                      if (fldPrp.RelFld.Length > 0)
                        strFldTypeRstrct_T = strFldTypeRstrct_T + iTemp.ToString().TrimStart() + "\t";
                    } // while

                    mStrResults[2] = mStrResults[2] + Key_Fld_T + "\t";
                    for (int iLoop = 1; iLoop <= Grd_Ary.Rows - 1; iLoop++)
                    {
                      for (iTemp = 1; iTemp <= colMax - 1; iTemp++)
                      {
                        // Columns not in that position list have non-blank cells stored as parsed
                        // numbers. Columns in the list, and blank cells, keep their raw text.
                        if (MBString.Str_Sch_Str(strFldTypeRstrct_T, iTemp.ToString().TrimStart()) == -1)
                        {
                          if (Grd_Ary.get_TextMatrix(iLoop, iTemp).Trim().Length > 0)
                            mStrResults[2] = mStrResults[2]
                              + iLoop.ToString() + "\t"
                              + iTemp.ToString() + "\t" + MBString.Str_Num_Val(Grd_Ary.get_TextMatrix(iLoop, iTemp)).ToString()
                              + "\t";
                          else
                            mStrResults[2] = mStrResults[2]
                              + iLoop.ToString() + "\t" + iTemp.ToString() + "\t" + Grd_Ary.get_TextMatrix(iLoop, iTemp) + "\t";
                        }
                        else
                        {
                          mStrResults[2] = mStrResults[2]
                            + iLoop.ToString() + "\t"
                            + iTemp.ToString() + "\t"
                            + Grd_Ary.get_TextMatrix(iLoop, iTemp) + "\t";
                        }
                      }  // for
                    }  // for
                    mStrResults[2] += "EndGrid\t";
                  }
                }
              }
              childControlList.Clear();

              if (udfMan != null)
              {
                foreach (UDFObject udf in udfMan.UDFData)
                {
                  mStrResults[2] = mStrResults[2] + "@UDF@" + udf.TableDotField + "\t" + udf.Value + "\t";
                }
              }

              mStrResults[2] = mStrResults[2].Replace("\t", MBString.CHR165);

              userSaveData = new List<RecordDataInfo>();
              userSaveData.Add(new RecordDataInfo("dtanme", mStrResults[1]));
              userSaveData.Add(new RecordDataInfo("dtalin", mStrResults[2]));

              using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
              {
                try
                {
                  // The template row is upserted on the padded key. An SQL failure is logged and
                  // shown to the user, but execution continues.
                  using (NorveTor.SQL.Transaction tn = cn.BeginTransaction())
                  {
                    MiddleMan.IsUpdatedRecord(tn, "tmplte", userSaveData, Convert.ToString(mStrResults[1]), "dtanme");
                    tn.Commit();
                  }
                }
                catch (NorveTor.SQL.Exceptions.SQLException ex)
                {
                  Sage.Diagnostics.Log.Exception(ex);
                  MessageStrings.ShowSQLErrorMessage(ex.Message);
                }
              }


              // enable the User Template Menu after saving the template
              ToolStripMenuItem mnuTemplate = TypeResolver.GetReflectedFieldFromForm<ToolStripMenuItem>(FormX, "Mnu_Template");
              mnuTemplate.Enabled = true; // show

              break;
            }
        }
      }
      catch (Exception ex)
      {
        Sage.Diagnostics.Log.Exception(ex);
        MBMessageBox.mbMsgBox("Unable to save template. Error details: " + ex.Message);
      }
    }

    /// <summary>
    /// Enables the form's Mnu_Template item if any tmplte name ends, after its first "~", with
    /// FormNme (compared case-insensitively). Otherwise the item is disabled. Every template row is
    /// read to do this.
    /// </summary>
    public static void Frm_Tmp_Mnu(Form FormX, string FormNme)
    {
      #region Script
      int iTemp = 0;
      string strTemp_T = string.Empty;
      string Tbl_Nme_T = string.Empty;
      string[] mStrResults = new string[2];
      bool blnFound_T = false;
      #endregion

      Tbl_Nme_T = "dtanme";
      strTemp_T = "Select " + Tbl_Nme_T + " From tmplte";

      var dresults = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, strTemp_T);
      var records = dresults.GetFieldData();

      foreach (var item in records)
      {
        mStrResults = MBString.ConvertToStringArray(item);
        iTemp = iTemp + 1;
        // If a name has no "~", IndexOf returns -1, so the whole name is compared.
        strTemp_T = mStrResults[1].Substring(mStrResults[1].IndexOf('~') + 1);

        if (strTemp_T.ToUpper() == FormNme.ToUpper())
        {
          // show
          ToolStripMenuItem mnuTemplate = TypeResolver.GetReflectedFieldFromForm<ToolStripMenuItem>(FormX, "Mnu_Template");
          mnuTemplate.Enabled = true;
          blnFound_T = true;
          break;
        }
      }
      if (!blnFound_T)
      {
        ToolStripMenuItem mnuTemplate = TypeResolver.GetReflectedFieldFromForm<ToolStripMenuItem>(FormX, "Mnu_Template");
        mnuTemplate.Enabled = false;
      }
    }

    /// <summary>
    /// Overload that loads a template without a UDF manager.
    /// </summary>
    public static void Frm_Lod_Tmp(Form FormX, string FormNme, string TmpNme, ref int Changes, ref string EntDta)
    {
      Frm_Lod_Tmp(FormX, FormNme, TmpNme, ref Changes, ref EntDta, null);
    }

  }
}
