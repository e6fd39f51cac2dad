/*
 * Holds a piece's image together with its board square as file and rank integers, with no range
 * check on either coordinate.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ChessSpider
{
    partial class FilterGamesForm
    {
        public class ChessPiece
        {
            public Image Image { get; set; }
            public int File { get; set; }
            public int Rank { get; set; }

            public ChessPiece(Image image, int file, int rank)
            {
                Image = image;
                File = file;
                Rank = rank;
            }
        }

    }
}
