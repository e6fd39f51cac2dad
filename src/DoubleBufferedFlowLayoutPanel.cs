/*
 * A FlowLayoutPanel that paints into an off-screen buffer, entirely in WM_PAINT, to reduce flicker
 * when it redraws.
 */
using System.Windows.Forms;

namespace ChessSpider
{
    public class DoubleBufferedFlowLayoutPanel : FlowLayoutPanel
    {
        public DoubleBufferedFlowLayoutPanel()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            UpdateStyles();
        }
    }
}
