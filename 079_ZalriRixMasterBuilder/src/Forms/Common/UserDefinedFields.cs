/*
 * Shows a record's custom fields as entry boxes built from a UDFManager and writes each edit
 * straight back into that manager's UDFObject values. SetUDFManager must be called before the
 * window loads, because Load closes the window when there is no manager. PopulateEntries rebuilds
 * the panel and the _entries map from each control to its field. Entry_Changed, the focus code and
 * the indicator calls all rely on that map to find the field behind a control. The _populating
 * flag keeps change events raised while the boxes are filled from counting as user edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Entry of a record's custom fields (the UDFManager's fields, in display order): a caption
	/// and a box for each, a check box for yes/no fields. What is typed goes straight into the
	/// manager, which the record's window saves. Shown as a dialog, or docked beside its window
	/// ("bolted", then without OK/Cancel).
	/// </summary>
	internal class UserDefinedFields : VbxForm
	{
		/// <summary>
		/// The shared window; the DefInstance getter makes a new one when this is null or disposed.
		/// </summary>
		private static UserDefinedFields m_vb6FormDefInstance;
		/// <summary>
		/// True only while the DefInstance getter runs the constructor, so the constructor can
		/// register itself as the shared window.
		/// </summary>
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static UserDefinedFields DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new UserDefinedFields();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		/// <summary>
		/// True only when a shared window exists and its HasDefInstance flag is set; the
		/// DefInstance getter sets mHasDefInstance on each window it makes.
		/// </summary>
		public static bool HasInstance()
		{
			return m_vb6FormDefInstance != null && m_vb6FormDefInstance.HasDefInstance;
		}


		private UDFManager _udfMan;
		/// <summary>
		/// Maps each entry control to the field it edits. Caption labels are never keys, so tab
		/// order and focus lookups see only the entries.
		/// </summary>
		private readonly Dictionary<Control, UDFObject> _entries = new Dictionary<Control, UDFObject>();
		/// <summary>
		/// While true, Entry_Changed ignores events, so setting Text or Checked during
		/// PopulateEntries does not mark the record changed.
		/// </summary>
		private bool _populating;

		private Panel pnlEntries;
		private Button btnOK;

		/// <summary>
		/// The "table.field" of a required field left blank, to be focused.
		/// </summary>
		public string MissingTableDotField { get; set; } = string.Empty;
		/// <summary>
		/// Set by the record's window when an entry did not pass its checks.
		/// </summary>
		public bool HasInvalidEntry { get; set; }
		public bool IsShowingSecurity { get; set; }
		public bool IsShowingFieldHistory { get; set; }

		public UserDefinedFields()
		{
			// Only a construction started by DefInstance registers itself here; a window made with
			// new elsewhere does not become the shared one.
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		/// <summary>
		/// Must be called before Load runs; without a manager, Load closes the window.
		/// </summary>
		internal void SetUDFManager(UDFManager udfMan)
		{
			this._udfMan = udfMan;
		}

		private void InitializeComponent()
		{
			this.pnlEntries = new Panel();
			this.btnOK = new Button();
			this.SuspendLayout();

			this.pnlEntries.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.pnlEntries.AutoScroll = true;
			this.pnlEntries.Location = new Point(0, 0);
			this.pnlEntries.Name = "pnlEntries";
			this.pnlEntries.Size = new Size(420, 260);
			this.pnlEntries.TabIndex = 0;

			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new Point(337, 268);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 25);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.ClientSize = new Size(420, 300);
			this.Controls.Add(this.pnlEntries);
			this.Controls.Add(this.btnOK);
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.Name = "UserDefinedFields";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Custom Fields";
			this.Load += new EventHandler(this.UserDefinedFields_Load);
			this.Shown += new EventHandler(this.UserDefinedFields_Shown);
			this.ResumeLayout(false);
		}

		private void UserDefinedFields_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false, false);
			if (this._udfMan == null)
			{
				// With no manager there are no fields to show, so the window closes during its own
				// load.
				this.Close();
				return;
			}
			this.Text = DBFunctions.GetTableDescription(this._udfMan.ParentTable) + " Custom Fields";
			this.btnOK.Visible = !this._udfMan.IsBoltedEntryScreen;
			this.IsShowingSecurity = this._udfMan.IsShowingSecurity;
			this.IsShowingFieldHistory = this._udfMan.IsShowingFieldHistory;
			this.PopulateEntries();
		}

		private void UserDefinedFields_Shown(object sender, EventArgs e)
		{
			// A pending required field takes focus ahead of the first entry.
			if (this.MissingTableDotField.Length > 0)
			{
				this.SetFocusToMissingRequiredField();
			}
			else if (!this._udfMan.SkipSettingFocusToFirstControl && this._entries.Count > 0)
			{
				// Tab indexes are handed out from 0 in display order, so the lowest one is the
				// first field shown.
				this._entries.Keys.OrderBy(c => c.TabIndex).First().Focus();
			}
		}

		/// <summary>
		/// Builds the entries again from the manager's fields and values.
		/// </summary>
		public void PopulateEntries()
		{
			if (this._udfMan == null)
			{
				return;
			}
			// The flag is set before the clear and dropped only after every entry is filled, so no
			// event raised during the rebuild reaches the manager.
			this._populating = true;
			this.pnlEntries.SuspendLayout();
			this.pnlEntries.Controls.Clear();
			this._entries.Clear();

			// Sizes are pixels scaled by dpiFactor; for example, at 1.5 the rows start at 12,
			// stand 39 apart, and the captions are 255 wide.
			int top = (int)(8 * GlobalConstants.dpiFactor);
			int rowHeight = (int)(26 * GlobalConstants.dpiFactor);
			int captionWidth = (int)(170 * GlobalConstants.dpiFactor);
			int tabIndex = 0;
			foreach (UDFObject udf in this._udfMan.UDFData.OrderBy(u => u.DisplayOrder))
			{
				MiddleMan.FldPrp fieldProperties = new MiddleMan.FldPrp();
				MiddleMan.Dbs_Get_Prp_New(udf.TableDotField, ref fieldProperties);
				string caption = DBFunctions.GetUserDefOrLocalizedDataIfExists(fieldProperties.FldDsc, fieldProperties.UsrDsc, fieldProperties.CanDsc).Trim();

				Control entry;
				if (udf.IsCheckbox)
				{
					VbxCheckBox checkBox = new VbxCheckBox();
					checkBox.Text = caption;
					checkBox.DataField = udf.TableDotField;
					// The box is checked only for "1" or "true" in any case; anything else,
					// including an empty value, shows unchecked. Entry_Changed writes "1" or "0"
					// back.
					checkBox.Checked = udf.Value == "1" || string.Equals(udf.Value, "true", StringComparison.OrdinalIgnoreCase);
					// The check box carries its own caption, so it needs no label and sits in the
					// entry column in line with the text boxes.
					checkBox.Location = new Point(captionWidth + 12, top);
					checkBox.AutoSize = true;
					checkBox.CheckedChanged += new EventHandler(this.Entry_Changed);
					entry = checkBox;
				}
				else
				{
					Label label = new Label();
					label.Text = caption;
					// The label is moved 3 pixels down so its text lines up with the box on the
					// same row.
					label.Location = new Point(8, top + 3);
					label.Size = new Size(captionWidth, rowHeight - 6);
					label.TextAlign = ContentAlignment.MiddleRight;
					this.pnlEntries.Controls.Add(label);

					VbxTextBox textBox = new VbxTextBox();
					textBox.DataField = udf.TableDotField;
					textBox.Text = udf.Value;
					textBox.Location = new Point(captionWidth + 12, top);
					// The box fills the panel to the right of the caption column, less a 30-pixel
					// margin; at 420 wide with 170 for captions, that gives 420 - 170 - 30 = 220.
					textBox.Width = this.pnlEntries.ClientSize.Width - captionWidth - 30;
					textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
					// A field length of 0 or less leaves MaxLength at its default.
					if (fieldProperties.FldLen > 0)
					{
						textBox.MaxLength = fieldProperties.FldLen;
					}
					textBox.TextChanged += new EventHandler(this.Entry_Changed);
					entry = textBox;
				}
				// The dots are replaced, so "orders.notes" gives the name "udf_orders_notes".
				entry.Name = "udf_" + udf.TableDotField.Replace(".", "_");
				entry.TabIndex = tabIndex++;
				this.pnlEntries.Controls.Add(entry);
				this._entries.Add(entry, udf);
				top += rowHeight;
			}
			this.pnlEntries.ResumeLayout();
			this._populating = false;

			// Indicators are applied after each rebuild because the new controls replace the ones
			// that carried them.
			if (this.IsShowingSecurity)
			{
				this.SetSecurityIndicators();
			}
			if (this.IsShowingFieldHistory)
			{
				this.SetFieldHistoryIndicators();
			}
		}

		/// <summary>
		/// What is entered goes into the manager at once and marks the record changed.
		/// </summary>
		private void Entry_Changed(object sender, EventArgs e)
		{
			if (this._populating)
			{
				return;
			}
			// The sender is always a key here, because only PopulateEntries wires this handler and
			// it adds every wired control to the map.
			UDFObject udf = this._entries[(Control)sender];
			CheckBox checkBox = sender as CheckBox;
			udf.Value = checkBox != null ? (checkBox.Checked ? "1" : "0") : ((Control)sender).Text;
			this._udfMan.Changes = true;
			// Any edit clears the invalid mark; the record's window sets it again if its checks
			// fail.
			this.HasInvalidEntry = false;
		}

		public void SetFocusToMissingRequiredField()
		{
			// The field name is matched ignoring case. When nothing matches, the default pair's
			// Key is null and no entry is focused.
			Control entry = this._entries.FirstOrDefault(pair =>
				string.Equals(pair.Value.TableDotField, this.MissingTableDotField, StringComparison.OrdinalIgnoreCase)).Key;
			if (entry != null)
			{
				this.pnlEntries.ScrollControlIntoView(entry);
				entry.Focus();
			}
			// The field name is cleared in every case, so a later Shown does not jump to it again.
			this.MissingTableDotField = string.Empty;
		}

		public void SetSecurityIndicators()
		{
			FormManager.SetSecurityIndicators(this, null);
		}

		public void ClearSecurityIndicators()
		{
			FormManager.ClearSecurityIndicators(this, null);
		}

		/// <summary>
		/// Marks the entries whose values were changed since the record was made.
		/// </summary>
		public void SetFieldHistoryIndicators()
		{
			// A record with an empty ParentIDNum has no history to look up, so no entry is marked.
			if (this._udfMan == null || this._udfMan.ParentIDNum.Length == 0)
			{
				return;
			}
			DateTime creationTime;
			Dictionary<string, string> criteria = new Dictionary<string, string>();
			// History is looked up in UDFTable by the record's id in the "_idnum" column; the
			// returned creation time is not used here.
			criteria.Add("_idnum", this._udfMan.ParentIDNum);
			List<FieldChange> changes = RecordHistory.GetFieldChangesForRecord(this._udfMan.UDFTable, criteria, out creationTime);
			FormManager.SetHistoryFlagForControls(this, changes);
		}

		public void ClearFieldHistoryIndicators()
		{
			FormManager.ClearHistoryIndicatorsForControls(this);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// OK only closes the window, because every edit is already in the manager.
			this.Close();
		}
	}
}
