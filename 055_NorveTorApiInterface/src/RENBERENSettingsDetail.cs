/*
 * Keeps one user's preferences: default and last-selected list choices, the selected connection
 * fields, and the saved positions of named forms. RENBERENSettingsHeader holds one of these per
 * user name. Form positions are reached through AddFormPosition and TryGetFormPosition, which
 * match form names without regard to case. Every value is a public read/write property so
 * XmlSerializer can round-trip it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NorveTor.ApiInterface
{
    [Serializable]
    public class RENBERENSettingsDetail
    {
        private int _defaultClientStatus;
        private int _defaultJobStatus;

        private string _selectedDrive;
        private string _selectedCompany;
        private string _selectedUserName;
        private string _selectedPassword;

        /// <summary>
        /// -1 marks "nothing chosen yet" for each last-selected value. This is distinct from the 0
        /// that the two Default fields start with.
        /// </summary>
        private int _lastSelectedClientStatus = -1;
        private int _lastSelectedLeadSource = -1;
        private int _lastSelectedSalesperson = -1;
        private int _lastSelectedJobType = -1;
        private int _lastSelectedJobStatus = -1;
        private int _lastSelectedVendorType = -1;
        /// <summary>
        /// Starts as an empty string rather than null, so name lookups compare against "" until a
        /// user name is assigned.
        /// </summary>
        private string _userName = String.Empty;
        private List<RENBERENFormPosition> _formPositions = new List<RENBERENFormPosition>();

        [XmlElement]
        public string UserName
        {
            get
            { return _userName; }
            set { _userName = value; }
        }

        [XmlElement]
        public int DefaultClientStatus
        {
            get
            { return _defaultClientStatus; }
            set { _defaultClientStatus = value; }
        }

        [XmlElement]
        public int DefaultJobStatus
        {
            get
            { return _defaultJobStatus; }
            set { _defaultJobStatus = value; }
        }

        [XmlElement]
        public string SelectedDrive
        {
            get
            { return _selectedDrive; }
            set { _selectedDrive = value; }
        }

        [XmlElement]
        public string SelectedCompany
        {
            get
            { return _selectedCompany; }
            set { _selectedCompany = value; }
        }

        [XmlElement]
        public string SelectedUserName
        {
            get
            { return _selectedUserName; }
            set { _selectedUserName = value; }
        }

        [XmlElement]
        public string SelectedPassword
        {
            get
            { return _selectedPassword; }
            set { _selectedPassword = value; }
        }

        [XmlElement]
        public int LastSelectedClientStatus
        {
            get { return _lastSelectedClientStatus; }
            set { _lastSelectedClientStatus = value; }
        }
        [XmlElement]
        public int LastSelectedLeadSource
        {
            get { return _lastSelectedLeadSource; }
            set { _lastSelectedLeadSource = value; }
        }
        [XmlElement]
        public int LastSelectedSalesperson
        {
            get { return _lastSelectedSalesperson; }
            set { _lastSelectedSalesperson = value; }
        }
        [XmlElement]
        public int LastSelectedJobType
        {
            get { return _lastSelectedJobType; }
            set { _lastSelectedJobType = value; }
        }
        [XmlElement]
        public int LastSelectedJobStatus
        {
            get { return _lastSelectedJobStatus; }
            set { _lastSelectedJobStatus = value; }
        }
        [XmlElement]
        public int LastSelectedVendorType
        {
            get { return _lastSelectedVendorType; }
            set { _lastSelectedVendorType = value; }
        }

        /// <summary>
        /// The getter returns a fresh array copy. Changing an element's properties changes the
        /// stored position, but adding to or replacing the array has no effect. The setter copies
        /// the given array into a new list and throws ArgumentNullException for null.
        /// </summary>
        [XmlArray]
        public RENBERENFormPosition[] FormPositions
        {
            get { return _formPositions.ToArray(); }
            set { _formPositions = new List<RENBERENFormPosition>(value); }
        }

        /// <summary>
        /// Acts as an upsert keyed on FormName. The first stored entry whose name matches ignoring
        /// case is updated in place; for example, a stored "MainForm" takes the values of a new
        /// "MAINFORM". In that case the passed object is not kept. It is stored by reference only
        /// when no name matches.
        /// </summary>
        public void AddFormPosition(RENBERENFormPosition position)
        {
            foreach (RENBERENFormPosition form in _formPositions)
            {
                if (String.Compare(form.FormName, position.FormName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    form.Left = position.Left;
                    form.Top = position.Top;
                    form.Height = position.Height;
                    form.Width = position.Width;
                    return;
                }
            }
            _formPositions.Add(position);
        }

        /// <summary>
        /// Returns true with the first qualifying entry's values. When it returns false, all four
        /// outputs stay at -1.
        /// </summary>
        public bool TryGetFormPosition(string formName, out int top, out int left, out int height, out int width)
        {
            top = -1;
            left = -1;
            height = -1;
            width = -1;
            foreach (RENBERENFormPosition form in _formPositions)
            {
                // An entry whose Left or Top is negative is skipped as if absent. So a form saved
                // at left -1200 is reported as not found, and the caller keeps the form's current
                // placement.
                if (String.Compare(form.FormName, formName, StringComparison.OrdinalIgnoreCase) == 0 && form.Left >= 0 && form.Top >= 0)
                {
                    top = form.Top;
                    left = form.Left;
                    height = form.Height;
                    width = form.Width;
                    return true;
                }
            }
            return false;
        }

    }
}
