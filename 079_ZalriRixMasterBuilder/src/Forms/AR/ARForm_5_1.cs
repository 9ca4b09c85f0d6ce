namespace ZalriRix.MasterBuilder.Forms.AR
{
	#region Using Directives

	using System.Drawing.Printing;
	using System.Windows.Forms;
	using NorveTor.SQL;
	using NorveTor.SQL.Exceptions;
	using ZalriRix.ElnetiaLoader;
	using ZalriRix.DataAccess;
	using ZalriRix.DataAccess.Archiving;
	using ZalriRix.DataAccess.CodePort;
	using ZalriRix.DataAccess.SageData;
	using ZalriRix.DataAccess.SoftwareInfo;
	using ZalriRix.DataAccess.Support;
	using ZalriRix.DateUtilities;
	using ZalriRix.ErrorHandling;
	using ZalriRix.HelpViewer;
	using ZalriRix.LicensingHelper.Proxy;
	using ZalriRix.Messaging;
	using ZalriRix.MasterBuilder.AppInit;
	using ZalriRix.MasterBuilder.CheckServices;
	using ZalriRix.MasterBuilder.CodePort;
	using ZalriRix.MasterBuilder.CodePort.Controls;
	using ZalriRix.MasterBuilder.Data;
	using ZalriRix.MasterBuilder.Forms.Common;
	using ZalriRix.MasterBuilder.GridStyle;
	using ZalriRix.MasterBuilder.MasterBuilderRegistry;
	using ZalriRix.MasterBuilder.Properties;
	using ZalriRix.MasterBuilder.SecurityComponents;
	using ZalriRix.MasterBuilder.SupportTicket;
	using ZalriRix.MasterBuilder.UIManagement;
	using ZalriRix.MasterBuilder.UserMessages;
	using ZalriRix.MasterBuilder.UserSetup;
	using ZalriRix.SDS;
	using ZalriRix.StringUtilities;
	#endregion Using Directives
}
