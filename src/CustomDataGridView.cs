/*
 * A DataGridView that makes its protected vertical and horizontal scroll bars readable through
 * public read-only properties.
 */
using System.Windows.Forms;

namespace ChessSpider
{
    public class CustomDataGridView : DataGridView
    {
        // Expose the VerticalScrollBar
        public ScrollBar VerticalScrollBarExposed { get => VerticalScrollBar; }

        // Expose the HorizontalScrollBar
        public ScrollBar HorizontalScrollBarExposed { get => HorizontalScrollBar; }
    }
}
