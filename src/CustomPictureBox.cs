/*
 * A PictureBox with double buffering switched on at construction to reduce flicker.
 */
using System.Windows.Forms;

namespace ChessSpider
{
    public class CustomPictureBox : PictureBox
    {
        public CustomPictureBox()
        {
            DoubleBuffered = true; // Enable double buffering
        }
    }
}
