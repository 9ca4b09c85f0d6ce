/*
 * Dialog for choosing a vendor code from a combo box. It shows a built-in list sorted in the
 * constructor unless VendorList replaces it. OK sets DialogResult, and getVendorCode then returns
 * the combo box text.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace ErrorReport
{
    /// <summary>
    /// Interaction logic for VendorCodeSeletor.xaml
    /// </summary>
    public partial class VendorCodeSeletor : Window
    {
        string[] vendorsList = { "STL032", "SUM043", "SUR041", "SYN053", "VST060", "ABR036","ACB039","ACM038","ACP040","ACW028",
                          "AFG052","AGR025","AGS004","AIP030","AKM011","APO042","ASY003","ATX000","BBD019","BGT048",
                          "BIS049","BWG024","CGR002","CHT014","CYM012","DED006","EBS033","FMB054","FUN055","GPD001",
                          "MAS026","MCC050","MIP007","MYW017","OSA020","OST021","PDI051","PTW008","QBW005","RHS056",
                          "RWS009","SCW044","SDW046", "SFH057", "SIP037","SLM023","SMB029","SNP031","STA034","STC035"};


        public VendorCodeSeletor()
        {
            InitializeComponent();
            // Array.Sort reorders vendorsList in place, so the codes appear sorted in the combo
            // box.
            Array.Sort(vendorsList);
            cmbVendorCode.ItemsSource = vendorsList;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {

        }

        public string getVendorCode()
        {
            return cmbVendorCode.Text;
        }

        /// <summary>
        /// An array of one code or none leaves the current list in place. A null array throws when
        /// Length is read.
        /// </summary>
        public void VendorList(string[] vendors)
        {
            if (vendors.Length > 1)
            {
                cmbVendorCode.ItemsSource = vendors;
            }
        }
    }
}
