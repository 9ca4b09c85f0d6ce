/*
 * Holds static defaults for the main menu form: remembered connection values, the company-list
 * window size, one shared CDIntfEx instance and a flag.
 */
using ZalriRix.MasterBuilder.Core.Common;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Interfaces;
using ZalriRix.MasterBuilder.Forms.CashManagement;
using ZalriRix.MasterBuilder.Forms.FinancialReports;
using ZalriRix.MasterBuilder.Forms.CustomerManagement;
using ZalriRix.MasterBuilder.Forms.EmployeeManagement;
using ZalriRix.MasterBuilder.Forms.InventoryManagement;
using ZalriRix.MasterBuilder.Forms.JobCosting;
using ZalriRix.MasterBuilder.Forms.PayrollManagement;
using ZalriRix.MasterBuilder.Forms.VendorManagement;
using ZalriRix.MasterBuilder.Forms.Payroll.ServicePackage.PayrollTax;
using ZalriRix.SMBN100.PayrollTaxEngine;
using System.Windows.Forms;
using PelraRo.Licensing.Proxy;
using PelraRo.Licensing.Interfaces;
using PelraRo.Entitlement.Interfaces;
using CDIntfEx;
using ZalriRix.SMBN100.InProductMessaging;
using ZalriRix.MasterBuilder.Forms.ExpansionModules;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	internal partial class MBMainMenu : VbxForm
	{		
		#region "Fields"

		/// <summary>
		/// Static, so one value is shared by every MBMainMenu instance for the life of the process;
		/// the strings start empty, not null.
		/// </summary>
		public static string ConnectToServer_LastServerName = string.Empty;
		public static string ConnectToServer_PreviousServer1 = string.Empty;
		public static string ConnectToServer_PreviousServer2 = string.Empty;
		public static string ConnectToServer_PreviousServer3 = string.Empty;
		public static string ConnectToServer_PreviousServer4 = string.Empty;
		public static string ConnectToServer_PreviousServer5 = string.Empty;
		public static string ConnectToServer_LastLoginName = string.Empty;
		/// <summary>
		/// Starts at zero, as do both window sizes below.
		/// </summary>
		public static int ConnectToServer_AuthenticationMode = 0;
		public static int CompanyList_WindowHeight = 0;
		public static int CompanyList_WindowWidth = 0;
		/// <summary>
		/// Built during MBMainMenu's static initialisation; if this constructor throws, the type
		/// fails with TypeInitializationException and the form cannot be used.
		/// </summary>
		private static CDIntfEx.CDIntfEx _PDFPrinter = new CDIntfEx.CDIntfEx();
		/// <summary>
		/// Defaults to true; being private, only code in this class can change it.
		/// </summary>
		private static bool IsIpmEnabled = true;
		#endregion

	}
}
