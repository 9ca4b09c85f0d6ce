/*
 * A property dialog that shows and edits one report page object's row or page number, top, left,
 * width and height. Populate fills the boxes while a flag suppresses write-back. After that, each
 * property box records its text on entry; on leave, a changed value goes to the property manager
 * under the box's property name, and the box takes focus back if the value is refused. OK, Cancel
 * and Escape hide the form instead of closing it, so the caller can read IsOK and reuse the
 * instance. Protected helpers let subclasses resize the object from its text or from a character
 * count.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
using Sage.ExtensionMethods;
using ZalriRix.MasterBuilder.CodePort.Controls;


namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting

{
	public partial class PropertyBase : System.Windows.Forms.Form, ZalriRix.MasterBuilder.Reporting.IPropBase
    {
		#region Properties

		public bool IsOK { get; set; }
		public ZalriRix.ReportManager.PageObject PageObject { get; set; }
		/// <summary>
		/// True only while Populate runs, so Leave events raised as boxes are filled do not push
		/// values back to the object.
		/// </summary>
		private bool isPopulating;
		public string CalcExpression { get; set; }
		/// <summary>
		/// Subtracted from the object's Top for display: Top 150 with a row top of 120 shows 30.
		/// </summary>
		private int _rowTop; // use to compute distance from band top
		private string _originalValue = string.Empty;
		private ZalriRix.MasterBuilder.Reporting.PageObjectPropManager _pm = 
						   new ZalriRix.MasterBuilder.Reporting.PageObjectPropManager();
		#endregion
		#region Constructor
		public PropertyBase()
		{
			InitializeComponent();
            IsOK = false;
		}
		#endregion
		#region Event Utilities

		/// <summary>
		/// KeyPreview lets the form see Escape first; this hides it without setting IsOK and
		/// without reading the Top box.
		/// </summary>
		private void PropertyBase_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
			{
				if (Owner != null)
				{
					Owner.Activate();
				}
				Hide();
			}
		}
		#endregion
		#region Internal Methods

		internal void Populate(ZalriRix.ReportManager.PageObject pageObject,
		                      string parentName, int rowTop)
		{
			isPopulating = true;
			PageObject = pageObject;
			_rowTop = rowTop;
			// Must run before FillInValues, which checks lblRow.Text to decide whether to add one
			// to the row.
			ConfigureRowOrPage(parentName);
			FillInValues(pageObject);
			if(pageObject.Type == ZalriRix.ReportManager.PageObject.eElementType.Line)
            {
				txtWidth.Enabled = false;
				txtHeight.Enabled = false;
            }
			   else if(pageObject.Type == ZalriRix.ReportManager.PageObject.eElementType.Box)
            {
				// A box with zero height shows only its width box; any other box shows only its
				// height box.
				if(pageObject.Height == 0)
                {
					lblHeight.Visible = false;
					txtHeight.Visible = false;
                }
				else
                {
					lblWidth.Visible = false;
					txtWidth.Visible = false;
                }
            }
			isPopulating = false;
		}
		private void ConfigureRowOrPage(string parentName)
		{
			// A parent name containing "FormDesign" makes the first box edit the "page" property
			// instead of "row".
			if(parentName.IndexOf("FormDesign") > -1)
            {
				lblRow.Text = "Page";
				txtRow.PromptText = "Set the page number for the object";
				txtRow.PropertyName = "page";
			}
			   else
            {
				lblRow.Text = "Row";
				txtRow.PromptText = "Set the row number for the object";
				txtRow.PropertyName = "row";
			}
		}
		private void FillInValues(ZalriRix.ReportManager.PageObject pageObject)
		{
			var row = pageObject.Row;

			// In row mode the stored row 0 is displayed as 1; page numbers are shown as stored.
			if (lblRow.Text == "Row") ++row;
			txtRow.Text = row.ToString();
			txtTop.Text = CalcRowTop(pageObject.Top);
			txtLeft.Text = pageObject.Left.ToString();
			txtWidth.Text = pageObject.Width.ToString();
			txtHeight.Text = pageObject.Height.ToString();
		}

		private string CalcRowTop(int poTop)
		{
			return (poTop - _rowTop).ToString();
		}
		protected void OnPropertyTextEnter(object sender, EventArgs e)
		{
			var txtBox = (PropertyTextbox)sender;
			SetPrompt(txtBox.PromptText);
			// Kept so that leaving the box pushes a value only when the text really changed.
			txtBox.OriginalValue = txtBox.Text;
			txtBox.SelectAll();
		}
		protected void OnPropertyTextLeave(object sender, EventArgs e)
		{
			if (isPopulating)
            {
				return;
            }
			var txtBox = (PropertyTextbox)sender;
			if(txtBox.Text != txtBox.OriginalValue)
			{
				// A false result means the manager refused the text; focus returns so the user
				// corrects it.
				var valid = _pm.ResetPropertyValue(PageObject, txtBox.Text, txtBox.PropertyName);
                if(!valid)
                {
					txtBox.Focus();            
                }
			}
		}

		protected void ResetPropertyValue(string valueText, string propName)
        {
			if (isPopulating)
			{
				return;
			}
			_pm.ResetPropertyValue(PageObject, valueText, propName);
		}
		#endregion
		#region Events

		void btnOK_Click(System.Object sender, System.EventArgs e)
		{
			IsOK = true;
			HideThisForm();
		}
		void btnCancel_Click(System.Object sender, System.EventArgs e)
		{
			HideThisForm();
		}
		void HideThisForm()
        {           
			// Runs for both OK and Cancel. Cancel closes whatever the Top box holds; OK keeps the
			// form open, with the box to correct, until it holds an integer.
			int top;
			if (int.TryParse(txtTop.Text, out top))
			{
				PageObject.Top = top;
			}
			else if (IsOK)
			{
				IsOK = false;
				txtTop.Focus();
				return;
			}
			if(Owner != null)
            {
				Owner.Activate();
            }
			Visible = false;
        }
		protected void SetPrompt(string text)
        {
			toolStripStatusLabel1.Text = text;
        }
		#endregion
		#region Internal Methods
		protected void SetNewValue(string valueText, string propName)
		{
			if (isPopulating)
            {
				return;
            }
			   _pm.SetNewValue(PageObject, valueText, propName);
		}
		protected void SetTextWidth(string text)
        {
			autoSizeTextbox1.Font = PageObject.Font;
			var sizeF = autoSizeTextbox1.GetRectangle(text);
			txtHeight.Text = sizeF.Height.ToString();
			txtWidth.Text = sizeF.Width.ToString();
			// Left is moved before Width is overwritten, because ResetLeftPosition works from the
			// old width.
			if(PageObject.Alignment == ZalriRix.ReportManager.PageObject.eAlignment.Right)
            {
				ResetLeftPosition((int)sizeF.Width);
			}
			PageObject.Width = (int)sizeF.Width;
			PageObject.Height = (int)sizeF.Height;
		}
		protected void MeasureCharLength(string charText)
		{
			int numChars;
			if(int.TryParse(charText, out numChars))
            {
				autoSizeTextbox1.Font = PageObject.Font;
				var averageWidth = autoSizeTextbox1.GetAverageCharacterLength();
				// For example, 10 characters at an average width of 7.5 give a width of 75.
				int newWidth = (int)(numChars * averageWidth);
				txtWidth.Text = newWidth.ToString();
				if (PageObject.Alignment == ZalriRix.ReportManager.PageObject.eAlignment.Right)
				{
					ResetLeftPosition(newWidth);
				}
				PageObject.Width = newWidth;
				PageObject.CharLength = numChars;
			}
		}
		private void ResetLeftPosition(int estWidth)
        {
			// Left 200, old width 80, new width 60 gives delta 20 and left 220, so the right edge
			// stays at 280.
			var delta = PageObject.Width - estWidth;
			// Setting OriginalValue to the old text makes the Leave handler see a change and pass
			// the new left to the property manager.
			txtLeft.OriginalValue = txtLeft.Text;
			var newVal = int.Parse(txtLeft.Text);
			newVal += delta;
			txtLeft.Text = newVal.ToString();
			OnPropertyTextLeave(txtLeft, new System.EventArgs());
		}
		#endregion

        private void PropertyBase_Shown(object sender, EventArgs e)
        {
            this.EnsureVisible();
        }
    }
}
