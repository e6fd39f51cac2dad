/*
 * Scans a PGN file for games that reach any of the given White or Black repertoire positions and
 * writes those games to two new PGN files. Run stores the position lists, then reads, filters and
 * scans every game, then saves the results. Games are filtered by Elo, replayed ply by ply with
 * PositionParser, and recorded at the first ply matching each colour's list, with a diagram marker
 * inserted. Output files get the input name with "_White.pgn" or "_Black.pgn". Their games are
 * ordered by the index of the matched position. Progress goes to a label and pumps the message
 * loop, so the work runs on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ChessSpider
{
    public class PositionCrawler
    {
        /// <summary>
        /// Number of games read between progress label updates.
        /// </summary>
        private const int ProgressBatchSize = 2000;

        /// <summary>
        /// Per-game piece tally, refilled before each scan and passed by reference into the parser.
        /// </summary>
        byte[] PiecesCount = new byte[12];

        /// <summary>
        /// Target positions as byte arrays. A game matches when PositionParser.ArePositionsEqual
        /// finds one of them.
        /// </summary>
        private List<byte[]> WhitePositions;

        private List<byte[]> BlackPositions;

        private Label ProgressLabel { get; set; }

        private int MinElo { get; set; }

        private EloCriteria EloCriteria { get; set; }

        private string PGNFileInput { get; set; }

        /// <summary>
        /// Set by SaveMyRepertoirePositionGames so callers can find the written files after Run
        /// returns.
        /// </summary>
        public static string PGNWhiteOutput { get; set; }

        public static string PGNBlackOutput { get; set; }

        private List<GameInfo> WhiteRepertoireGames { get; set; }

        private List<GameInfo> BlackRepertoireGames { get; set; }

        /// <summary>
        /// Index of the ply being scanned in the current game. AddRepertoireGame uses it as the cut
        /// point in the notation.
        /// </summary>
        private int currentPly { get; set; }

        public PositionCrawler (string PGNFileInput, int MinElo, Label ProgressLabel, EloCriteria eloCriteria)
        {
            this.PGNFileInput = PGNFileInput;
            this.MinElo = MinElo;
            this.ProgressLabel = ProgressLabel;
            this.EloCriteria = eloCriteria;
            WhiteRepertoireGames = new List<GameInfo> ();
            BlackRepertoireGames = new List<GameInfo> ();
        }

        /// <summary>
        /// Must be called after construction. It reads the whole input file before writing
        /// anything.
        /// </summary>
        public void Run (List<byte[]> WhitePositions, List<byte[]> BlackPositions)
        {
            this.WhitePositions = WhitePositions;
            this.BlackPositions = BlackPositions;
            GetMyRepertoirePositionGames ();
            SaveMyRepertoirePositionGames ();
        }

        /// <summary>
        /// Sets the label directly and calls Application.DoEvents, so it only works on the UI
        /// thread.
        /// </summary>
        private void ShowProgress (int games)
        {
            string info = $"Games: {games}; White: {WhiteRepertoireGames.Count}; Black: {BlackRepertoireGames.Count}";
            ProgressLabel.Text = info;

            Application.DoEvents ();
        }

        /// <summary>
        /// Game count includes every game read, including those later dropped by the Elo or FEN
        /// checks.
        /// </summary>
        private void GetMyRepertoirePositionGames ()
        {
            int gameNumber = 0;
            using (var reader = new StreamReader (PGNFileInput)) {
                while (!reader.EndOfStream) {
                    gameNumber++;
                    if (gameNumber % ProgressBatchSize == 0) {
                        ShowProgress (gameNumber);
                    }

                    string gameHeader = "";
                    string gameNotation = "";
                    string line;
                    // Gathers lines starting with '[' into the header, each ending in CRLF. The
                    // line that ends this loop is added to neither string, so a blank line must
                    // separate the headers from the moves.
                    do {
                        line = reader.ReadLine ();
                        if (!string.IsNullOrEmpty (line) && line[0] == '[') {
                            gameHeader += line + "\r\n";
                        }
                    } while (!string.IsNullOrEmpty (line) && line[0] == '[');

                    // Joins move lines with spaces until the first blank line or the end of file.
                    do {
                        line = reader.ReadLine ();
                        if (!string.IsNullOrWhiteSpace (line)) { // normal gamefile line
                            gameNotation += line + " ";
                        }
                    } while (!string.IsNullOrWhiteSpace (line));

                    // Apply Elo criteria
                    if (MinElo == 0) {
                        // With MinElo 0 every game is scanned, including games without Elo tags.
                        ParseGame (gameHeader, gameNotation);
                        continue;
                    }

                    // When a minimum is set, games missing either Elo tag are skipped.
                    int whiteEloStart = gameHeader.IndexOf ("[WhiteElo ", StringComparison.OrdinalIgnoreCase);
                    if (whiteEloStart == -1) {
                        continue;
                    }
                    int blackEloStart = gameHeader.IndexOf ("[BlackElo ", StringComparison.OrdinalIgnoreCase);
                    if (blackEloStart == -1) {
                        continue;
                    }
                    // Offset 11 is the 10-character "[WhiteElo " plus the opening quote. An
                    // unparsable value leaves WhiteElo at 0.
                    _ = int.TryParse (gameHeader.AsSpan (whiteEloStart + 11, gameHeader.IndexOf ('"', whiteEloStart + 11) - whiteEloStart - 11), out int WhiteElo);
                    _ = int.TryParse (gameHeader.AsSpan (blackEloStart + 11, gameHeader.IndexOf ('"', blackEloStart + 11) - blackEloStart - 11), out int BlackElo);

                    if (EloCheckPassed (MinElo, WhiteElo, BlackElo, EloCriteria)) {
                        ParseGame (gameHeader, gameNotation);
                    }
                }
                ShowProgress (gameNumber);
            }
        }

        /// <summary>
        /// Checks whether a pair of elo elements passes the elo check criteria
        /// </summary>
        private bool EloCheckPassed (int MinElo, int WhiteElo, int BlackElo, EloCriteria eloCriteria)
        {
            // Value at or above MinElo counts as passing.
            switch (eloCriteria) {
                case EloCriteria.One: // At least one of them
                    return WhiteElo >= MinElo || BlackElo >= MinElo;
                case EloCriteria.Both: // Both of them
                    return WhiteElo >= MinElo && BlackElo >= MinElo;
                default: // Average: (Default behavior)
                    try {
                        // Integer division rounds down. For ratings 2399 and 2400 with a minimum
                        // of 2400, 4799/2 = 2399 fails.
                        return (WhiteElo + BlackElo) / 2 >= MinElo;
                    } catch (Exception) {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Any exception while parsing or scanning drops just that game.
        /// </summary>
        private void ParseGame (string gameHeader, string gameNotation)
        {
            try {
                // Games with a FEN tag start from a custom position and are not scanned.
                if (gameHeader.IndexOf ("[FEN ", StringComparison.OrdinalIgnoreCase) != -1) {
                    return; //Ignore positions starting on a custom FEN
                }

                // Offset 9 is the length of `[Result "`.
                int resultStart = gameHeader.IndexOf ("[Result \"", StringComparison.OrdinalIgnoreCase);
                string result = "";
                if (resultStart != -1) {
                    int resultEnd = gameHeader.IndexOf ("\"", resultStart + 9);
                    if (resultEnd != -1) {
                        result = gameHeader.AsSpan (resultStart + 9, resultEnd - resultStart - 9).ToString ();
                    }
                    // Removes the result text from the moves. If the Result tag has no closing
                    // quote, the result stays empty, Replace throws, and the catch below drops the
                    // game.
                    gameNotation = gameNotation.Replace (result, "");
                    if (string.IsNullOrWhiteSpace (gameNotation)) {
                        return;
                    }
                }
                // The notation changed by Helpers is what gets split into moves. The original text
                // is still passed along for building output.
                string modifiedGameNotation = Helpers.ModifyPGNmoves (gameNotation);
                ScanGamePositions (modifiedGameNotation, gameNotation, gameHeader, gameNotation.Trim (), result);
            } catch (Exception) {
                // Ignore games that have any problem to parse
            }
        }

        /// <summary>
        /// Replays the moves from the standard start with White to move. It records at most one
        /// White and one Black match per game, at the earliest ply where each occurs.
        /// </summary>
        private void ScanGamePositions (string GameNotation, string originalNotation, string gameHeader, string trimmedNotation, string result)
        {
            PositionParser parser = new PositionParser ();

            parser.InitPositionInfo (
                PositionParser.initialPosition, ref parser.LastPosition, ref parser.ParentPosition, ref parser.posStack, (byte)Side.white
            );

            bool WhitePositionFound = false;
            bool BlackPositionFound = false;
            bool AlternativeLineFound = false; // To ignore lines containing ')' game alternatives
            
            // Tokens are split on single spaces. Each token is passed to the parser as one move.
            string[] strMoves = GameNotation.Split (' ');
            int gameplies = strMoves.Length;
            // Without variations only the first 50 tokens are scanned. With ')' present the whole
            // notation is scanned. This also sets the limit held on RepertoireLineParser.
            if (originalNotation.IndexOf (')') == -1) { // No game alternative, can limit
                RepertoireLineParser.MaxRepertoireLinePly = 50;
                gameplies = RepertoireLineParser.MaxRepertoireLinePly > strMoves.Length ? strMoves.Length :
                            RepertoireLineParser.MaxRepertoireLinePly;
            }

            // Counts piece codes 1 to 11 from the initial position into slots 0 to 10.
            for (int piece = 1; piece < 12; piece++) {
                PiecesCount[piece - 1] = (byte)PositionParser.initialPosition.Count (p => p == piece);
            }

            var ParentStack = new Stack<byte[]> ();
            var from = 1000; //a arbitrary value > 64 to determine impossible values
            var to = 1000; //a arbitrary value > 64 to determine impossible values
            currentPly = 0;
            while (currentPly < gameplies) {
                string move = strMoves[currentPly];
                GamePosition CurrentPosition = parser.GetCurrentPosition (
                    move, ref AlternativeLineFound, ref PiecesCount, null, 
                    ref from, ref to, ref ParentStack, false
                );

                // Each ply searches both target lists in full. The cost grows with plies times
                // positions.
                int WPositionIndex = WhitePositions.FindIndex (wp => PositionParser.ArePositionsEqual (wp, CurrentPosition.Position));
                if (!WhitePositionFound && WPositionIndex != -1) {
                    AddRepertoireGame (gameHeader, trimmedNotation, WhiteRepertoireGames, result, currentPly, move, WPositionIndex);
                    WhitePositionFound = true;
                }

                int BPositionIndex = BlackPositions.FindIndex (bp => PositionParser.ArePositionsEqual (bp, CurrentPosition.Position));
                if (!BlackPositionFound && BPositionIndex != -1) {
                    AddRepertoireGame (gameHeader, trimmedNotation, BlackRepertoireGames, result, currentPly, move, BPositionIndex);
                    BlackPositionFound = true;
                }

                // Scanning stops once both colours have matched.
                if (WhitePositionFound && BlackPositionFound) {
                    return;
                }
                currentPly++;
            }

        }

        /// <summary>
        /// One output game with the index of the repertoire position it matched, used for sorting.
        /// </summary>
        public struct GameInfo
        {
            public string GameString { get; set; }

            public int RepertoireLineIndex { get; set; }
        }

        /// <summary>
        /// Rebuilds the game text with "{[#]} " placed after the matched move. The index found in
        /// the scanned tokens is reused on the trimmed original text, so the two token lists must
        /// line up.
        /// </summary>
        private void AddRepertoireGame (string gameHeader, string gameNotation, List<GameInfo> RepertoireGames, string result,
                                        int foundPositionPly, string move, int index)
        {
            // "1. e4 e5 2. Nf3" becomes the tokens "1.e4", "e5", "2.Nf3", so move numbers stay
            // attached to White's moves.
            string[] plies = gameNotation.Replace (". ", ".").Split (' ');
            StringBuilder sb = new StringBuilder ();
            // Copies the tokens before the matched ply. With ply 0 this is just a space.
            sb.Append (string.Join (" ", plies, 0, foundPositionPly)).Append (' ');
            move = move.Replace ("(", "").Replace (")", "");
            int k = -1;
            // Starts at the matched ply and moves forward until a token contains the move without
            // parentheses, or the last token is reached.
            do {
                ++k;
                sb.Append (plies[foundPositionPly + k]).Append (' ');
            } while ((foundPositionPly + k + 1) < plies.Length && !plies[foundPositionPly + k].Contains (move));

            string diagramMarker = "{[#]} ";
            // Closing parentheses are moved after the marker, so the marker stays inside its
            // variation. For example, "Nf3))" becomes "Nf3 {[#]} )) ".
            int countClosures = plies[foundPositionPly + k].Count (b => b == ')');
            if (countClosures > 0) { //move closure element to the end of the line
                string moveWithoutClosures = plies[foundPositionPly + k].Replace (")", "");
                string notationSoFar = sb.ToString ();
                int lastMoveIndex = notationSoFar.LastIndexOf (plies[foundPositionPly + k]);
                if (lastMoveIndex != -1) {
                    sb.Clear ();
                    sb.Append (notationSoFar.AsSpan (0, lastMoveIndex));
                    sb.Append (moveWithoutClosures);
                    sb.Append (notationSoFar.AsSpan (lastMoveIndex + plies[foundPositionPly + k].Length));
                }
                sb.Append (diagramMarker);
                for (int i = 0; i < countClosures; i++) {
                    sb.Append (')');
                }
                sb.Append (' ');
            } else {
                sb.Append (diagramMarker);
            }

            var sbTrail = new StringBuilder ();
            sbTrail.Append (string.Join (" ", plies, foundPositionPly + k + 1, (plies.Length - foundPositionPly - k - 1)));
            // The header already ends in CRLF, so the extra CRLF leaves a blank line before the
            // moves. The result is appended after the remaining tokens.
            var sbGame = new StringBuilder (gameHeader).Append ("\r\n").Append (sb).Append (sbTrail).Append (" ").Append (result);
            RepertoireGames.Add (new GameInfo {
                GameString = sbGame.ToString (),
                RepertoireLineIndex = index
            });
        }

        private void SaveMyRepertoirePositionGames ()
        {
            // Output names come from the input path with ".pgn" handled by Helpers and a colour
            // suffix added. Existing files of those names are overwritten.
            string positionOutputFileName = Helpers.ReplaceLastOccurrenceIgnoreCase (PGNFileInput, ".pgn", "");
            PGNWhiteOutput = positionOutputFileName + "_White.pgn";
            PGNBlackOutput = positionOutputFileName + "_Black.pgn";

            // OrderBy is stable, so games matching the same position keep their order in the input
            // file.
            WhiteRepertoireGames = [.. WhiteRepertoireGames.OrderBy (g => g.RepertoireLineIndex)];
            using (var oGameWhite = new StreamWriter (PGNWhiteOutput)) {
                foreach (var wg in WhiteRepertoireGames.Select (wg => wg.GameString)) {
                    // The added "\n" plus WriteLine's newline leaves a blank line between games.
                    oGameWhite.WriteLine (wg + "\n");
                }
            }

            BlackRepertoireGames = [.. BlackRepertoireGames.OrderBy (g => g.RepertoireLineIndex)];
            using (var oGameBlack = new StreamWriter (PGNBlackOutput)) {
                foreach (var bg in BlackRepertoireGames.Select (bg => bg.GameString)) {
                    oGameBlack.WriteLine (bg + "\n");
                }
            }
        }
    }
}
