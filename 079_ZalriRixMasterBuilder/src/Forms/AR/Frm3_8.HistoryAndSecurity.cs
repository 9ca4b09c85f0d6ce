/*
 * Runs the history, security, custom-field, attachment and grid-editing behaviour of a loan draw
 * request entry form whose header record lives in "lonfrm" and whose grid lines are tracked as
 * "lonlin" in field history. A floating Text2 editor sits over Grid1, sending its keys and text
 * into grid cells and keeping the grid totals in the Text1 boxes. Field-history mode and security
 * mode exclude each other: switching one on first turns the other off, and unsaved changes are
 * resolved by saving, discarding or cancelling. While either mode is on, key entry is blocked
 * everywhere except Text1[0], which holds the record number. The UDF manager, the bolted
 * custom-fields window and the attachment drop manager are kept in step with the displayed record
 * and with both modes.
 */
using System;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.SWL;
using NorveTor.SQL;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace ZalriRix.MasterBuilder.Forms.AR
{
      internal partial class Frm3_8 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
      {

          #region Default Instance

          /// <summary>
          /// Lazily creates the shared default form, recreating it once the previous one has been
          /// disposed. The flag raised around the constructor call tells the constructor to adopt
          /// the new object as the default instance.
          /// </summary>
          public static Frm3_8 DefInstance
          {
              get
              {
                  if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                  {
                      m_InitializingDefInstance = true;
                      m_vb6FormDefInstance = new Frm3_8();
                      m_InitializingDefInstance = false;
                      // Marks the new form as the default instance only after construction has
                      // finished.
                      m_vb6FormDefInstance.mHasDefInstance = true;
                  }
                  return m_vb6FormDefInstance;
              }

              set
              {
                  // Lets callers replace or clear the shared instance; after a null assignment the
                  // next read creates a new form.
                  m_vb6FormDefInstance = value;
              }
          }

          #endregion

          #region Fields
              /// <summary>
              /// Passed as the table argument to the UDF manager, the drop manager and the
              /// record-existence check against "recnum".
              /// </summary>
              private string ThsFle = string.Empty;
              private string LstRcd = string.Empty;
              private string QryFil = string.Empty;
              private string CpyTxt = string.Empty;
              private string GrdCmp = string.Empty;
              private string GrdCmp2 = string.Empty;
              private string formBasicCaption = string.Empty;

          #endregion

          #region " Windows Form Designer generated code "

              /// <summary>
              /// Claims the default-instance slot only when it is empty: either because DefInstance
              /// is creating this form, or because this form's type declares the assembly entry
              /// point.
              /// </summary>
              public Frm3_8()
              {
                  if (m_vb6FormDefInstance == null)
                  {
                      // For the start-up form, the first instance created is the default instance.
                      if (m_InitializingDefInstance)
                      {
                          m_vb6FormDefInstance = this;
                      }
                      else
                      {
                          // Assembly.EntryPoint is null for an assembly without an entry point, so
                          // the type lookup can throw; the exception is logged and swallowed, and
                          // construction continues without claiming the default slot.
                          try
                          {
                              //For the start-up form, the first instance created is the default instance.
                              if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                              {
                                  m_vb6FormDefInstance = this;
                              }
                          }
                          catch (Exception exc)
                          {
                              Log.Exception(exc, "");
                          }
                      }
                  }
                  // The flag is raised only while the designer builds the controls and is lowered
                  // before the control arrays are filled.
                  isInitializingComponent = true;
                  //This call is required by the Windows Form Designer.
                  InitializeComponent();
                  isInitializingComponent = false;

                  // MBS
                  InitializeMnu_Pop();
                  // MBS
                  InitializeBtn_Find();
                  // MBS
                  InitializeBtn_View();
                  // MBS
                  InitializeBtn_Gtx();
                  // MBS
                  InitializeCheck1();
                  // MBS
                  InitializeBtn_Wnd();
                  // MBS
                  InitializeBtn_Sht();
                  // MBS
                  InitializeText1();
              }

              //Form overrides dispose to clean up the component list.
              [System.Diagnostics.DebuggerNonUserCode]
              protected override void Dispose(bool Disposing)
              {
                  // Disposes the designer container only on an explicit Dispose call, not from
                  // finalization, and then always lets the base form release its own resources.
                  if (Disposing)
                  {
                      if (components != null)
                      {
                          components.Dispose();
                      }
                  }

                  base.Dispose(Disposing);
              }
              #endregion

              #region Event Handlers

              /// <summary>
              /// When the grid selection spans more than the current column, the old range is
              /// repainted in normal colours and collapsed to the current column, and that column
              /// is painted in selection colours. The editor text is then written into the current
              /// cell on every change.
              /// </summary>
              private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
              {
                  if (Grid1.ColSel != Grid1.Col)
                  {
                      Grid1.CellBackColor = Grid1.CtlBackColor;
                      Grid1.CellForeColor = Grid1.CtlForeColor;

                      Grid1.ColSel = Grid1.Col;

                      Grid1.CellBackColor = Grid1.BackColorSel;
                      Grid1.CellForeColor = Grid1.ForeColorSel;
                  }

                  Grid1.CtlText = Text2.Text;
              }

              private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
              {
                      // Focus handling is delegated to the grid manager, which gets both the grid
                      // and its overlay editor.
                      GridManager.Grd_Fcs(Grid1, Text2);
              }

              private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
              {

                  // The Keys value becomes a plain integer so it can be matched against the
                  // numeric key code below and passed on to the grid helper.
                  int KeyCode = Convert.ToInt32(eventArgs.KeyCode);


                  switch (KeyCode)
                  {
                      case 119:
                      {
                          // The pick list opens only when the selection is a single cell. A
                          // multi-cell selection falls through to normal grid key handling, just
                          // like any other key.
                          if ((Grid1.Col == Grid1.ColSel) && (Grid1.Row == Grid1.RowSel))
                          {
                              // Each pick-list request opens its own connection, which is disposed
                              // as soon as Pck_Lst returns.
                              using (Connection DB = DatabaseConnection.singleton.Database.CreateConnection())
                              {
                                  this.Pck_Lst(DB);
                              }
                          }
                          else
                          {
                              // Changes is passed by reference so the grid helper can mark the
                              // record as modified.
                              GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
                          }
                          break;
                      }
                      default:
                      {
                      GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
                          break;
                      }
                  }
              }

              private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
              {
                    // The grid helper may rewrite KeyAscii by reference. Zero means it consumed
                    // the key, so the event is marked handled; any other value replaces the typed
                    // character.
                    using (Connection DB = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        int KeyAscii = eventArgs.KeyChar;
                        MasterBuilder.UIManagement.GridManager.Grd_Prt(DB, Grid1, Text2, ref Changes, ref KeyAscii);
                        if (KeyAscii == 0)
                        {
                            eventArgs.Handled = true;
                        }
                        eventArgs.KeyChar = Convert.ToChar(KeyAscii);
                    }
              }

              /// <summary>
              /// Writes the whole-number totals of grid columns 4 through 8, 10 and 11 into their
              /// Text1 boxes, and derives a percentage into Text1[26]. The percentage is read back
              /// from the formatted total text, not from the raw totals.
              /// </summary>
              private void Clc_Ttl()
              {
                  Text1[6].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 4), 0);
                  Text1[19].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 5), 0);
                  Text1[20].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 6), 0);
                  Text1[21].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 7), 0);
                  Text1[22].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 8), 0);

                  // With a zero or negative base in Text1[20], the division is skipped and
                  // Text1[26] keeps whatever it already held.
                  if (MBString.Str_Num_Val(Text1[20].Text) > 0m)
                  {
                      decimal percCss;
                      // Example: Text1[20]=1000, Text1[21]=30 and Text1[22]=20 give
                      // 100*(30+20)/1000 = 5, which is formatted with 2 passed as the decimal
                      // argument.
                      percCss = 100 * (MBString.Str_Num_Val(Text1[21].Text) + MBString.Str_Num_Val(Text1[22].Text)) / MBString.Str_Num_Val(Text1[20].Text);
                      // A result below 0.004 clears Text1[26] instead of showing a near-zero
                      // figure.
                      if (percCss < 0.004m)
                      {
                          Text1[26].Text = "";
                      }
                      else
                      {
                          Text1[26].Text = MBString.Str_Fmt_Num(percCss, 2);
                      }
                  }

                  Text1[24].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 10), 0);
                  Text1[25].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 11), 0);

                  // Recalculating totals always marks the record as changed, so IsRecordChanged
                  // reports unsaved edits afterwards.
                  Changes = -1;
              }
              
              /// <summary>
              /// The cell is committed through Grid1_LeaveCell only when this form is the active
              /// one, matched by caption text. Focus moving to another window therefore does not
              /// run the leave-cell logic. The editor is hidden in every case.
              /// </summary>
              private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
              {
                  int Cancel = 0;
                  if( (System.Windows.Forms.Form.ActiveForm != null) && this.Text == System.Windows.Forms.Form.ActiveForm.Text)
                  {
                      Grid1_LeaveCell(Grid1, eventArgs);
                  }
                  Cancel = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
                  Text2.Visible = false;
              }
              #endregion


              private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
              {
                    // The MouseButtons flag value is integer-divided by 1048576 before it is
                    // handed to the grid helper together with the popup menu.
                    int Button = Convert.ToInt32(eventArgs.Button) / 1048576;
                    GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
              }

              private void Frm3_8_Shown(Object eventSender, System.EventArgs eventArgs)
              {
                  // The caption is rebuilt from the stored basic caption so that it fits the
                  // current width, font and title-bar buttons.
                  this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);

                  _udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);

                  // A bolted custom-fields window is opened automatically only when custom-field
                  // data is already loaded; it is shown without taking focus and is always
                  // rebuilt.
                  if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                  {
                      ShowCustomFieldsScreen(true, true);
                  }
                  
                  FormManager.Frm_Tmp_Mnu(this, "M3M8");
                  // A positive record number left in the global drill value is displayed once and
                  // then cleared, so later Shown events do not display it again.
                  if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
                  {
                      using (Connection DB = DatabaseConnection.singleton.Database.CreateConnection())
                      {
                          this.Dsp_Rcd(DB, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                      }

                      GlobalConstants.DlgDrl = "";
                  }
                  // The drop manager is populated after any drill-down display, so it picks up the
                  // key values of whichever record now fills Text1.
                  _dropMan.Populate("actrec", MBString.Str_Num_Val(Text1[1].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[4].Text.Trim(), "");
              }

              // Drag and Drop Attachments
              private void Frm3_8_DragDrop(object sender, DragEventArgs e)
              {
                  // A successful store shows the attachment button in its active state and marks
                  // the record as changed so the attachments are saved with it.
                  if (_dropMan.StoreFiles(e))
                  {
                      MasterBuilder.UIManagement.FormManager.Frm_Load_Attachment_Button(true, this);
                      this.Changes = -1;
                  }
              }

              private void Frm3_8_DragEnter(object sender, DragEventArgs e)
              {
                  _dropMan.SetEffect(ref e);
              }

              private void Mnu_Attachments_Click(object sender, EventArgs e)
              {
                  bool hasAttachments = false;

                  // The drop manager's owner is refreshed from the current Text1 values first,
                  // because the user may have moved to another record since it was populated.
                  _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[1].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[4].Text.Trim());
                  Attachments.DefInstance.SetDropManager(_dropMan);
                  FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);

                  // The drop manager's state is read after Frm_Shw_Frm returns. Changes made in
                  // the attachments window mark the record dirty, and the button state follows
                  // whether any undeleted items remain.
                  if (_dropMan.Changes)
                  {
                      this.Changes = -1;
                  }

                  if (_dropMan.HasUndeletedItems())
                  {
                      hasAttachments = true;
                  }

                  MasterBuilder.UIManagement.FormManager.Frm_Load_Attachment_Button(hasAttachments, this);
              }
              // Drag and Drop Attachments

              // VB6-737
              private void Frm3_8_KeyDown(System.Object sender, KeyEventArgs eventArgs)
              {
                  // Only the space key is checked here, and no message is shown. A key this form
                  // blocks never reaches the toolbar hotkey processor.
                  if (eventArgs.KeyCode == Keys.Space)
                  {
                      eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
                  }

                  if (eventArgs.Handled == false)
                  {
                      FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
                  }
              }
              // VB6-737

              private void Mnu_UserDefinedFields_Click(object sender, EventArgs e)
              {
                  ShowCustomFieldsScreen(false, true);
              }

              /// <summary>
              /// Loads custom-field data on demand. When none exists, a supervisor is taken to the
              /// field-definition dialog and everyone else gets the blocked-security message.
              /// Otherwise the current view modes are copied to the manager, and the fields are
              /// shown either in an owned bolted window or in the shared default dialog.
              /// </summary>
              private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
              {
                  _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

                  if (_udfMan.UDFData.Count == 0)
                  {
                      _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
                  }

                  if (_udfMan.UDFData.Count == 0)
                  {
                      if (Security.IsCurrentUserSupervisor)
                      {
                          //No fields defined
                          UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                          UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan);
                          FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance, 1);
                          // Defining new fields is not counted as an edit to this record, so the
                          // manager's change flag is reset.
                          _udfMan.Changes = false;
                      }
                      else
                      {
                          MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                      }
                  }
                  else
                  {
                      _udfMan.IsShowingFieldHistory = this.IsShowingFieldHistory;
                      _udfMan.IsShowingSecurity = this.IsShowingSecurity;
                      _udfMan.IsParentModal = this.Modal;
                      if (_udfMan.IsBoltedEntryScreen)
                      {
                          // A bolted window that is already visible is refilled in place unless a
                          // redisplay is forced. Otherwise any existing window is closed and a new
                          // one is shown, owned by this form.
                          if (customFields != null && customFields.Visible && !forceRedisplay)
                          {
                              customFields.PopulateEntries();
                          }
                          else
                          {
                              if (customFields != null)
                              {
                                  customFields.Close();
                              }
                              customFields = null;
                              customFields = new UserDefinedFields();
                              customFields.SetUDFManager(_udfMan);
                              customFields.Show(this);
                          }
                          // Focus is taken back after the bolted window opens or refreshes, so
                          // entry continues on this form.
                          this.Focus();
                      }
                      else
                      {
                          UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                          FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, 1);
                      }
                  }
              }

              // .VB6-T004
              private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
              {
                  // focusOnImportantNotes is recorded in ProcessCmdKey. When the note is hidden
                  // while it held focus, focus moves on to the next tab stop instead of being left
                  // on a hidden control.
                  if (ImportantNotes.Visible == false && focusOnImportantNotes)
                  {
                      FormManager.Frm_Nxt_Tab(this);
                  }
              }

               // .VB6-T004
              private void DisplayImportantNote(string existingNotes = "")
              {
                  // With an empty notes field in Text1[33], the important-note panel is hidden and
                  // nothing else is looked up.
                  if (string.IsNullOrEmpty(Text1[33].Text))
                  {
                      ImportantNotes.Visible = false;
                      return;
                  }

                  string imptNote = MBString.GetImportantNotes(Text1[33].Text, existingNotes);
                  if (!string.IsNullOrEmpty(imptNote))
                  {
                      // Only the text is set here; visibility is not changed when a note is found.
                      ImportantNotes.SetText(imptNote);
                 }
                  else
                  {
                      ImportantNotes.Visible = false;
                  }
              }

              private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
              {
                  // History is collected for the header table and then for every child table of
                  // "lonfrm", each queried with the same record number, and shown as one sortable
                  // list.
                  decimal recordNum = MBString.Str_Num_Val(Text1[0].Text);

                  var history = RecordHistory.GetCompleteHistoryForRecord("lonfrm", recordNum);

                  List<String> childTableNames = DataDefs.GetChildTables("lonfrm");
                  foreach (string childTableName in childTableNames)
                  {
                      history.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTableName, recordNum));
                  }

                  RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(history), "History for Loan Draw Request " + Text1[0].Text, this);
              }

              private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
              {
                  // Checked is read as the state the user has just chosen: checked means entering
                  // field-history mode, unchecked means leaving it.
                  if (Mnu_ViewFieldHistory.Checked)
                  {
                      // Field history and security view cannot be on together, so security view is
                      // switched off first through its own menu handler.
                      if (IsShowingSecurity)
                      {
                          Mnu_ViewSecurity.PerformClick();
                      }

                      if (IsRecordChanged() != 0)
                      {
                          DialogResult answer = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, (int)MessageBoxButtons.YesNoCancel);
                          if (answer == DialogResult.Yes)
                          {
                              // The record number is captured before saving so the same record can
                              // be redisplayed after the save.
                              decimal RecordNum = MBString.Str_Num_Val(Text1[0].Text);

                              Mnu_Save.PerformClick();
                              // If changes remain after the save attempt, the save is treated as
                              // failed: the menu is unchecked and the mode is not entered.
                              if (IsRecordChanged() != 0)
                              {
                                  Mnu_ViewFieldHistory.Checked = false;
                                  return;
                              }
                              using (var DB = DatabaseConnection.singleton.Database.CreateConnection())
                              {
                                  Dsp_Rcd(DB, RecordNum);
                              }
                          }
                          else if (answer == DialogResult.No)
                          {
                              using (var DB = DatabaseConnection.singleton.Database.CreateConnection())
                              {
                                  // Answering No discards the edits by reloading the stored
                                  // record.
                                  Dsp_Rcd(DB, MBString.Str_Num_Val(Text1[0].Text));
                              }
                          }
                          else
                          {
                              Mnu_ViewFieldHistory.Checked = false;
                              return;
                          }
                      }
                      else if (sortedEditableGridWithLineNum)
                      {
                          // Either ask the user to re-display the record or view history of grid using current (unsaved) order of grid
                          DialogResult answer = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.GridSortedMessageText, (int)MessageBoxButtons.YesNo);
                          if (answer == DialogResult.Yes)
                          {
                              decimal RecordNum = MBString.Str_Num_Val(Text1[0].Text);

                              using (var DB = DatabaseConnection.singleton.Database.CreateConnection())
                              {
                                  Dsp_Rcd(DB, RecordNum);
                              }
                          }
                          else if (answer == DialogResult.No)
                          {
                              Mnu_ViewFieldHistory.Checked = false;
                              return;
                          }
                      }

                      // The mode flag is set before the indicators are drawn. The UDF manager and
                      // any visible bolted window are switched into the mode as well.
                      IsShowingFieldHistory = true;
           
                      SetFieldHistoryIndicators();
                      _udfMan.IsShowingFieldHistory = true;
                      if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                      {
                          customFields.IsShowingFieldHistory = true;
                          customFields.SetFieldHistoryIndicators();
                      }
                  }
                  else
                  {
                      IsShowingFieldHistory = false;
                      
                      _udfMan.IsShowingFieldHistory = false;
                      if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                      {
                          customFields.IsShowingFieldHistory = false;
                      }
                      // Leaving the mode reloads the record so the history indicators are replaced
                      // by normal display.
                      using (var DB = DatabaseConnection.singleton.Database.CreateConnection())
                      {
                          Dsp_Rcd(DB, MBString.Str_Num_Val(Text1[0].Text));
                      }
                  }
              }

              /// <summary>
              /// The header's creation time comes back as an out value. It is handed to the UDF
              /// manager and used as the starting point when fetching "lonlin" line changes, so
              /// header lookup has to come first.
              /// </summary>
              private void SetFieldHistoryIndicators()
              {
                  decimal RecordNum = MBString.Str_Num_Val(Text1[0].Text);

                  DateTime parentRecordCreationDateTime = new DateTime();
                  headerHistories = RecordHistory.GetFieldChangesForRecord("lonfrm", RecordNum, out parentRecordCreationDateTime);
                  _udfMan.ParentRecordCreationTime = parentRecordCreationDateTime;
                  gridHistories = RecordHistory.GetFieldChangesForChildRecords("lonlin", RecordNum, parentRecordCreationDateTime);

                  // Both history lists are kept in fields and applied to the header controls and
                  // to Grid1 together.
                  FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories);
              }

              private void Frm3_8_KeyPress(System.Object sender, KeyPressEventArgs eventArgs)
              {
                  // Space bar is canceled in KeyDown.
                  eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None);
              }

              /// <summary>
              /// Returns true when a key must be swallowed because field history or security view
              /// is on. Text1[0] is always exempt so a record number can still be typed. Each mode
              /// exempts one key code. When a message is allowed and the user answers Yes, the mode
              /// is left through its menu item, but the key is still blocked.
              /// </summary>
              private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage = true)
              {
                  if (this.IsShowingFieldHistory && this.ActiveControl != Text1[0] && KeyAscii != 123  )
                  {
                      if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                      {
                          Mnu_ViewFieldHistory.PerformClick();
                      }
                      return true;
                  }

                  if (this.IsShowingSecurity && this.ActiveControl != Text1[0] && KeyAscii != 118  )
                  {
                      if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                      {
                          Mnu_ViewSecurity.PerformClick();
                      }
                      return true;
                  }

                  return false;
              }

              /// <summary>
              /// Loads custom-field data when none is held, and points it at the current record
              /// only when at least one field exists.
              /// </summary>
              private void RefreshCustomFields()
              {
                  if (_udfMan.UDFData.Count == 0)
                  {
                      _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
                  }

                  if (_udfMan.UDFData.Count > 0)
                  {
                      _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                  }
              }

              /// <summary>
              /// Returns -1 when the form's Changes is nonzero or the UDF manager reports changes,
              /// and 0 otherwise. Callers test for nonzero.
              /// </summary>
              private int IsRecordChanged()
              {
                  if (this.Changes != 0
                       || _udfMan.Changes)
                  {
                      return -1;
                  }
                  else
                  {
                      return 0;
                  }
              }
          #region ".VB6-T004"

              // This override allows the application to write special behavior for command keys
              protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
              {
                  // The focus state is captured before the key is handled, because hiding the note
                  // fires VisibleChanged, which needs to know where focus was.
                  focusOnImportantNotes = this.ActiveControl == ImportantNotes;
                  if (ImportantNotes.Visible)
                  {
                      // While the note is visible, Return and Escape only close it and are
                      // consumed; every other key gets normal processing.
                      if (keyData == Keys.Return || keyData == Keys.Escape)
                      {
                          ImportantNotes.Visible = false;
                          return true;
                      }
                  }
                  return base.ProcessCmdKey(ref msg, keyData);
              }
          #endregion

              protected override void WndProc(ref Message m)
              {
                  // Mouse redirection runs only when a bolted custom-fields window is visible. It
                  // handles left-button parent notifications that arrive while another form is
                  // active.
                  if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                  {
                      if (m.Msg == WM_PARENTNOTIFY)
                      {
                          if (m.WParam.ToInt32() == WM_LBUTTONDOWN
                              && Form.ActiveForm != this)
                          {

                              // Get cursor position relative to screen
                              Point cursorPosition = Cursor.Position;

                              // Get cursor position relative to parent window
                              Point cursorPositionInClient = this.PointToClient(cursorPosition);

                              // Get the child control at that point
                              Control childControl = this.GetChildAtPoint(cursorPositionInClient);

                              // Safe the child control in which cursor resides
                              if (childControl is MBToolBar)
                              {
                                  // The command-button strip is hit-tested with bounds shifted by
                                  // the strip's Left offset. The data-control strip below is
                                  // tested with its raw button bounds.
                                  MBToolBar mbToolBar = childControl as MBToolBar;

                                  // Target the right click event for tool strip menu item
                                  cursorPositionInClient = mbToolBar.PointToClient(cursorPosition);   // Use sub control's point to client
                                  // Get the sub control at that point
                                  foreach (object item in mbToolBar.toolStrip_CommandButtons.Items)
                                  {
                                      if (item is ToolStripButton)
                                      {
                                          ToolStripButton toolStripButton = item as ToolStripButton;
                                          Rectangle rect = new Rectangle(toolStripButton.Bounds.X + mbToolBar.toolStrip_CommandButtons.Left, toolStripButton.Bounds.Y, toolStripButton.Bounds.Width, toolStripButton.Bounds.Height);
                                          if (toolStripButton != null && rect.Contains(cursorPositionInClient))
                                          {
                                              // mouse_event is sent with flag value 6 at the
                                              // computed coordinates. Returning here skips
                                              // base.WndProc and the skipBtnCmd reset for this
                                              // message.
                                              mouse_event(6, (uint)cursorPositionInClient.X, (uint)cursorPositionInClient.Y, 0, 0);
                                              return;
                                          }
                                      }
                                  }

                                  foreach (object item in mbToolBar.toolStrip_DataControl.Items)
                                  {
                                      if (item is ToolStripButton)
                                      {
                                          ToolStripButton toolStripButton = item as ToolStripButton;
                                          if (toolStripButton.Bounds.Contains(cursorPositionInClient))
                                          {
                                              mouse_event(6, (uint)cursorPositionInClient.X, (uint)cursorPositionInClient.Y, 0, 0);
                                              return;
                                          }
                                      }
                                  }
                              }
                              else if (childControl is MenuStrip)
                              {
                                  // For menu-bar hits, an item with children opens its dropdown
                                  // and a leaf item is clicked directly; the base handler is
                                  // skipped in both cases.
                                  MenuStrip menuStrip = childControl as MenuStrip;
                                  // Target the right click event for tool strip menu item
                                  cursorPositionInClient = menuStrip.PointToClient(cursorPosition);   // Use sub control's point to client
                                  // Get the sub control at that point
                                  foreach (object item in menuStrip.Items)
                                  {
                                      if (item is ToolStripMenuItem)
                                      {
                                          ToolStripMenuItem toolStripMenuItem = item as ToolStripMenuItem;
                                          if (toolStripMenuItem.Bounds.Contains(cursorPositionInClient))
                                          {
                                              if (toolStripMenuItem.HasDropDownItems)
                                              {
                                                  toolStripMenuItem.ShowDropDown();
                                                  return;
                                              }
                                              else
                                              {
                                                  toolStripMenuItem.PerformClick();
                                                  return;
                                              }
                                          }
                                      }
                                  }
                              }


                          }
                      }
                  }

                  base.WndProc(ref m);
                  // The flag is cleared after each message that reaches the base handler, so it
                  // lasts for one message at most.
                  skipBtnCmd = false;
              }

              /// <summary>
              /// Walks the menu tree recursively. The KeyDown handler is attached once to each
              /// dropdown that holds tagged leaf items, however many it holds.
              /// </summary>
              private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
              {
                  for (int i = 0; i < menuItem.DropDownItems.Count; i++)
                  {
                      if (menuItem.DropDownItems[i] is ToolStripSeparator)
                      {
                          continue;
                      }

                      if (!(menuItem.DropDownItems[i] is ToolStripMenuItem))
                      {
                          continue;
                      }
                      if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                      {
                          this.AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                      }
                      else if (menuItem.DropDownItems[i].Tag != null)
                      {
                          // Removing the handler before adding it keeps repeated calls over the
                          // same menu tree from stacking subscriptions.
                          menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                          menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                      }
                  }
              }

              /// <summary>
              /// This mirrors AddMenuItemHandlers, so the subscription added there is removed.
              /// </summary>
              private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
              {
                  for (int i = 0; i < menuItem.DropDownItems.Count; i++)
                  {
                      if (menuItem.DropDownItems[i] is ToolStripSeparator)
                      {
                          continue;
                      }

                      if (!(menuItem.DropDownItems[i] is ToolStripMenuItem))
                      {
                          continue;
                      }
                      // Recurses into submenus exactly as AddMenuItemHandlers does, so each
                      // dropdown that holds tagged leaves is unsubscribed.
                      if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                      {
                          this.RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                      }
                      else if (menuItem.DropDownItems[i].Tag != null)
                      {
                          menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                      }
                  }
              }

              /// <summary>
              /// Only F7 is acted on. The security settings for the dropdown's options are applied,
              /// and the indicators are redrawn only while security view is on.
              /// </summary>
              private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
              {
                  if (e.KeyCode != Keys.F7)
                  {
                      return;
                  }
                  ToolStripDropDownMenu dropDownMenu = (ToolStripDropDownMenu)sender;

                  FormManager.SetOptionSecurity(dropDownMenu);

                  if (this.IsShowingSecurity)
                  {
                      FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDownMenu);
                  }
              }

              // MBS
              private void Mnu_ViewSecurity_Click(System.Object eventSender, EventArgs eventArgs)
              {
                  // Checked reflects the state just chosen. Entering security view first leaves
                  // field-history mode, because the two modes exclude each other.
                  if (Mnu_ViewSecurity.Checked)
                  {
                      if (this.IsShowingFieldHistory)
                      {
                          Mnu_ViewFieldHistory.PerformClick();
                      }

                      if (IsRecordChanged() != 0)
                      {
                          decimal RecordNum = MBString.Str_Num_Val(Text1[0].Text);

                          // Code point 8226 gives the bullet character used to lay out the three
                          // choices in the prompt.
                          char bullet = Convert.ToChar(8226);
                          var saveChangesQuestion = "This record contains unsaved changes." + " Do you want to save these changes before viewing security?\n\n"+"   "
                              +bullet+" Click Yes to save your changes.\n"+"   "
                              +bullet+" Click No to discard your changes.\n"+"   "
                              +bullet+" Click Cancel to return to the record without viewing security.";
                          
                          DialogResult answer = (DialogResult)MBMessageBox.mbMsgBox(saveChangesQuestion, (int)MessageBoxButtons.YesNoCancel);
                          if (answer == DialogResult.Yes)
                          {
                              Mnu_Save.PerformClick();
                              // A save that leaves changes pending stops the switch and unchecks
                              // the menu.
                              if(IsRecordChanged() != 0)
                              {
                                  // There was error saving the record
                                  Mnu_ViewSecurity.Checked = false;
                                  return;
                              }
                              using (var DB = DatabaseConnection.singleton.Database.CreateConnection())
                              {
                                 this.Dsp_Rcd(DB, RecordNum);
                              }
                          }
                          else if (answer == DialogResult.No)
                          {
                              using (var DB = DatabaseConnection.singleton.Database.CreateConnection())
                              {
                                  // Discarding changes redisplays the record only if it still
                                  // exists in the table. Otherwise Changes is cleared before
                                  // Mnu_New runs, and the form starts a new record.
                                  if (MiddleMan.RecordExists(DB, ThsFle, RecordNum.ToString(), "recnum"))
                                  {
                                      this.Dsp_Rcd(DB, RecordNum);
                                  }
                                  else
                                  {
                                      //last selected item was deleted
                                      this.Changes = 0;
                                      Mnu_New.PerformClick();
                                  }
                              }
                          }
                          else
                          {
                              // Cancel
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }

                      // The security flag is set before the indicators are drawn on the form and
                      // its main menu, and it is passed on to the UDF manager and any visible
                      // bolted window.
                      IsShowingSecurity = true;

                      FormManager.SetSecurityIndicators(this, MainMenu1);
                      _udfMan.IsShowingSecurity = true;
                      if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                      {
                          customFields.IsShowingSecurity = true;
                          customFields.SetSecurityIndicators();
                      }
                  }
                  else
                  {
                      // Leaving security view clears the indicators on the form, the UDF manager
                      // and the bolted window.
                      IsShowingSecurity = false;
                      FormManager.ClearSecurityIndicators(this, MainMenu1);
                      _udfMan.IsShowingSecurity = false;
                      if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                      {
                          customFields.IsShowingSecurity = false;
                          customFields.ClearSecurityIndicators();
                      }

                      // Re-display current record if Header is entered.
                      if (Text1[0].Enabled)
                      {
                          // An enabled Text1[0] means no record is loaded, so a new entry is
                          // started; otherwise the current record is reloaded.
                          Mnu_New.PerformClick();
                      }
                      else
                      {
                          using (var DB = DatabaseConnection.singleton.Database.CreateConnection())
                          {
                              Dsp_Rcd(DB, MBString.Str_Num_Val(Text1[0].Text));
                          }
                      }
                  }
              }



        /// <summary>
        /// Control arrays are sized to the highest index each handler uses. Text1 has 34 slots, so
        /// indexes 0 to 33 are valid, including Text1[33], which holds the notes.
        /// </summary>
        public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[] Btn_Find = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[1];
        public System.Windows.Forms.Button[] Btn_View = new System.Windows.Forms.Button[3];
        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[34];
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[4];
        public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[9];

        /// <summary>
        /// Holds custom-field data for the displayed record, along with the history and security
        /// flags that this form copies into it.
        /// </summary>
        private UDFManager _udfMan = new UDFManager();
        private UDFManager _copyUDMan = new UDFManager();
        /// <summary>
        /// Starts as a new, unshown window. ShowCustomFieldsScreen replaces it whenever it closes
        /// and rebuilds the bolted display.
        /// </summary>
        private UserDefinedFields customFields = new UserDefinedFields();
        private ContextMenuStrip popup = new ContextMenuStrip();  //  .VB6-V002

        /// <summary>
        /// Holds the attachment files for the current record; it is refreshed on Shown and before
        /// the attachments window opens.
        /// </summary>
        private DropManager _dropMan = new DropManager();

        /// <summary>
        /// Replaced by SetFieldHistoryIndicators each time field-history indicators are drawn: one
        /// list for header fields and one for grid lines.
        /// </summary>
        private List<FieldChange> headerHistories = new List<FieldChange>();
        private List<FieldChange> gridHistories = new List<FieldChange>();
        }
}
