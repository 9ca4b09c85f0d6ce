/*
 * Dialog for choosing a filing type, country, tax form and AUF file, opening on the form and AUF
 * path saved in Settings. Forms come from a Forms.txt table; FormsToDisplay fills the form list
 * for one state code ("FE" for federal), and selecting a form sets the bound FormDescription and
 * FormName properties. The federal and state radio handlers switch which list is shown. Callers
 * read the choices through getResults once the dialog closes.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ErrorReport
{
    /// <summary>
    /// Interaction logic for CountrySelector.xaml
    /// </summary>
    public partial class CountrySelector : Window
    {
        public string FormDescription
        {
            get { return (string)GetValue(FormDescriptionProperty); }
            set { SetValue(FormDescriptionProperty, value); }
        }

        public static readonly DependencyProperty FormDescriptionProperty =
            DependencyProperty.Register("FormDescription", typeof(string), typeof(CountrySelector), new PropertyMetadata(""));

        public string FormName
        {
            get { return (string)GetValue(FormNameProperty); }
            set { SetValue(FormNameProperty, value); }
        }

        public static readonly DependencyProperty FormNameProperty =
            DependencyProperty.Register("FormName", typeof(string), typeof(CountrySelector), new PropertyMetadata(""));

        /// <summary>
        /// One entry per Forms.txt line, filled once by LoadFormsTxt and used by every later query.
        /// </summary>
        private List<FileData> FormsTxt = new List<FileData>();
        private System.Collections.ObjectModel.ObservableCollection<string> DisplayList = new System.Collections.ObjectModel.ObservableCollection<string>();
        private System.Collections.ObjectModel.ObservableCollection<string> States = new System.Collections.ObjectModel.ObservableCollection<string>();

        public CountrySelector()
        {
            LoadFormsTxt();
            InitializeComponent();
            this.DataContext = this;
            string form = Settings.FormName;
            // Every state code except "FE", deduplicated and kept in file order, backs the state
            // list, which stays disabled until the state option is checked.
            States = new System.Collections.ObjectModel.ObservableCollection<string>(FormsTxt.Where(f => f.State != "FE").Select(f => f.State).Distinct());
            StateList.ItemsSource = States;
            StateList.IsEnabled = false;
            if (form == "")
            {
                FormsToDisplay("FE");
            }
            else
            {
                // Settings.FormName must match at most one FormName in Forms.txt; a saved name
                // that is no longer listed opens on the federal list.
                FileData fd = FormsTxt.Where(f => f.FormName == form).SingleOrDefault();
                FormsToDisplay(fd?.State ?? "FE");
                if (fd != null)
                    FormSelection.SelectedItem = fd.DisplayName;
            }
            AufPath.Text = Settings.OriginalAufFilePath;
            return;
        }

        /// <summary>
        /// Keys are fixed: FilingType and Country come from the combo box text, FormName from the
        /// last selected form, and AUF from the path box.
        /// </summary>
        public Dictionary<string, string> getResults()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            result.Add("FilingType", cmbFilingType.Text);
            result.Add("Country", cmbCountry.Text);
            result.Add("FormName", FormName);
            result.Add("AUF", AufPath.Text);

            return result;
        }
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {

            // An empty filing type gives a false result. Setting DialogResult closes a window
            // opened with ShowDialog.
            if (cmbFilingType.Text != "")
            {
                DialogResult = true;
            }
            else
            {

                DialogResult = false;
            }
        }

        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog d = new OpenFileDialog();
            d.Filter = "AUF File| *.Auf";
            d.Title = "Select AUF File";
            var result=d.ShowDialog();
            if (result == true)
            {
                AufPath.Text = d.FileName;
            }
        }

        private void LoadFormsTxt()
        {
            FormsTxt.Clear();
            // The path is relative, so Forms.txt is looked up in the process's current directory.
            // Every line must have at least nine tab-separated fields, or the constructor throws.
            foreach (string line in File.ReadLines("Forms.txt"))
            {
                FileData fd = new FileData();
                var fields = line.Split('\t');
                fd.FormName = fields[0];
                fd.DisplayName = fields[1];
                fd.State = fields[2];
                fd.FormType = fields[3];
                fd.ModifyDate = fields[4];
                fd.PaymentForm = fields[5];
                fd.ReportPeriod = fields[6];
                fd.DataBreakout = fields[7];
                fd.Description = fields[8];
                FormsTxt.Add(fd);
            }
            return;
        }

        private void FormsToDisplay(string State)
        {
            // Forms are sorted by display name. Selecting index 0 raises
            // FormSelection_SelectionChanged, which updates FormDescription and FormName. An empty
            // list leaves nothing selected.
            DisplayList = new System.Collections.ObjectModel.ObservableCollection<string>(FormsTxt.Where(f => f.State == State).OrderBy(f => f.DisplayName).Select(f => f.DisplayName));

            FormSelection.ItemsSource = DisplayList;
            FormSelection.SelectedIndex = 0;
            return;
        }

        private void StateIsChecked_Checked(object sender, RoutedEventArgs e)
        {
            StateList.IsEnabled = true;
            // If no state is selected yet, the first one is selected and the form list is not
            // refreshed here. Otherwise the forms for the selected state are shown.
            var result = StateList.SelectedItem?.ToString();
            if (String.IsNullOrEmpty(result))
                StateList.SelectedIndex = 0;
            else
                FormsToDisplay(result);

            return;
        }

        private void FedIsChecked_Checked(object sender, RoutedEventArgs e)
        {
            // The Checked event can fire while InitializeComponent is still loading the XAML. The
            // handler returns until then, and the constructor shows the federal list itself.
            if (!this.IsInitialized)
                return;
            StateList.IsEnabled = false;
            FormsToDisplay("FE");
            return;
        }

        private void FormSelection_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (FormSelection.SelectedItem != null)
            {
                string DisplayName = FormSelection.SelectedItem.ToString();
                // Display names must be unique across Forms.txt: two matches make SingleOrDefault
                // throw.
                FileData fm = FormsTxt.Where(t => t.DisplayName == DisplayName).SingleOrDefault();
                FormDescription = fm.Description;
                FormName = fm.FormName;
            }
            return;
        }

        private void CmbFilingType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // The casts require the filing-type items to be ComboBoxItem instances with string
            // content.
            ComboBoxItem cbItem = (ComboBoxItem)cb.SelectedItem;
            string item = (string)cbItem.Content;
            // Choosing "New" enables the AUF, federal/state and form rows and disables the country
            // row. Any other type does the reverse.
            if (item == "New")
            {
                rowAufSelection.IsEnabled = true;
                rowFedState.IsEnabled = true;
                rowFormSelection.IsEnabled = true;
                rowCountry.IsEnabled = false;
            }
            else
            {
                rowAufSelection.IsEnabled = false;
                rowFedState.IsEnabled = false;
                rowFormSelection.IsEnabled = false;
                rowCountry.IsEnabled = true;
            }
            return;
        }
    }
}
