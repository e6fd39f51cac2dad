/*
 * Converts the piece-placement field of a FEN string into a 64-byte board array.
 * GetPositionFromFEN reads the field from the end, builds each rank backwards and flips it with
 * ReverseString. The result lists ranks in the reverse of their FEN order, with squares inside a
 * rank left to right. Each square becomes a PieceMap character or 'C', then a byte through
 * PositionParser.CharPieceMap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ChessSpider
{
    public class FEN
    {
        // Map of each piece to the overlay index
        static readonly Dictionary<string, string> PieceMap = new Dictionary<string, string>()
        {
            { "R", "0" }, { "r", "6" },
            { "N", "1" }, { "n", "7" },
            { "B", "2" }, { "b", "8" },
            { "Q", "3" }, { "q", "9" },
            { "K", "4" }, { "k", "A" },
            { "P", "5" }, { "p", "B" }
        };

        // given a FEN returns a 64-square parsed version of that FEN as numerical piece ids
        public static byte[] GetPositionFromFEN(string FEN)
        {
            // Only the text before the first space is parsed; a null FEN throws here.
            int spaceIndex = FEN.IndexOf(' ');
            if (spaceIndex != -1)
            {
                FEN = FEN.AsSpan(0, spaceIndex).ToString();
            }

            try
            {
                StringBuilder sbFullFEN = new StringBuilder();
                StringBuilder sbRow = new StringBuilder();

                int index = FEN.Length - 1;
                // we need to backwards iterate FEN
                while (index > -1)
                {
                    string piece = FEN[index].ToString();
                    // A slash ends the rank collected so far, and reversing restores its
                    // left-to-right order: "4K3" read backwards gives "CCC4CCCC", which is
                    // reversed to "CCCC4CCC".
                    if (piece == "/")
                    {
                        sbFullFEN.Append(ReverseString(sbRow.ToString()));
                        sbRow.Clear();
                        index--;
                    }
                    else
                    {
                        ushort i = 0;
                        // A digit adds that many 'C' empty-square markers; any character that is
                        // neither a digit nor a PieceMap key makes the whole result null.
                        if(ushort.TryParse(piece, out i))
                        {
                            sbRow.Append(string.Concat(Enumerable.Repeat("C", i)));
                        }
                        else if(PieceMap.ContainsKey(piece))
                        {
                            sbRow.Append(PieceMap[piece]);
                        }
                        else
                        {
                            return null;
                        }
                        index--;
                    }
                }
                // Flushes the first FEN rank, which is read last and so ends up at the end of the
                // output.
                sbFullFEN.Append(ReverseString(sbRow.ToString()));
                // Anything other than exactly 64 squares yields null, including an empty string or
                // a rank that over- or under-counts.
                if (sbFullFEN.Length == 64)
                {
                    byte[] idxArray = new byte[64];

                    for (byte i = 0; i < 64; i++)
                    {
                        idxArray[i] = PositionParser.CharPieceMap[sbFullFEN[i]];
                    }

                    return idxArray;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        static string ReverseString(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);

            for (int i = s.Length - 1; i >= 0; i--)
            {
                sb.Append(s[i]);
            }

            return sb.ToString();
        }
    }
}
