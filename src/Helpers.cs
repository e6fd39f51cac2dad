using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ChessSpider
{
    /// <summary>
    /// Move lists and notation for display, board pictures, counts and the ECO codes.
    /// </summary>
    public static class Helpers
    {
        private static readonly Regex MoveToken = new Regex(@"^(?:[PNBRQK]?[a-h]?[1-8]?x?[a-h][1-8](?:=?[NBRQ])?|O-O(?:-O)?|0-0(?:-0)?|Z0)[+#]?$");

        /// <summary>
        /// The Images folder beside the exe.
        /// </summary>
        public static string GenericImagesFolder { get; } = Path.Combine(AppContext.BaseDirectory, "Images");

        /// <summary>
        /// The ECO codes A00 to E99.
        /// </summary>
        public static string[] ECOList { get; } = (from letter in "ABCDE" from number in Enumerable.Range(0, 100) select $"{letter}{number:00}").ToArray();

        /// <summary>
        /// The moves alone, one token per ply separated by single spaces: comments, NAGs, move
        /// numbers, glyphs and the result are dropped; a variation's '(' stays on its first move
        /// and its ')' on its last, so "e4 (1. d4 {Queen's pawn}) e5" gives "e4 (d4) e5".
        /// </summary>
        public static string ModifyPGNmoves(string notation)
        {
            var tokens = new List<string>();
            int openBrackets = 0;
            var word = new StringBuilder();
            for (int i = 0; i <= notation.Length; i++)
            {
                char c = i < notation.Length ? notation[i] : ' ';
                if (!char.IsWhiteSpace(c) && "{}();".IndexOf(c) == -1)
                {
                    word.Append(c);
                    continue;
                }
                if (word.Length > 0)
                {
                    string move = Regex.Replace(word.ToString(), @"^\d+\.+", "");
                    int nag = move.IndexOf('$');
                    if (nag != -1) move = move.Substring(0, nag);
                    move = move.TrimEnd('!', '?');
                    if (MoveToken.IsMatch(move))
                    {
                        tokens.Add(new string('(', openBrackets) + move);
                        openBrackets = 0;
                    }
                    word.Clear();
                }
                if (c == '{' || c == ';')
                {
                    int end = notation.IndexOf(c == '{' ? '}' : '\n', i + 1);
                    i = end == -1 ? notation.Length : end;
                }
                else if (c == '(')
                {
                    openBrackets++;
                }
                else if (c == ')')
                {
                    if (openBrackets > 0) openBrackets--;
                    else if (tokens.Count > 0) tokens[tokens.Count - 1] += ")";
                }
            }
            return string.Join(" ", tokens);
        }

        /// <summary>
        /// The notation for GameForm.BuildNotationLinks with comments, NAGs and move numbers kept,
        /// spaced so that comments and NAGs stand apart from the moves: the moves
        /// BuildNotationLinks counts are then the tokens of ModifyPGNmoves. A ';' comment becomes
        /// a {} comment.
        /// </summary>
        public static string ModifyPGNmovesForDisplay(string notation)
        {
            var sb = new StringBuilder();
            bool inComment = false, lineComment = false;
            for (int i = 0; i < notation.Length; i++)
            {
                char c = notation[i];
                if (lineComment && (c == '\n' || c == '\r'))
                {
                    sb.Append("} ");
                    lineComment = inComment = false;
                }
                else if (!inComment && (c == '{' || c == ';'))
                {
                    sb.Append(" {");
                    inComment = true;
                    lineComment = c == ';';
                }
                else if (inComment && !lineComment && c == '}')
                {
                    // "})" stays together: BuildNotationLinks closes the variation after the comment.
                    sb.Append(i + 1 < notation.Length && notation[i + 1] == ')' ? "}" : "} ");
                    inComment = false;
                }
                else
                {
                    sb.Append(!inComment && c == '$' ? " $" : c.ToString());
                }
            }
            if (lineComment) sb.Append('}');
            return Regex.Replace(sb.ToString(), @"\s+", " ").Trim();
        }

        /// <summary>
        /// The token without brackets and glyphs, with castling written with zeros and a
        /// promotion without '=' put in the form that isMove in BuildNotationLinks knows: "(0-0!"
        /// gives "O-O".
        /// </summary>
        public static string CleanPgnMove(string token)
        {
            string move = token.Replace("(", "").Replace(")", "").TrimEnd('!', '?');
            move = move.Replace("0-0-0", "O-O-O").Replace("0-0", "O-O");
            return Regex.Replace(move, @"([a-h][1-8])([NBRQ])([+#]?)$", "$1=$2$3");
        }

        /// <summary>
        /// The number of ')' at the end of the token.
        /// </summary>
        public static int CountClosingBrackets(string token)
        {
            return token.Length - token.TrimEnd(')').Length;
        }

        public static string ReplaceLastOccurrenceIgnoreCase(string source, string find, string replace)
        {
            int index = source.LastIndexOf(find, StringComparison.OrdinalIgnoreCase);
            if (index == -1) return source;
            return source.Substring(0, index) + replace + source.Substring(index + find.Length);
        }

        /// <summary>
        /// "1 position", "3 positions".
        /// </summary>
        public static string GetPositionsCount(this int count)
        {
            return count == 1 ? "1 position" : $"{count} positions";
        }

        /// <summary>
        /// A 200×200 picture of the board with rank 8 at the top, or, flipped, rank 1 at the top and
        /// the h-file on the left.
        /// </summary>
        public static Bitmap GetImage(this byte[] position, bool flipped)
        {
            var bitmap = new Bitmap(200, 200);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                using (Image board = Image.FromFile(Path.Combine(GenericImagesFolder, "Board25.png")))
                {
                    g.DrawImage(board, 0, 0, 200, 200);
                }
                for (int square = 0; square < 64; square++)
                {
                    if (position[square] == 0) continue;
                    int x = flipped ? 7 - square % 8 : square % 8;
                    int y = flipped ? square / 8 : 7 - square / 8;
                    using (Image piece = Image.FromFile(Path.Combine(PositionParser.PieceImageFolder, PositionParser.PieceImageName[position[square] - 1])))
                    {
                        g.DrawImage(piece, x * 25, y * 25, 25, 25);
                    }
                }
            }
            return bitmap;
        }
    }
}
