/*
 * Fills the form's indexed control collections by placing each separately named control at its
 * numeric slot, so later code can reach a control by its index. Each Initialize method writes into
 * an existing collection, so that collection must already be created before the method runs.
 */
using static ZalriRix.BusinessLogic.Payroll;
using ZalriRix.BusinessObjects.Contracts;
using ZalriRix.BusinessObjects.Equipment;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CommonUtilities;
using ZalriRix.MasterBuilder.CommonUtilities.Payroll;
using static ZalriRix.MasterBuilder.ProductHelp;
using ZalriRix.MasterBuilder.SecurityProxyDomain;
using ZalriRix.MasterBuilder.SharedBetweenClientAndServer;
using ZalriRix.MasterBuilder.SharedWithWebApi;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UIManagement.FileMaintenance.MasterView;

namespace ZalriRix.MasterBuilder.Forms.Payroll {
  internal partial class Frm5_2_3 : VbxForm {
    private void InitializeLabel1() {
      Label1[4] = _Label1_4;
      Label1[3] = _Label1_3;
      Label1[2] = _Label1_2;
      Label1[1] = _Label1_1;
      Label1[0] = _Label1_0;
    }

    /// <summary>
    /// Fills slots 7 down to 1 only, so this method never writes slot 0.
    /// </summary>
    private void InitializeText1() {
      Text1[7] = _Text1_7;
      Text1[6] = _Text1_6;
      Text1[5] = _Text1_5;
      Text1[4] = _Text1_4;
      Text1[3] = _Text1_3;
      Text1[2] = _Text1_2;
      Text1[1] = _Text1_1;
    }

    private void InitializeBtn_Wnd() {
      Btn_Wnd[0] = _Btn_Wnd_0;
    }

    /// <summary>
    /// Fills slots 2 and 1 only.
    /// </summary>
    private void InitializeTrial() {
      Trial[2] = _Trial_2;
      Trial[1] = _Trial_1;
    }

    /// <summary>
    /// Without explicit values, Employee is 0 and Employer is 1.
    /// </summary>
    private enum PaidBy {
      Employee,
      Employer
    }
  }
}
