using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Media;
using System.Runtime.CompilerServices;
using ZalriRix.BusinessObjects.Common;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.Common;
using static ZalriRix.DataAccess.MiddleMan;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common {
	class DeleteRecordConflicts : VbxForm {
		#region Upgrade Support
		#region "Fields"
		private bool TextPop;
		private int Changes;
		private int LstFcs;
		private static DeleteRecordConflicts m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		#endregion
		#region "Windows Form Designer generated code "
		public List<DeleteConflict> deleteConflicts = new List<DeleteConflict>();

		private string formBasicCaption = string.Empty;
		
		ContextMenuStrip popup = new ContextMenuStrip();

		public Button[] Btn_Gtx = new Button[2];
		public Button[] Btn_Sht = new Button[1];
		public Button[] Btn_Wnd = new Button[1];
		public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
		public VbxTextBox[] Text1 = new VbxTextBox[7];

		public DeleteRecordConflicts()
			: base() {
			if (m_vb6FormDefInstance == null) {
				if (m_InitializingDefInstance) {
					m_vb6FormDefInstance = this;
				} else {
					try {
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType()) {
							m_vb6FormDefInstance = this;
						}
					} catch {
					}
				}
			}
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			InitializeBtn_Wnd();
			InitializeBtn_Gtx();
			InitializeMnu_Pop();
			InitializeBtn_Sht();
		}

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing) {
			if (Disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		public static DeleteRecordConflicts DefInstance {
			get {
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed) {
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new DeleteRecordConflicts();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			
			set {
				m_vb6FormDefInstance = value;
			}
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		public VbxTextBox Text2;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public MBGrid Grid1;
		public System.Windows.Forms.Button Btn_DrillDwn;
		private System.Windows.Forms.Button _Btn_Sht_0;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public MBToolBar mbToolBar1;
      private Panel pnlOptionButtons;
      private Panel panel1;
      public Label Label1;
      public VbxComboBox cmbDeleteItem;
		
		private void ConfigureToolBar() {
			mbToolBar1.RemoveAllCommandButtonsExcept(new[] { "btnPrint" });
			foreach (var control in mbToolBar1.toolStrip_CommandButtons.Items) {
				if (control is ToolStripButton) {
					((ToolStripButton)control).Click += new EventHandler(Btn_Cmd_Click);
					((ToolStripButton)control).MouseEnter += new EventHandler(Btn_Cmd_MouseEnter);
					((ToolStripButton)control).MouseLeave += new EventHandler(Btn_Cmd_MouseLeave);
				}
			}
		}

		private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs) {
			FormManager.Frm_Nxt_Tab(this);
			string buttonName = ((ToolStripButton)eventSender).Name;
			switch (buttonName) {
				case "btnPrint": {
					Mnu_Print_Click(Mnu_Print, eventArgs);
					break;
				}
			}
		}

		private void Btn_Cmd_MouseEnter(object eventSender, EventArgs eventArgs) {
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(object eventSender, EventArgs eventArgs) {
			LstFcs = 0;
		}

		private void Btn_DrillDwn_Click(object eventSender, EventArgs eventArgs) {
			int SecColNum = 0;
			string TblNme = string.Empty;
			string ChkVal = string.Empty;
			int GridColumn = Grid1.Col;
			int iOffset = 0;
			FormManager.Frm_Set_Fcs(Grid1);
			TblNme = string.Empty;
			ChkVal = string.Empty;
			SecColNum = Grid1.Col;
			int Row = Grid1.Row;
			ChkVal = Grid1.get_TextMatrix(Row, 1);
			GlobalConstants.DlgDrl = ChkVal;
			string Define = Grid1.get_TextMatrix(Row,5);
			if (Define.Length > 0) {
				if (GlobalConstants.DlgDrl != "0") {
					TblNme = Define;
					var tableFields = from data in fieldProps where data.Value.FldNum == 0 && data.Value.TblNme == TblNme.ToLower() select new { data.Value.FldNme };
					string Fld = tableFields.FirstOrDefault()?.FldNme;
					if (!string.IsNullOrEmpty(Fld)) {
						FldPrp Fld_Prp = new FldPrp();
						string key = TblNme.ToLower() + "." + Fld;
						MiddleMan.Dbs_Get_Prp_New(ref key, ref Fld_Prp);
						if (Fld_Prp.RelFld.Length > 0) {
							TblNme = Fld_Prp.RelFld.Substring(0, Math.Min(Fld_Prp.RelFld.Length, 6));
						}
					}
					switch (TblNme.ToLower()) {
						case "srvcnt":
							GlobalConstants.SrvCl = cmbDeleteItem.Text;
							break;

						case "srveqp":
						case "srvloc":
							GlobalConstants.ClnLoc = MBString.Str_Num_Val(cmbDeleteItem.Text).ToString();
							break;
					} //switch Select TblNme
					FormManager.Frm_Shw_Tbl(TblNme);
					GlobalConstants.SrvCl = "";
					GlobalConstants.ClnLoc = "";
					for (iOffset = 1; iOffset <= Grid1.Cols-1; iOffset++) {
						Grid1.Row = Row;
						Grid1.Col = iOffset;
						Grid1.CellFontItalic = true;
					}
				} else {
					SystemSounds.Beep.Play();
				}
			} else {
				SystemSounds.Beep.Play();
			}
			Grid1.Col = GridColumn;
			FormManager.Frm_Set_Fcs(Grid1);
		}

		private void Btn_Sht_Click(object eventSender, EventArgs eventArgs) {
			int Index = Array.IndexOf(this.Btn_Sht, eventSender);
			FormManager.Frm_Sht_Clk(Text1[Index]);
		}

		private void Btn_Sht_MouseEnter(object eventSender, EventArgs eventArgs) {
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(object eventSender, EventArgs eventArgs) {
			LstFcs = 0;
		}

		private void Btn_Wnd_Click(object eventSender, EventArgs eventArgs) {
			int Index = Array.IndexOf(this.Btn_Wnd, eventSender);
			FormManager.Frm_Wnd_Clk(Text1[Index], ref Changes);
		}

		private void Btn_Wnd_MouseEnter(object eventSender, EventArgs eventArgs) {
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(object eventSender, EventArgs eventArgs) {
			LstFcs = 0;
		}

		private void Combo2_Click(object eventSender, EventArgs eventArgs) {
			Changes = -1;
		}

		private void Combo2_SelectedIndexChanged(object eventSender, EventArgs eventArgs) {
			Combo2_Click(eventSender, eventArgs);
		}

		private void Combo2_KeyPress(object eventSender, KeyPressEventArgs eventArgs) {
			int KeyAscii = (short)eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0) {
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void DeleteRecordConflicts_Activated(object eventSender, EventArgs eventArgs) {
			if (GlobalConstants.SkipActivate == -1) {
				GlobalConstants.SkipActivate = 0;
				return;
			}
		}
	  
		private void DeleteRecordConflicts_Load(object eventSender, EventArgs eventArgs) {
			Grid1.Redraw = false;
			LoadDeleteItems();
			formBasicCaption = this.Text;
			ConfigureToolBar();
			FormManager.Frm_Frm_Lod(ref Changes, "", this);
			Grid1.FormatString = "Row    |<Record ID   |<Description                                   |<Line#  |<Additional Description                    |<Table";
			Grid1.set_ColWidth(5, 0);
			Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "5", "-1");
			cmbDeleteItem.SelectedIndex = 0;
			Cursor = Cursors.Default;
			Grid1.Redraw = true;
			WindowState = FormManager.GetDefaultWindowState(this);
		}

		private void DeleteRecordConflicts_Resize(object eventSender, EventArgs eventArgs) {
			Grid1.Redraw = false;
			try {
				GridManager.Grd_Scrl(Grid1, this.Btn_Gtx[1], Text2);
			} catch {
			}
			Grid1.Redraw = true;
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		private void DeleteRecordConflicts_Closed(object eventSender, EventArgs eventArgs) {
			popup.Dispose();
			FormManager.Frm_Unl_Glb(this);
		}

		private void LoadDeleteItems() {
			var uniqueGroups = from deleteConflictRecord in deleteConflicts group deleteConflictRecord by deleteConflictRecord.DeleteItem into delGroup select new { ITEM = delGroup.Key, ITEMDESC = delGroup };
			foreach (var uniqueGroup in uniqueGroups) {
				string deleteItem = uniqueGroup.ITEM;
				foreach (var recordWithDescription in uniqueGroup.ITEMDESC) {
					string deleteItemDescription = recordWithDescription.DeleteItemDescription;
					cmbDeleteItem.Items.Add(deleteItem + " - " + deleteItemDescription);
					break;
				}
			}
		}
	  
		private void Grid1_DblClick(object eventSender, EventArgs eventArgs) {
			Btn_DrillDwn_Click(Btn_DrillDwn, eventArgs);
		}

		private void Grid1_Enter(object eventSender, EventArgs eventArgs) {
			StatusBar1.Items[0].Text = "Use the Drill Down button or double click on item to show record.";
		}

		private void Grid1_ColResize(object eventSender, EventArgs eventArgs) {
			GridManager.Grd_Col_Sze(this.Btn_Gtx[1], Grid1, Text2);
		}

		private void Grid1_MouseDownEvent(object eventSender, MouseEventArgs eventArgs) {
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref this.Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "0,1,2,3,4,5,6,7,8,9,10,11,17,18,20,21,22", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}

		private void Grid1_Scroll(object eventSender, ScrollEventArgs eventArgs) {
			GridManager.Grd_Scrl(Grid1, this.Btn_Gtx[1], Text2);
		}

		private void Grid1_KeyPressEvent(object eventSender, KeyPressEventArgs eventArgs) {
			if (eventArgs.KeyChar == 27) {
				SendKeys.Send("%{F4}");
			}
		}

		private void Grid1_LeaveCell(object eventSender, EventArgs eventArgs) {
			GridManager.Grd_Lvc(Grid1);
		}

		private void Grid1_Leave(object eventSender, EventArgs eventArgs) {
			GridManager.Grd_Lfc(Grid1);
		}

		public void Mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs) {
			using (HelpManager helpEngine = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition())) {
				helpEngine.ShowHelp(HelpContextID);
			}
		}

		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs) {
			this.Close();
		}

		public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs) {
			Grid1.Refresh();
			int Index =Array.IndexOf(this.Mnu_Pop, eventSender);
			if (Index == 1) {
				SendKeys.Send("{F6}");
			} else {
				GridManager.Grd_Btn(Grid1, Array.IndexOf(this.Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
			}
			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
		}

		public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs) {
			GlobalConstants.DlgTtl = "Delete Conflict List";
			GridPrintIntializer Grid1 = new GridPrintIntializer();
			Grid1.Init_GridPrinting(this.Grid1);
			GlobalConstants.GridData = Grid1.GridData;
			GlobalConstants.RptMn1 = 0;
			GlobalConstants.RptMn2 = 1;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, 1);
		}

		private void Text1_Enter(Object eventSender, EventArgs eventArgs) {
			int Index = Array.IndexOf(this.Text1, eventSender);
			FormManager.Frm_Txt_Gfc(ref Changes, this.Text1[Index]);
			LstFcs = 0;
		}

		private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs) {
			int KeyCode = (short)eventArgs.KeyCode;
			int Shift = (int)eventArgs.KeyData / Convert.ToInt32(0x10000);
			LstFcs = 0;
			int Index = Array.IndexOf(this.Text1, eventSender);
			FormManager.Frm_Key_Dwn(Text1[Index], KeyCode, Shift, ref Changes);
		}
		
		private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs) {
			int AscVal = (short)eventArgs.KeyChar;
			int Index = Array.IndexOf(this.Text1, eventSender);
			FormManager.Frm_Txt_Lng(ref Changes, ref AscVal, this.Text1[Index]);
			if (AscVal == 0) {
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(AscVal);
		}

		private void Text1_Leave(Object eventSender, EventArgs eventArgs) {
			if (LstFcs == -1) {
				LstFcs = 0;
				return;
			}
			if (LstFcs == 0) {
				int index = Array.IndexOf(this.Text1, eventSender);
				FormManager.Frm_Txt_Lfc(this.Text1[index]);
			} 
		}

		private void cmbDeleteItem_SelectedIndexChanged(object sender, EventArgs e) {
			string pendingConflictList = string.Empty;
			int iOffset = 0;
			Cursor.Current = Cursors.WaitCursor;
			Grid1.Redraw = false;
			GridManager.Clr_Grd(Grid1);
			Application.DoEvents();
			for (iOffset =1; iOffset <= (Grid1.Rows - 1); iOffset++) {
				Grid1.Row = iOffset;
				Grid1.Col = 2;
				Grid1.CellFontBold = false;
				Grid1.CellAlignment = 1;
				if (Grid1.CellFontItalic) {
					for (int iOffset1 = 1; iOffset1 <= (Grid1.Cols - 1); iOffset1++) {
						Grid1.Row = iOffset;
						Grid1.Col = iOffset1;
						Grid1.CellFontItalic = false;
					}
				}
			}
			string selectedConflictItem = cmbDeleteItem.Text;

			string selectedItem =  MBString.Str_Nxt_Stx(ref selectedConflictItem, " - ");

			var orderedList = deleteConflicts.Where(deleteConflictRecord => deleteConflictRecord.DeleteItem == selectedItem).GroupBy(deleteConflictRecord => deleteConflictRecord.ReadeableConflictTableName).OrderBy(newGroup => newGroup.Key);
			foreach (var conflictGroup in orderedList) {
				pendingConflictList = pendingConflictList + "\t*** " + conflictGroup.Key +" ***\t\t\r";
				foreach (var conflictRecord in conflictGroup) {
					pendingConflictList = pendingConflictList + conflictRecord.ConflictKeyValue + "\t";
					if (!string.IsNullOrEmpty(conflictRecord.ConflictDescription)) {
						pendingConflictList = pendingConflictList + conflictRecord.ConflictDescription +"\t";
					} else {
						pendingConflictList += "\t";
					}
					if (!string.IsNullOrEmpty(conflictRecord.ConflictLine)) {
						pendingConflictList = pendingConflictList + conflictRecord.ConflictLine + "\t";
					} else {
						pendingConflictList += "\t";
					}
					string comma = string.Empty;
					if (!string.IsNullOrEmpty(conflictRecord.AdditionalDescriptionFieldValue1) || !string.IsNullOrEmpty(conflictRecord.AdditionalDescriptionFieldValue2) || !string.IsNullOrEmpty(conflictRecord.AdditionalDescriptionFieldValue3) || !string.IsNullOrEmpty(conflictRecord.AdditionalDescriptionFieldValue4)) {
						if (!string.IsNullOrEmpty(conflictRecord.AdditionalDescriptionFieldName1)) {
							pendingConflictList = pendingConflictList + DBFunctions.Dbs_Get_Field_Table_Description(conflictRecord.ConflictTableName + "." + conflictRecord.AdditionalDescriptionFieldName1) + " " + conflictRecord.AdditionalDescriptionFieldValue1;
							comma = ", ";
						}
						if (!string.IsNullOrEmpty(conflictRecord.AdditionalDescriptionFieldName2)) {
							FldPrp Fld_Prp = MiddleMan.Dbs_Get_Prp_New(conflictRecord.ConflictTableName + "."+conflictRecord.AdditionalDescriptionFieldName2);
							string AdditionalFieldName= DBFunctions.GetUserDefOrLocalizedDataIfExists(Fld_Prp.FldDsc, Fld_Prp.UsrDsc, Fld_Prp.CanDsc);
							pendingConflictList = pendingConflictList + comma + AdditionalFieldName + " " + conflictRecord.AdditionalDescriptionFieldValue2;
							comma = ", ";
						}
						if (!string.IsNullOrEmpty(conflictRecord.AdditionalDescriptionFieldName3)) {
							FldPrp Fld_Prp = MiddleMan.Dbs_Get_Prp_New(conflictRecord.ConflictTableName + "." + conflictRecord.AdditionalDescriptionFieldName3);
							string AdditionalFieldName = DBFunctions.GetUserDefOrLocalizedDataIfExists(Fld_Prp.FldDsc, Fld_Prp.UsrDsc, Fld_Prp.CanDsc);
							pendingConflictList = pendingConflictList + comma + AdditionalFieldName + " " + conflictRecord.AdditionalDescriptionFieldValue3;
							comma = ", ";
						}
						if (!string.IsNullOrEmpty(conflictRecord.AdditionalDescriptionFieldName4)) {
							FldPrp Fld_Prp = MiddleMan.Dbs_Get_Prp_New(conflictRecord.ConflictTableName + "." + conflictRecord.AdditionalDescriptionFieldName4);
							string AdditionalFieldName = DBFunctions.GetUserDefOrLocalizedDataIfExists(Fld_Prp.FldDsc, Fld_Prp.UsrDsc, Fld_Prp.CanDsc);
							pendingConflictList = pendingConflictList + comma + AdditionalFieldName + " " + conflictRecord.AdditionalDescriptionFieldValue4;
							comma = ", ";
						}
						pendingConflictList = pendingConflictList + "\t";
					}
					else {
						pendingConflictList = pendingConflictList + "\t";
					}

					pendingConflictList = pendingConflictList + conflictRecord.ConflictTableName + "\r";					
				}
				pendingConflictList = pendingConflictList + "\t\t\t\t\r";
			} 
			GridManager.Grd_Put(Grid1, 1, 0, 1, 0, pendingConflictList);
			Grid1.Redraw = false;

			for (iOffset = 1; iOffset <= (Grid1.Rows - 1); iOffset++) {
				if (Grid1.get_TextMatrix(iOffset, 2).IndexOf("*** ") >= 0) {
					Grid1.Row = iOffset;
					Grid1.Col = 2;
					Grid1.CellFontBold = true;
					Grid1.CellAlignment = 1;
				}
			}

			Grid1.Row = 1;
			Grid1.Col = 2;
			Grid1.Redraw = true;
			Cursor.Current = Cursors.Default;
		}

		private void DeleteRecordConflicts_Shown(object sender, EventArgs e) {
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}


		[DebuggerStepThrough]
		private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteRecordConflicts));
         this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
         this._Btn_Gtx_1 = new System.Windows.Forms.Button();
         this.Btn_DrillDwn = new System.Windows.Forms.Button();
         this._Btn_Sht_0 = new System.Windows.Forms.Button();
         this._Btn_Wnd_0 = new System.Windows.Forms.Button();
         this.MainMenu1 = new System.Windows.Forms.MenuStrip();
         this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
         this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
         this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
         this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
         this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
         this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
         this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
         this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
         this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
         this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
         this.StatusBar1 = new System.Windows.Forms.StatusStrip();
         this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
         this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
         this.pnlOptionButtons = new System.Windows.Forms.Panel();
         this.panel1 = new System.Windows.Forms.Panel();
         this.Label1 = new System.Windows.Forms.Label();
         this.cmbDeleteItem = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
         this.MainMenu1.SuspendLayout();
         this.StatusBar1.SuspendLayout();
         this.pnlOptionButtons.SuspendLayout();
         this.panel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // _Btn_Gtx_1
         // 
         this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
         this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
         this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
         this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
         this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
         this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
         this._Btn_Gtx_1.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Gtx_1.Image")));
         this._Btn_Gtx_1.Location = new System.Drawing.Point(208, 184);
         this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
         this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
         this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
         this._Btn_Gtx_1.TabIndex = 14;
         this._Btn_Gtx_1.TabStop = false;
         this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
         this._Btn_Gtx_1.UseVisualStyleBackColor = false;
         this._Btn_Gtx_1.Visible = false;
         // 
         // Btn_DrillDwn
         // 
         this.Btn_DrillDwn.BackColor = System.Drawing.SystemColors.Control;
         this.Btn_DrillDwn.Cursor = System.Windows.Forms.Cursors.Default;
         this.Btn_DrillDwn.ForeColor = System.Drawing.SystemColors.ControlText;
         this.Btn_DrillDwn.Location = new System.Drawing.Point(3, 3);
         this.Btn_DrillDwn.Name = "Btn_DrillDwn";
         this.Btn_DrillDwn.RightToLeft = System.Windows.Forms.RightToLeft.No;
         this.Btn_DrillDwn.Size = new System.Drawing.Size(90, 25);
         this.Btn_DrillDwn.TabIndex = 12;
         this.Btn_DrillDwn.TabStop = false;
         this.Btn_DrillDwn.Text = "Drill Down";
         this.ToolTip1.SetToolTip(this.Btn_DrillDwn, "Displays the selected record");
         this.Btn_DrillDwn.UseVisualStyleBackColor = true;
         this.Btn_DrillDwn.Click += new System.EventHandler(this.Btn_DrillDwn_Click);
         // 
         // _Btn_Sht_0
         // 
         this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
         this._Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
         this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
         this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
         this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
         this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
         this._Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
         this._Btn_Sht_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
         this._Btn_Sht_0.Location = new System.Drawing.Point(38, 57);
         this._Btn_Sht_0.Name = "_Btn_Sht_0";
         this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
         this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
         this._Btn_Sht_0.TabIndex = 9;
         this._Btn_Sht_0.TabStop = false;
         this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
         this._Btn_Sht_0.UseVisualStyleBackColor = false;
         this._Btn_Sht_0.Visible = false;
         this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
         this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
         this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
         // 
         // _Btn_Wnd_0
         // 
         this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
         this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
         this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
         this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
         this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
         this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
         this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
         this._Btn_Wnd_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Wnd_0.Image")));
         this._Btn_Wnd_0.Location = new System.Drawing.Point(12, 57);
         this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
         this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
         this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
         this._Btn_Wnd_0.TabIndex = 8;
         this._Btn_Wnd_0.TabStop = false;
         this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
         this._Btn_Wnd_0.UseVisualStyleBackColor = false;
         this._Btn_Wnd_0.Visible = false;
         this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
         this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
         this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
         // 
         // MainMenu1
         // 
         this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
         this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Help,
            this.Mnu_PopUp});
         this.MainMenu1.Location = new System.Drawing.Point(0, 0);
         this.MainMenu1.Name = "MainMenu1";
         this.MainMenu1.Size = new System.Drawing.Size(719, 24);
         this.MainMenu1.TabIndex = 15;
         // 
         // Mnu_File
         // 
         this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
         this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Print,
            this.toolStripSeparator1,
            this.Mnu_Exit});
         this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
         this.Mnu_File.Name = "Mnu_File";
         this.Mnu_File.Size = new System.Drawing.Size(37, 20);
         this.Mnu_File.Text = "&File";
         // 
         // Mnu_Print
         // 
         this.Mnu_Print.Name = "Mnu_Print";
         this.Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
         this.Mnu_Print.Size = new System.Drawing.Size(152, 22);
         this.Mnu_Print.Text = "&Print";
         this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
         // 
         // toolStripSeparator1
         // 
         this.toolStripSeparator1.Name = "toolStripSeparator1";
         this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
         // 
         // Mnu_Exit
         // 
         this.Mnu_Exit.Name = "Mnu_Exit";
         this.Mnu_Exit.Size = new System.Drawing.Size(152, 22);
         this.Mnu_Exit.Text = "E&xit";
         this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
         // 
         // Mnu_Help
         // 
         this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
         this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
         this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
         this.Mnu_Help.Name = "Mnu_Help";
         this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
         this.Mnu_Help.Text = "&Help";
         // 
         // Mnu_Context
         // 
         this.Mnu_Context.Name = "Mnu_Context";
         this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
         this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
         this.Mnu_Context.Text = "&About this Window";
         this.Mnu_Context.Click += new System.EventHandler(this.Mnu_Context_Click);
         // 
         // Mnu_PopUp
         // 
         this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
         this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_Pop_0});
         this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
         this.Mnu_PopUp.Name = "Mnu_PopUp";
         this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
         this.Mnu_PopUp.Text = "Mnu_PopUp";
         this.Mnu_PopUp.Visible = false;
         // 
         // _Mnu_Pop_0
         // 
         this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
         this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
         this._Mnu_Pop_0.Text = "Display Lookup Window";
         this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
         // 
         // Text2
         // 
         this.Text2.AcceptsReturn = true;
         this.Text2.BackColor = System.Drawing.SystemColors.Window;
         this.Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
         this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
         this.Text2.DataChanged = true;
         this.Text2.DataField = "";
         this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
         this.Text2.HasChangeHistory = false;
         this.Text2.HideCaret = false;
         this.Text2.IsGridTextBox = true;
         this.Text2.KillF7Default = false;
         this.Text2.Location = new System.Drawing.Point(100, 188);
         this.Text2.MaxLength = 0;
         this.Text2.Name = "Text2";
         this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
         this.Text2.SelectTextOnEnter = true;
         this.Text2.Size = new System.Drawing.Size(81, 16);
         this.Text2.SuppressMessages = false;
         this.Text2.SuppressSelectOnFocus = false;
         this.Text2.TabIndex = 13;
         this.Text2.Text = "Text2 (invisible)";
         this.Text2.UnderlineColor = System.Drawing.Color.Red;
         this.Text2.Visible = false;
         // 
         // Grid1
         // 
         this.Grid1.AllowBigSelection = false;
         this.Grid1.AllowColumnAccessToHiddenRows = false;
         this.Grid1.AllowUserToResizeColumns = true;
         this.Grid1.AllowUserToResizeRows = false;
         this.Grid1.AlternateGridColors = true;
         this.Grid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.Grid1.BackColor = System.Drawing.SystemColors.Window;
         this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
         this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
         this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
         this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.Grid1.Calendar = false;
         this.Grid1.CellAlignment = 1;
         this.Grid1.CellBackColor = System.Drawing.Color.White;
         this.Grid1.CellFontBold = false;
         this.Grid1.CellFontItalic = false;
         this.Grid1.CellFontName = "Segoe UI";
         this.Grid1.CellFontSize = 9F;
         this.Grid1.CellFontStrikeThrough = false;
         this.Grid1.CellFontUnderline = false;
         this.Grid1.CellFontWidth = 9F;
         this.Grid1.CellForeColor = System.Drawing.Color.Black;
         this.Grid1.CellHeaderPicture = null;
         this.Grid1.CellPicture = null;
         this.Grid1.CellPictureAlignment = 0;
         this.Grid1.Clip = "";
         this.Grid1.Col = 1;
         this.Grid1.Cols = 32;
         this.Grid1.ColSel = 1;
         this.Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
         this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
         this.Grid1.ColumnHeadersVisible = true;
         this.Grid1.ColumnHeaderText = "";
         this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
         this.Grid1.CtlEnabled = true;
         this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
         this.Grid1.CtlText = "";
         this.Grid1.CurrentCellEnabled = true;
         this.Grid1.CurrentCellHasChangeHistory = false;
         this.Grid1.CurrentCellOverridden = false;
         this.Grid1.CursorDirection = MBGrid.CursorDirectionSettings.Right;
         this.Grid1.FillRepeat = true;
         this.Grid1.FixedCols = 1;
         this.Grid1.FixedRows = 1;
         this.Grid1.FocusRect = true;
         this.Grid1.FontWidth = 9F;
         this.Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
         this.Grid1.ForeColorSel = System.Drawing.Color.White;
         this.Grid1.FormatString = "";
         this.Grid1.GridColor = System.Drawing.Color.Silver;
         this.Grid1.GridColorFixed = System.Drawing.Color.Black;
         this.Grid1.GridLinesVisible = true;
         this.Grid1.GridLineWidth = 1;
         this.Grid1.HorisontalGridLinesVisibleOnly = true;
         this.Grid1.IsShowingChangeHistory = false;
         this.Grid1.KillHighlight = false;
         this.Grid1.LeftCol = 1;
         this.Grid1.Location = new System.Drawing.Point(0, 119);
         this.Grid1.Lookup = false;
         this.Grid1.MaxRows = 5000;
         this.Grid1.MouseIcon = null;
         this.Grid1.Name = "Grid1";
         this.Grid1.NoEditFlag = false;
         this.Grid1.Outlook = false;
         this.Grid1.Picklist = false;
         this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
         this.Grid1.PictureType = MBGrid.PictureTypeSettings.ColorMap;
         this.Grid1.Quicklist = false;
         this.Grid1.Redraw = false;
         this.Grid1.Row = 1;
         this.Grid1.RowHeadersVisible = true;
         this.Grid1.RowHeightMin = 0;
         this.Grid1.Rows = 21;
         this.Grid1.RowSel = 1;
         this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
         this.Grid1.ScrollTrack = false;
         this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
         this.Grid1.Shortcut = false;
         this.Grid1.Size = new System.Drawing.Size(719, 175);
         this.Grid1.SuppressEnterCell = false;
         this.Grid1.SuppressLeaveCell = false;
         this.Grid1.SupressDefault = false;
         this.Grid1.TabIndex = 4;
         this.Grid1.TabStop = false;
         this.Grid1.Tag = "";
         this.Grid1.TextDefault = "";
         this.Grid1.TextDisplay = true;
         this.Grid1.TextOffset = 0;
         this.Grid1.TopRow = 1;
         this.Grid1.UserTag1 = "";
         this.Grid1.WordWrap = false;
         this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
         this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
         this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
         this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
         this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
         this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
         this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
         this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
         // 
         // StatusBar1
         // 
         this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
         this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
         this.StatusBar1.Location = new System.Drawing.Point(0, 328);
         this.StatusBar1.Name = "StatusBar1";
         this.StatusBar1.Size = new System.Drawing.Size(719, 22);
         this.StatusBar1.SizingGrip = false;
         this.StatusBar1.TabIndex = 54;
         // 
         // StatuBar1
         // 
         this.StatuBar1.Name = "StatuBar1";
         this.StatuBar1.Size = new System.Drawing.Size(704, 17);
         this.StatuBar1.Spring = true;
         this.StatuBar1.Text = "toolStripStatusLabel1";
         this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // mbToolBar1
         // 
         this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
         this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
         this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
         this.mbToolBar1.Name = "mbToolBar1";
         this.mbToolBar1.Size = new System.Drawing.Size(719, 27);
         this.mbToolBar1.TabIndex = 55;
         this.mbToolBar1.TabStop = false;
         // 
         // pnlOptionButtons
         // 
         this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
         this.pnlOptionButtons.Controls.Add(this.Btn_DrillDwn);
         this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.pnlOptionButtons.Location = new System.Drawing.Point(0, 300);
         this.pnlOptionButtons.Name = "pnlOptionButtons";
         this.pnlOptionButtons.Size = new System.Drawing.Size(719, 28);
         this.pnlOptionButtons.TabIndex = 56;
         // 
         // panel1
         // 
         this.panel1.Controls.Add(this.Label1);
         this.panel1.Controls.Add(this.cmbDeleteItem);
         this.panel1.Location = new System.Drawing.Point(64, 70);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(398, 25);
         this.panel1.TabIndex = 58;
         // 
         // Label1
         // 
         this.Label1.BackColor = System.Drawing.SystemColors.Control;
         this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
         this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
         this.Label1.Location = new System.Drawing.Point(3, 5);
         this.Label1.Name = "Label1";
         this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
         this.Label1.Size = new System.Drawing.Size(130, 15);
         this.Label1.TabIndex = 11;
         this.Label1.Text = "Requested Delete";
         this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // cmbDeleteItem
         // 
         this.cmbDeleteItem.BackColor = System.Drawing.SystemColors.Window;
         this.cmbDeleteItem.Cursor = System.Windows.Forms.Cursors.Default;
         this.cmbDeleteItem.DataChanged = false;
         this.cmbDeleteItem.DataField = "";
         this.cmbDeleteItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cmbDeleteItem.ForeColor = System.Drawing.SystemColors.WindowText;
         this.cmbDeleteItem.HasChangeHistory = false;
         this.cmbDeleteItem.Location = new System.Drawing.Point(139, 1);
         this.cmbDeleteItem.Name = "cmbDeleteItem";
         this.cmbDeleteItem.RightToLeft = System.Windows.Forms.RightToLeft.No;
         this.cmbDeleteItem.Size = new System.Drawing.Size(256, 23);
         this.cmbDeleteItem.Sorted = true;
         this.cmbDeleteItem.TabIndex = 2;
         this.cmbDeleteItem.Tag = "ND";
         this.cmbDeleteItem.SelectedIndexChanged += new System.EventHandler(this.cmbDeleteItem_SelectedIndexChanged);
         // 
         // DeleteRecordConflicts
         // 
         this.BackColor = System.Drawing.SystemColors.Control;
         this.ClientSize = new System.Drawing.Size(719, 350);
         this.Controls.Add(this.panel1);
         this.Controls.Add(this.pnlOptionButtons);
         this.Controls.Add(this.mbToolBar1);
         this.Controls.Add(this.Text2);
         this.Controls.Add(this._Btn_Gtx_1);
         this.Controls.Add(this.StatusBar1);
         this.Controls.Add(this.Grid1);
         this.Controls.Add(this._Btn_Sht_0);
         this.Controls.Add(this._Btn_Wnd_0);
         this.Controls.Add(this.MainMenu1);
         this.Cursor = System.Windows.Forms.Cursors.Default;
         this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.HelpContextID = 6137;
         this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
         this.Location = new System.Drawing.Point(9, 94);
         this.MinimumSize = new System.Drawing.Size(715, 300);
         this.Name = "DeleteRecordConflicts";
         this.RightToLeft = System.Windows.Forms.RightToLeft.No;
         this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
         this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
         this.Tag = "Frm1_5";
         this.Text = "Delete Record Conflict List";
         this.Activated += new System.EventHandler(this.DeleteRecordConflicts_Activated);
         this.Closed += new System.EventHandler(this.DeleteRecordConflicts_Closed);
         this.Load += new System.EventHandler(this.DeleteRecordConflicts_Load);
         this.Shown += new System.EventHandler(this.DeleteRecordConflicts_Shown);
         this.Resize += new System.EventHandler(this.DeleteRecordConflicts_Resize);
         this.MainMenu1.ResumeLayout(false);
         this.MainMenu1.PerformLayout();
         this.StatusBar1.ResumeLayout(false);
         this.StatusBar1.PerformLayout();
         this.pnlOptionButtons.ResumeLayout(false);
         this.panel1.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();
		}
		private void InitializeBtn_Wnd() {
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}
		private void InitializeBtn_Gtx() {
			this.Btn_Gtx[1] = _Btn_Gtx_1;
		}
		private void InitializeMnu_Pop() {
			this.Mnu_Pop[0] = _Mnu_Pop_0;
		}
		private void InitializeBtn_Sht() {
			this.Btn_Sht[0] = _Btn_Sht_0;
		}

		#endregion
		#endregion
	}
}
