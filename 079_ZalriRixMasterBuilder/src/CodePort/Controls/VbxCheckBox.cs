using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
/// <summary>
/// A check box that records user edits, can be bound to a data field, and can be coloured to mark
/// change history or its own security settings.
/// </summary>
public class VbxCheckBox : CheckBox
{
    public VbxCheckBox()
	{
            // Supports behavior expected by control arrays.
            if (this.Tag == null)
            {
                // Tag starts as an empty string rather than null, for code that groups indexed
                // controls.
                this.Tag = string.Empty;
            }

            // Mark data as changed when user changes value
            this.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
	}

    /// <summary>
    /// When the value of this control is changed, the data have changed.
    /// </summary>
    void OnCheckedChanged(object sender, EventArgs e)
    {
        // Any change to Checked raises this, whether from the user, from code or from binding, so
        // DataChanged is set either way. Only the DataChanged setter clears it again.
        this.DataChanged = true;
    }

    private bool mDataChanged = false;       // Indicator of whether data behind the control have changed.

    private string mDataField = string.Empty;       //Field from the data source that is bound to the control; not bound if empty.

    private bool mHasChangeHistory = false;  // Indicator that the control value changed in the past.

    private bool mHasSecurity = false;       // Indicator that this control relects that companies' controls ignores global security.

    /// <summary>
    /// Index of the control within its control array.
    /// </summary>
    public int Index
    {
        // The index is looked up on every read rather than stored, so it tracks changes in the
        // control array.
        get { return ControlArrays.GetControlIndex(this); }
    }


    /// <summary>
    /// Indicates whether the control participates in a control array.
    /// </summary>
    public bool IsControlArray
    {
        get { return ControlArrays.IsControlArray(this); }
    }

    /// <summary>
    /// Whether data behind the control have changed.
    /// </summary>
    public bool DataChanged
    {
        get { return this.mDataChanged; }
        set { this.mDataChanged = value; }
    }

    /// <summary>
    /// Optional field from the data source that is bound to the control.
    /// If not provided, the control is not bound.
    /// The field can be navigated to by using dot notation.
    /// For example, for MainForm.OEOptions, setting DataField to "ShowToolBars" 
    /// binds to MainForm.OEOptions.ShowToolBars.
    /// </summary>
    public string DataField
    {
        get { return this.mDataField; }
        set { this.mDataField = value; }
    }
    /// <summary>
    /// Indicates whether the control value has changed in the past.
    /// If true, the back color and text will be colored,
    /// and the control will be enabled.
    /// </summary>
    public bool HasChangeHistory
    {
        get { return this.mHasChangeHistory; }
        set
        {
            System.Windows.Forms.Form form;
            this.mHasChangeHistory = value;
            if (this.mHasChangeHistory)
            {
                this.BackColor = GlobalConstants.BackColorForControlsWithChangeHistory;
                this.ForeColor = GlobalConstants.ForeColorForControlsWithChangeHistory;
                // Marking the control forces it enabled. Clearing the flag does not disable it
                // again.
                this.Enabled = true;
            }
            else
            {
                // Colours are restored only once the control sits on a form. Before then, clearing
                // the flag leaves the current colours unchanged.
                form = this.FindForm();
                if (form != null)
                {
                    // The back colour is taken from the immediate container, so clearing the flag
                    // makes the control blend with its parent.
                    this.BackColor = this.Parent.BackColor;
                    this.ForeColor = System.Drawing.SystemColors.WindowText;
                }
            }
        }
    }
    /// <summary>
    /// Indicates that this control relects that companies' controls ignores global security.
    /// If true, the back color and text will be colored,
    /// and the control will be enabled.
    /// </summary>
    public bool HasSecurity
    {
        get { return this.mHasSecurity; }
        set
        {
            System.Windows.Forms.Form form;
            this.mHasSecurity = value;
            if (this.mHasSecurity)
            {
                this.BackColor = GlobalConstants.BackColorForControlsWithSecurity;
                this.ForeColor = GlobalConstants.ForeColorForControlsWithSecurity;
                // Marking the control forces it enabled. Clearing the flag does not disable it
                // again.
                this.Enabled = true;
            }
            else
            {
                // Like HasChangeHistory, colours are only restored once the control is on a form.
                form = this.FindForm();
                if (form != null)
                {
                    this.BackColor = this.Parent.BackColor;
                    this.ForeColor = System.Drawing.SystemColors.WindowText;
                }
            }
        }
    }
    
}
}
