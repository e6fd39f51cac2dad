using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ChessSpider
{
    /// <summary>
    /// Writes repertoire files: one FEN piece placement per position, which RepertoireLineParser
    /// reads back.
    /// </summary>
    public class Repertoire
    {
        private const string FENPieces = "RNBQKPrnbqkp";

        /// <summary>
        /// Replaces the file; false when it can't be written.
        /// </summary>
        public bool SaveRepertoirePositions(string file, List<byte[]> positions)
        {
            try
            {
                File.WriteAllLines(file, positions.Select(GetFENPlacement));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The reverse of FEN.GetPositionFromFEN: ranks 8 to 1, each from the a-file.
        /// </summary>
        private static string GetFENPlacement(byte[] position)
        {
            var sb = new StringBuilder();
            for (int rank = 8; rank >= 1; rank--)
            {
                int empty = 0;
                for (int file = 1; file <= 8; file++)
                {
                    byte piece = position[PositionParser.GetFlatSquare(file, rank)];
                    if (piece == 0)
                    {
                        empty++;
                        continue;
                    }
                    if (empty > 0) sb.Append(empty);
                    empty = 0;
                    sb.Append(FENPieces[piece - 1]);
                }
                if (empty > 0) sb.Append(empty);
                if (rank > 1) sb.Append('/');
            }
            return sb.ToString();
        }
    }
}
