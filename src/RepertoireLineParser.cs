using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace ChessSpider
{
    /// <summary>
    /// Reads repertoire files: each line is a line of moves played from the initial position, or a
    /// FEN piece placement as Repertoire saves it.
    /// </summary>
    public class RepertoireLineParser
    {
        public static List<string> WhiteRepertoireLines { get; set; } = [];
        public static List<string> BlackRepertoireLines { get; set; } = [];
        /// <summary>
        /// Every position of the last file read for each colour; the lists handed out are copies
        /// that the caller may shrink.
        /// </summary>
        public static List<byte[]> AllWhitePositions { get; set; } = [];
        public static List<byte[]> AllBlackPositions { get; set; } = [];
        /// <summary>
        /// The most plies in any parsed line.
        /// </summary>
        public static int MaxRepertoireLinePly { get; set; }

        /// <summary>
        /// positions is null when the file can't be read or a line can't be played; the static
        /// lists then keep what they held.
        /// </summary>
        public void GetWhitePositions(string file, out List<byte[]> positions)
        {
            positions = ReadPositions(file, out List<string> lines);
            if (positions == null) return;
            WhiteRepertoireLines = lines;
            AllWhitePositions = positions;
            positions = new List<byte[]>(positions);
        }

        public void GetBlackPositions(string file, out List<byte[]> positions)
        {
            positions = ReadPositions(file, out List<string> lines);
            if (positions == null) return;
            BlackRepertoireLines = lines;
            AllBlackPositions = positions;
            positions = new List<byte[]>(positions);
        }

        /// <summary>
        /// Reads the lines as ManageRepertoire does: blank lines skipped, move numbers and '+'
        /// taken out.
        /// </summary>
        private static List<byte[]> ReadPositions(string file, out List<string> lines)
        {
            lines = [];
            try
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    if (!string.IsNullOrEmpty(line)) lines.Add(Regex.Replace(line, @"([0-9]+\.\s?)", "").Replace("+", ""));
                }
            }
            catch (Exception)
            {
                return null;
            }
            return ParseGamePositions(lines);
        }

        /// <summary>
        /// One position per line, in order; null when a line can't be played or read as FEN.
        /// </summary>
        public static List<byte[]> ParseGamePositions(List<string> lines)
        {
            var positions = new List<byte[]>();
            foreach (string line in lines)
            {
                byte[] position;
                if (line.Contains("/"))
                {
                    position = FEN.GetPositionFromFEN(line.Trim());
                    if (position == null) return null;
                }
                else
                {
                    var parser = new PositionParser();
                    parser.InitPositionInfo(PositionParser.initialPosition, ref parser.LastPosition, ref parser.ParentPosition, ref parser.posStack, (byte)Side.white);
                    position = (byte[])PositionParser.initialPosition.Clone();
                    string[] moves = Helpers.ModifyPGNmoves(line).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    bool error = false;
                    byte[] piecesCount = new byte[12];
                    int from = 0, to = 0;
                    var stack = new Stack<byte[]>();
                    foreach (string move in moves)
                    {
                        position = parser.GetCurrentPosition(move, ref error, ref piecesCount, null, ref from, ref to, ref stack, false).Position;
                        if (error) return null;
                    }
                    MaxRepertoireLinePly = Math.Max(MaxRepertoireLinePly, moves.Length);
                }
                positions.Add(position);
            }
            return positions;
        }
    }
}
