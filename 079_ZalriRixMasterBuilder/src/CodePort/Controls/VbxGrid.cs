namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Values of MBGrid.CursorDirection: where the Enter key moves the cursor.
    /// </summary>
    public static class VbxGrid
    {
        public static class CursorMovementDirection
        {
            public const int VbxDirectionRight = 0;
            public const int VbxDirectionDown = 1;
        }
    }

    public static class VbxGridCursorDirection
    {
        public const int vbCaretRight = 0;
        public const int vbCaretDown = 1;
    }
}
