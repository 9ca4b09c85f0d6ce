namespace ZalriRix.MasterBuilder.CodePort
{
    /// <summary>
    /// The Visual Basic runtime values that the ported code compares with: True is -1, False is 0,
    /// message box answers keep their VB numbers (OK 1, Cancel 2, Yes 6, No 7) and a modal show is 1.
    /// </summary>
    public static class VBConstants
    {
        public const int vbTrue = -1;
        public const int vbFalse = 0;
        public const int vbModeless = 0;
        public const int vbModal = 1;
        public const int vbShiftMask = 1;
        public const int vbCtrlMask = 2;
        public const int vbAltMask = 4;
        public const int vbOK = 1;
        public const int vbCancel = 2;
        public const int vbYes = 6;
        public const int vbNo = 7;

        public enum FormShowConstants { vbModeless = 0, vbModal = 1 }

        public enum DialogResults { vbOK = 1, vbCancel = 2, vbAbort = 3, vbRetry = 4, vbIgnore = 5, vbYes = 6, vbNo = 7 }
    }

    /// <summary>
    /// Message box styles and answers under the names VB gives them, for mbMsgBox.
    /// </summary>
    public static class Constants
    {
        public const int vbYesNo = 4;
        public const int vbQuestion = 32;
        public const int vbYes = 6;
        public const int vbNo = 7;
    }
}

namespace ZalriRix.MasterBuilder
{
    /// <summary>
    /// The VB enumerations that callers name through ZalriRix.MasterBuilder.Enums: the form show mode,
    /// the message box styles and the message box answers, with VB's numbers.
    /// </summary>
    public static class Enums
    {
        public enum _MBModalConstants { vbModeless = 0, vbModal = 1 }

        public enum _MbMsgBoxStyle2010 { vbOKOnly = 0, vbOKCancel = 1, vbYesNoCancel = 3, vbYesNo = 4 }

        public enum _MBMsgBoxResult { vbOK = 1, vbCancel = 2, vbYes = 6, vbNo = 7 }
    }
}

namespace ZalriRix.MasterBuilder.UIManagement
{
    /// <summary>
    /// Values the forms pass to and compare with FormManager: cShwVrMdl shows a form modally,
    /// cMsgBoxInfo is the information style of mbMsgBox, and dbsSave/dbsOK/dbsCancel are the
    /// answers of Frm_Ext_Msg's save prompt (Yes = save, No = leave without saving, Cancel = stay).
    /// </summary>
    public static class Constants
    {
        public const int cShwVrMdl = 1;
        public const int cMsgBoxInfo = 64;
        public const int dbsCancel = 2;
        public const int dbsSave = 6;
        public const int dbsOK = 7;
    }
}
