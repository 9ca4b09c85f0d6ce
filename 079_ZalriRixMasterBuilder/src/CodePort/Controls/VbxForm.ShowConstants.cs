namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public partial class VbxForm
    {
        /// <summary>How FormManager.Frm_Shw_Frm shows a form: 0 modeless, 1 modal.</summary>
        public enum FormShowConstants
        {
            Modeless = 0,
            Modal = 1,
            vbModeless = Modeless,
            vbModal = Modal
        }
    }
}
