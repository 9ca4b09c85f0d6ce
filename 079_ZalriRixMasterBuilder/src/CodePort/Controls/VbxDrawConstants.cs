namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// VB values for the DrawMode property of VbxPanel and VbxPictureBox (vbCopyPen draws in the
    /// pen colour).
    /// </summary>
    public class DrawModeConstants
    {
        protected DrawModeConstants() { }
        public const int vbBlackness = 1;
        public const int vbCopyPen = 13;
        public const int vbWhiteness = 16;
    }

    /// <summary>
    /// VB values for the DrawStyle property, in the order GetDashStyle maps them: solid, dash, dot,
    /// dash-dot, dash-dot-dot.
    /// </summary>
    public class DrawStyleConstants
    {
        protected DrawStyleConstants() { }
        public const int vbSolid = 0;
        public const int Solid = vbSolid;
        public const int vbDash = 1;
        public const int vbDot = 2;
        public const int vbDashDot = 3;
        public const int vbDashDotDot = 4;
        public const int vbInvisible = 5;
        public const int vbInsideSolid = 6;
    }

    /// <summary>
    /// VB values for the FillStyle property: 0 fills solid, 1 leaves the inside transparent.
    /// </summary>
    public class FillStyleConstants
    {
        protected FillStyleConstants() { }
        public const int vbFSSolid = 0;
        public const int Solid = vbFSSolid;
        public const int vbFSTransparent = 1;
    }

    public partial class VbxPanel
    {
        public class DrawModeConstants : Controls.DrawModeConstants { }
        public class DrawStyleConstants : Controls.DrawStyleConstants { }
        public class FillStyleConstants : Controls.FillStyleConstants { }
    }

    public partial class VbxPictureBox
    {
        public class DrawModeConstants : Controls.DrawModeConstants { }
        public class DrawStyleConstants : Controls.DrawStyleConstants { }
        public class FillStyleConstants : Controls.FillStyleConstants { }
    }
}
