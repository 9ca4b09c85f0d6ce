using System;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Mouse-down on a dashboard panel's title bar: where it was pressed and on which panel.
    /// </summary>
    public class PanelTitleMouseDownEventArgs : EventArgs
    {
        public PanelTitleMouseDownEventArgs(int xPosition, int yPosition, string panelGUID)
        {
            XPosition = xPosition;
            YPosition = yPosition;
            PanelGUID = panelGUID;
        }

        public int XPosition { get; private set; }
        public int YPosition { get; private set; }
        public string PanelGUID { get; private set; }
    }
}
