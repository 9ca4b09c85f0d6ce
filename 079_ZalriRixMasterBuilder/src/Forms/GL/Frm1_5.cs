/*
 * Declares the state fields of the Frm1_5 form, which derives from VbxForm and is the second half
 * of the partial class whose designer half holds its tooltip and menu separators.
 */
using System.Diagnostics;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.SecurityManager;
using ZalriRix.MasterBuilder.DataCommon;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Forms.Common;
using Sage.CA.BusinessBridge.ComponentIntegrator;
using ZalriRix.BusinessObjects.Common;
using ZalriRix.BusObjStm.ApplicationServices;
using ZalriRix.BusObjStm.ApplicationServices.DTOs;
using MasterBuilderControls.MasterDetail;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	// Reconcile Bank Activity
	internal partial class Frm1_5 : VbxForm
	{
		/// <summary>
		/// These integer fields start at zero.
		/// </summary>
		private int Changes = 0;
		private decimal TtlRec;
		private decimal TtlRecDte;
		private int AdjTtlRec;
		private int FrmSave = 0;
		private int GrdChg = 0;
		int LstFcs = 0;

		/// <summary>
		/// Stays null until it is assigned, so reads before then see null rather than an empty
		/// list.
		/// </summary>
		System.Collections.Generic.List<ZalriRix.BusinessObjects.GL.BankFeedsTransaction> bankFeedsTransactions = null;
        private decimal bankRecRecord = 0;

    }
}
