namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    internal partial class Frm7_4 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        #region Methods

        #region InitializeLabel1

        private void InitializeLabel1()
        {
        }

        #endregion

        #region InitializeMnu_Pop

        private void InitializeMnu_Pop()
        {
            Mnu_Pop[0] = _Mnu_Pop_0;
        }

        #endregion

        #region InitializeBtn_Gtx

        private void InitializeBtn_Gtx()
        {
            Btn_Gtx[1] = _Btn_Gtx_1;
        }

        #endregion

        #region InitializeBtn_View

        private void InitializeBtn_View()
        {
            Btn_View[1] = _Btn_View_1;
        }

        #endregion

        #region InitializeBtn_Grd

        private void InitializeBtn_Grd()
        {
            Btn_Grd[13] = _Btn_Grd_13;
            Btn_Grd[14] = _Btn_Grd_14;
            Btn_Grd[12] = _Btn_Grd_12;
        }
        #endregion

        #endregion

        #region Variables

        private static string _Yen = System.Convert.ToString("¥");

        // Menu Controls

        private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;

        // Button Controls
        System.Windows.Forms.Button _Btn_Gtx_1;
        System.Windows.Forms.Button _Btn_View_1;
        System.Windows.Forms.Button _Btn_Grd_13;
        System.Windows.Forms.Button _Btn_Grd_12;
        System.Windows.Forms.Button _Btn_Grd_14;

        #endregion

        #region Control Arrays

        // Button Control Arrays

        // Menu Control Arrays

        #endregion
    }
}
