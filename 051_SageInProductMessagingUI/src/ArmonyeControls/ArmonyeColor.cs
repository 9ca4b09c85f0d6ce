using System.Drawing;

namespace Sage.InProductMessaging.UI.ArmonyeControls
{
    /// <summary>
    /// Colours of the message UI.
    /// </summary>
    public static class ArmonyeColor
    {
        public static readonly Color DarkOrange = Color.DarkOrange;
    }
}
