using System.Text;
using System.Text.RegularExpressions;

namespace ChessSpider
{
    /// <summary>
    /// Represents the PGNGame object.
    /// </summary>
    public class PgnGame
    {
        #region Implementation

        private string _notation = null;
        private int? _complexity = null;
        private int? _annotationCount = null;
        private string _friendlyHeader = null;

        #endregion

        #region Properties

        public uint GameNumber { get; set; }

        /// <summary>
        /// The name of the player whose colour is White.
        /// </summary>
        public string White { get; set; }

        /// <summary>
        /// The name of the player whose colour is Black.
        /// </summary>
        public string Black { get; set; }

        /// <summary>
        /// WhiteElo of the White player
        /// </summary>
        public ushort WhiteElo { get; set; }

        /// <summary>
        /// BlackElo of the Black player
        /// </summary>
        public ushort BlackElo { get; set; }

        /// <summary>
        /// The name of the tournament or match event.
        /// </summary>
        public string Event { get; set; }

        /// <summary>
        /// The location of the event.
        /// </summary>
        public string Site { get; set; }

        /// <summary>
        /// The round of the event.
        /// </summary>
        public string Round { get; set; }


        /// <summary>
        /// The date the game was played.
        /// </summary>
        public string Date { get; set; }

        /// <summary>
        /// The result of the game i.e. whether it was a win for one player, a draw or the game is in progress.
        /// </summary>
        public string Result { get; set; }

        /// <summary>
        /// ECO (Encyclopedia of Chess Openings) code.
        /// </summary>
        public string ECO { get; set; }

        /// <summary>
        /// The number of moves made in this game.
        /// </summary>
        public ushort PlyCount { get; set; }

        /// <summary>
        /// The game length = number of plies / 2 where a ply = 1 move (white or black).
        /// </summary>
        public ushort Length => (ushort)(this.PlyCount / 2 + this.PlyCount % 2);

        /// <summary>
        /// The game board in FEN notation.
        /// </summary>
        public string FEN { get; set; }

        /// <summary>
        /// The game notation.
        /// </summary>
        public string Notation
        {
            get
            {
                if (this._notation == null)
                {
                    throw new InvalidOperationException("Notation has not been set.");
                }

                return this._notation;
            }

            set
            {
                // Notation is write-once; a second assignment throws instead of overwriting the
                // derived counts.
                if (this._notation != null)
                {
                    throw new InvalidOperationException("Notation can only be set once.");
                }

                // Replace all consecutive whitespace characters with a best-case single space that follows SAN (Standard Algebraic Notation) conventions.
                this._notation = Regex.Replace(value, @"\s+", " ");
                // After whitespace is collapsed, anything outside printable ASCII (0x20 to 0x7E)
                // is dropped, including the spaces' other forms already turned to a plain space.
                this._notation = Regex.Replace(this._notation, @"[^\x20-\x7E]", "");

                // Trim the notation to remove any outer whitespace.
                this._notation = this._notation.Trim();

                // Complexity is set here as a side effect, so the Complexity setter afterwards
                // throws; the count is spaces plus one in the modified move text, e.g. "e4 e5 Nf3"
                // gives 3.
                this._complexity = Helpers.ModifyPGNmoves(this._notation).Count(c => c == ' ') + 1; // Increment to get the game moves count.
                // Each opening brace marks one comment, so "{good} {bad}" counts 2.
                this._annotationCount = this._notation.Count(n => n == '{'); // Count the number of annotated positions.
            }
        }

        /// <summary>
        /// The game's complexity score is the number of moves (plies) in the game including move repetitions and brackets, variations and comments (annotations).
        /// </summary>
        public int Complexity
        {
            get
            {
                // The getters throw until a value exists, so reading Complexity or AnnotationCount
                // before Notation or an explicit set fails.
                if (!this._complexity.HasValue)
                {
                    throw new InvalidOperationException("Complexity has not been set.");
                }

                return this._complexity.GetValueOrDefault();
            }

            set
            {
                if (this._complexity.HasValue)
                {
                    throw new InvalidOperationException("Complexity can only be set once.");
                }

                this._complexity = value;
            }
        }

        /// <summary>
        /// The game's annotation count represents the number of comments (annotations) made on the game during analysis.
        /// </summary>
        public int AnnotationCount
        {
            get
            {
                if (!this._annotationCount.HasValue)
                {
                    throw new InvalidOperationException("AnnotationCount has not been set.");
                }

                return this._annotationCount.GetValueOrDefault();
            }

            set
            {
                if (this._annotationCount.HasValue)
                {
                    throw new InvalidOperationException("AnnotationCount can only be set once.");
                }

                this._annotationCount = value;
            }
        }

        /// <summary>
        /// The name of the annotator, if any.
        /// </summary>
        public string Annotator { get; set; }

        /// <summary>
        /// Match ply as a result of a position search.
        /// </summary>
        public int PositionMatchPly { get; set; }

        /// <summary>
        /// Match ply as a result of an endgame search.
        /// </summary>
        public int EndgameMatchPly { get; set; }
        public bool ContainsNullMove { get; set; }

        /// <summary>
        /// The game information for displaying in a friendly, grid list format.
        /// </summary>
        public string FriendlyHeader
        {
            get
            {
                // The summary is built on first read and cached; changing header properties later
                // does not update it.
                if (this._friendlyHeader == null)
                {
                    this._friendlyHeader = this.GetHeaderInfoForDisplay();
                }

                return this._friendlyHeader;
            }
        }

        #endregion

        private string GetHeaderInfoForDisplay()
        {
            const char SPACE = ' ';
            const char COMMA = ',';
            const char OPEN_ROUND_PAREN = '(';
            const char CLOSE_ROUND_PAREN = ')';

            StringBuilder sb = new StringBuilder();
            
            // Main game information
            sb.Append(White).Append(" - ").Append(Black);

            // Event information (optional)
            if (!string.IsNullOrEmpty(Event))
                sb.Append(COMMA).Append(SPACE).Append(Event);

            // Site information (optional)
            if (!string.IsNullOrEmpty(Site))
                sb.Append(COMMA).Append(SPACE).Append(Site);

            // Date information (optional)
            if (!string.IsNullOrEmpty(Date))
                sb.Append(SPACE).Append(Date).Replace(".??", string.Empty);

            // ECO information (optional)
            if (!string.IsNullOrEmpty(ECO))
                sb.Append(SPACE).Append(OPEN_ROUND_PAREN).Append(ECO).Append(CLOSE_ROUND_PAREN);

            // Result information
            sb.Append(COMMA).Append(SPACE).Append(Result?.Replace("1/2", "½"));

            // Annotator information (optional)
            if (!string.IsNullOrEmpty(Annotator))
                sb.Append(SPACE).Append(OPEN_ROUND_PAREN).Append(Annotator).Append(CLOSE_ROUND_PAREN);

            return sb.ToString();
        }
    }
}
