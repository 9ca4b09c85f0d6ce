/*
 * Dialog that collects a vendor key as text: OK sets DialogResult to true, and the caller then
 * reads the entry through getVendorKey.
 */
using System.Windows;
using System.Windows.Controls;

namespace ErrorReport
{
    /// <summary>
    /// Interaction logic for VendorKeyEntry.xaml
    /// </summary>
    public partial class VendorKeyEntry : Window
    {
        public VendorKeyEntry()
        {
            InitializeComponent();
        }
        public string getVendorKey()
        {
            return txtVendorKey.Text;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
