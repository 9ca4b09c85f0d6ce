using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bratalin.Calvitro.Cloud.Website;

namespace CalvitroEnroll
{
    /// <summary>
    /// How one control of a page is handled: how its text is formatted when it is left, how its
    /// value is checked (the handler throws with the message when it is wrong) and which
    /// enrollment value it shows and fills ("" for none).
    /// </summary>
    public class ControlInfo
    {
        public ControlInfo(Func<string, string> formatHandler, Action<string> validationHandler, string enrollmentValueName)
        {
            FormatHandler = formatHandler;
            ValidationHandler = validationHandler;
            EnrollmentValueName = enrollmentValueName;
        }

        public Func<string, string> FormatHandler { get; private set; }
        public Action<string> ValidationHandler { get; private set; }
        public string EnrollmentValueName { get; private set; }
    }

    /// <summary>
    /// The errors found in one control of a page.
    /// </summary>
    public class ControlErrors
    {
        public ControlErrors(string controlName)
        {
            ControlName = controlName;
            Errors = new List<string>();
        }

        public string ControlName { get; private set; }
        public List<string> Errors { get; private set; }
    }

    /// <summary>
    /// Binds a wizard page's controls (found by Name) to the enrollment values: shows the values
    /// read from the input file, formats what is typed when a control is left, checks the page and
    /// collects its values. Each page's behavior names its controls in SetUpControlInfos.
    /// </summary>
    public abstract class BehaviorBase : EnrollmentDataFormatter
    {
        protected Dictionary<string, ControlInfo> m_controlInfos;
        private Control m_page;

        protected abstract void SetUpControlInfos(out Dictionary<string, ControlInfo> controlInfos);

        protected virtual void AddSpecialHandlers() { }

        public void Attach(Control page, Dictionary<string, string> enrollmentValues)
        {
            m_page = page;
            SetUpControlInfos(out m_controlInfos);
            foreach (var keyValue in m_controlInfos)
            {
                Control control = FindControl<Control>(keyValue.Key);
                string value;
                if (keyValue.Value.EnrollmentValueName != "" && enrollmentValues.TryGetValue(keyValue.Value.EnrollmentValueName, out value))
                    SetControlValue(control, value);
                var formatHandler = keyValue.Value.FormatHandler;
                if (formatHandler != null && control is TextBox)
                    control.Leave += (sender, e) => control.Text = formatHandler(control.Text);
            }
            AddSpecialHandlers();
        }

        /// <summary>
        /// Formats every control, then returns the errors of the page (none when it may be left).
        /// </summary>
        public List<ControlErrors> Validate()
        {
            foreach (var keyValue in m_controlInfos.Where(k => k.Value.FormatHandler != null))
            {
                TextBox textBox = FindControl<Control>(keyValue.Key) as TextBox;
                if (textBox != null) textBox.Text = keyValue.Value.FormatHandler(textBox.Text);
            }
            var errors = new List<ControlErrors>();
            ValidateInternal(errors);
            return errors;
        }

        /// <summary>
        /// Puts the page's values under their enrollment value names.
        /// </summary>
        public void CollectValues(Dictionary<string, string> enrollmentValues)
        {
            foreach (var keyValue in m_controlInfos.Where(k => k.Value.EnrollmentValueName != ""))
                enrollmentValues[keyValue.Value.EnrollmentValueName] = GetControlValue(keyValue.Key);
        }

        protected virtual void ValidateInternal(List<ControlErrors> errors)
        {
            foreach (var keyValue in m_controlInfos)
            {
                if (keyValue.Value.ValidationHandler == null) continue;
                AddError(keyValue.Key, errors, () => ValidateValue(keyValue.Key, keyValue.Value.ValidationHandler));
            }
        }

        /// <summary>
        /// Runs a check; the message of what it throws becomes an error of the control.
        /// </summary>
        protected void AddError(string controlName, List<ControlErrors> errors, Action check)
        {
            try
            {
                check();
            }
            catch (Exception ex)
            {
                var controlErrors = errors.FirstOrDefault(e => e.ControlName == controlName);
                if (controlErrors == null)
                {
                    controlErrors = new ControlErrors(controlName);
                    errors.Add(controlErrors);
                }
                controlErrors.Errors.Add(ex.Message);
            }
        }

        protected void ValidateValue(string controlName, Action<string> validationHandler)
        {
            validationHandler(GetControlValue(controlName));
        }

        protected T FindControl<T>(string name) where T : Control
        {
            return m_page.Controls.Find(name, true).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A check box gives "Y" or "N"; other controls their trimmed text.
        /// </summary>
        protected string GetControlValue(string name)
        {
            Control control = FindControl<Control>(name);
            CheckBox checkBox = control as CheckBox;
            if (checkBox != null) return checkBox.Checked ? "Y" : "N";
            return control == null ? "" : control.Text.Trim();
        }

        private static void SetControlValue(Control control, string value)
        {
            CheckBox checkBox = control as CheckBox;
            if (checkBox != null) checkBox.Checked = value == "Y";
            else if (control != null) control.Text = value;
        }
    }
}
