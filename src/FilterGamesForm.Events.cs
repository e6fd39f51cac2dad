/*
 * Backs a game-filter dialog that collects search criteria and a board position to search for. On
 * load it copies the last-used criteria from the Previous* fields into its controls and draws the
 * remembered position. On Search it validates the number boxes, copies the criteria into output
 * fields, saves them as Previous* for next time, and closes with OK. The board editor keeps two
 * things in step: SearchedPosition, a 64-byte array of piece codes, and chessPieces, a list of
 * per-square images that the Paint handler draws. Palette clicks set SelectedPiece, and board
 * clicks pass it to DropPiece, while SetupBoardPosition rebuilds every image from an array.
 */
using System.Text;
using static ChessSpider.Helpers;
using static ChessSpider.PositionParser;

namespace ChessSpider
{
    public partial class FilterGamesForm : Form
    {
        #region Init

        /// <summary>
        /// Maps piece letters to chess symbols one character at a time and copies any other
        /// character unchanged. For example, "KRk" becomes "♔♖k", because the only lowercase letter
        /// in the map is 'b'.
        /// </summary>
        private string ReplaceChessPiecesForEndgame(string endgameType)
        {
            Dictionary<char, string> pieceMapping = new Dictionary<char, string>
                  {
                    { 'K', "♔" },
                    { 'Q', "♕" },
                    { 'R', "♖" },
                    { 'B', "♗" },
                    { 'N', "♘" },
                    { 'P', "♙" },
                    { 'b', "♝" },
                  };

            string updatedEndgameType = "";
            foreach (var ch in endgameType)
            {
                if (pieceMapping.ContainsKey(ch))
                {
                    updatedEndgameType += pieceMapping[ch];
                }
                else
                {
                    updatedEndgameType += ch;
                }
            }

            return updatedEndgameType;
        }

        /// <summary>
        /// Null text fields become empty boxes, and result check boxes that were never set default
        /// to checked. A stored complexity or comment count of 0 shows as an empty box, but a
        /// remembered default maximum such as 4000 shows as "4000".
        /// </summary>
        private void FilterGames_Load(object sender, EventArgs e)
        {
            txtWhite.Text = PreviousWhite ?? "";
            txtBlack.Text = PreviousBlack ?? "";
            chkIgnoreColours.Checked = PreviousIgnoreColours;
            txtEvent.Text = PreviousEvent ?? "";
            txtSite.Text = PreviousSite ?? "";
            txtAnnotator.Text = PreviousAnnotator ?? "";
            txtEloWMin.Text = PreviousEloWMin ?? "";
            txtEloWMax.Text = PreviousEloWMax ?? "";
            txtEloBMin.Text = PreviousEloBMin ?? "";
            txtEloBMax.Text = PreviousEloBMax ?? "";
            txtYear.Text = PreviousYear ?? "";
            txtComplexityMin.Text = PreviousComplexityMin == 0 ? "" : PreviousComplexityMin.ToString();
            txtComplexityMax.Text = PreviousComplexityMax == 0 ? "" : PreviousComplexityMax.ToString();
            txtCommentsMin.Text = PreviousCommentsMin == 0 ? "" : PreviousCommentsMin.ToString();
            txtCommentsMax.Text = PreviousCommentsMax == 0 ? "" : PreviousCommentsMax.ToString();
            chkWhiteWin.Checked = PreviousWhiteWin ?? true;
            chkBlackWin.Checked = PreviousBlackWin ?? true;
            chkDraw.Checked = PreviousDraw ?? true;
            chkIncomplete.Checked = PreviousIncomplete ?? true;
            cboECO.Text = PreviousECO ?? "";

            // Cloning keeps board edits from changing the remembered array or the shared
            // initialPosition array.
            if (PreviousSearchedPosition != null) { SearchedPosition = (byte[])PreviousSearchedPosition.Clone(); }
            else { SearchedPosition = (byte[])PositionParser.initialPosition.Clone(); }
            SearchedEndgameIndex = PreviousEndgameSearchedIndex;
            // An index of -1 leaves every endgame radio button unchecked.
            SetSelectedEndgameCheckBox(SearchedEndgameIndex);

            // SetupBoardPosition fills chessPieces and returns the box's existing background
            // image, so this assignment leaves the background as it was.
            picSetupPosition.Image = SetupBoardPosition(SearchedPosition);

            txtWhite.Focus();
        }

        /// <summary>
        /// txtYear gets the same digit filter but is left out of btnSearch_Click's integer check,
        /// and it is stored as text.
        /// </summary>
        private void InitNumericTextBoxes()
        {
            txtEloWMin.KeyPress += NumericTextBox_KeyPress;
            txtEloWMax.KeyPress += NumericTextBox_KeyPress;
            txtEloBMin.KeyPress += NumericTextBox_KeyPress;
            txtEloBMax.KeyPress += NumericTextBox_KeyPress;
            txtYear.KeyPress += NumericTextBox_KeyPress;
            txtComplexityMin.KeyPress += NumericTextBox_KeyPress;
            txtComplexityMax.KeyPress += NumericTextBox_KeyPress;
            txtCommentsMin.KeyPress += NumericTextBox_KeyPress;
            txtCommentsMax.KeyPress += NumericTextBox_KeyPress;
        }

        /// <summary>
        /// Setting Handled drops the key, so letters, spaces and a minus sign cannot be typed, and
        /// negative numbers cannot be entered by keyboard.
        /// </summary>
        private void NumericTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allow control characters like backspace
            if (!char.IsControl(e.KeyChar))
            {
                // Allow only digits
                if (!char.IsDigit(e.KeyChar))
                {
                    e.Handled = true;
                }
            }
        }

        private void PopulateECOCodeDropDown()
        {
            // cboECO_SelectedIndexChanged later parses the text of these entries to fill
            // lblECOInfo.
            cboECO.Items.AddRange(ECOList);
        }

        #endregion

        #region Events

        /// <summary>
        /// The order matters here. Validation has to run before UpdateRememberingFields and the
        /// parsing below, because both call int.Parse, which throws on text such as "12a" or
        /// "99999999999".
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Pasted text does not go through KeyPress, so a number box may hold text that is not
            // a number, or one too long for an int.
            foreach (var box in new[] { txtEloWMin, txtEloWMax, txtEloBMin, txtEloBMax, txtComplexityMin, txtComplexityMax, txtCommentsMin, txtCommentsMax })
            {
                if (!string.IsNullOrEmpty(box.Text) && !int.TryParse(box.Text, out _))
                {
                    // Focus moves to the first bad box and the handler returns. The dialog stays
                    // open, and neither the remembered fields nor the output fields are changed.
                    MessageBox.Show("Invalid number.", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    box.Focus();
                    return;
                }
            }

            UpdateRememberingFields();

            White = txtWhite.Text;
            Black = txtBlack.Text;
            IgnoreColours = chkIgnoreColours.Checked;
            Event = txtEvent.Text;
            Ste = txtSite.Text;
            Annotator = txtAnnotator.Text;
            EloWMin = txtEloWMin.Text;
            EloWMax = txtEloWMax.Text;
            EloBMin = txtEloBMin.Text;
            EloBMax = txtEloBMax.Text;
            Year = txtYear.Text;
            // Empty boxes turn into the default range of 0 to 4000 for complexity and 0 to 500 for
            // comments.
            if (string.IsNullOrEmpty(txtComplexityMin.Text)) { ComplexityMin = 0; }
            else { ComplexityMin = int.Parse(txtComplexityMin.Text); }
            if (string.IsNullOrEmpty(txtComplexityMax.Text)) { ComplexityMax = 4000; }
            else { ComplexityMax = int.Parse(txtComplexityMax.Text); }
            if (string.IsNullOrEmpty(txtCommentsMin.Text)) { CommentsMin = 0; }
            else { CommentsMin = int.Parse(txtCommentsMin.Text); }
            if (string.IsNullOrEmpty(txtCommentsMax.Text)) { CommentsMax = 500; }
            else { CommentsMax = int.Parse(txtCommentsMax.Text); }
            // Turns the four result check boxes into a list string, as traced in GetResultFilter.
            ResultFilter = GetResultFilter(chkWhiteWin.Checked, chkBlackWin.Checked, chkDraw.Checked, chkIncomplete.Checked);
            // Only the first three characters of the combo text are kept. Text shorter than three
            // characters leaves ECO at whatever value it already had.
            if (!string.IsNullOrEmpty(cboECO.Text) && cboECO.Text.Length >= 3) {  ECO = cboECO.Text[..3]; }
            // UpdateRememberingFields stored the live SearchedPosition array, so it is replaced
            // here with a copy. GameForm.Position gets a separate copy of its own.
            PreviousSearchedPosition = (byte[])SearchedPosition.Clone();
            PreviousEndgameSearchedIndex = GetSelectedEndgameIndex();
            GameForm.Position = (byte[])PreviousSearchedPosition.Clone();
            // Clears the palette highlight and resets SelectedPiece to EmptySquare before the
            // dialog closes.
            UnhighlightPreviouslySelectedPiece();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Sorts the endgame radio buttons by TabIndex, the same order SetSelectedEndgameCheckBox
        /// uses, so an index saved here selects the same button when it is restored.
        /// </summary>
        private int GetSelectedEndgameIndex()
        {
            var radioButtons = tabEndgame.Controls
                .OfType<RadioButton>()
                .OrderBy(r => r.TabIndex)  // Ensure order based on TabIndex
                .ToList();

            // Loop over the sorted RadioButton controls
            for (int i = 0; i < radioButtons.Count; i++)
            {
                if (radioButtons[i].Checked)
                {
                    return i; // Return the order of the checked RadioButton
                }
            }

            return -1;  // Return -1 if no RadioButton is checked
        }

        /// <summary>
        /// Empty complexity and comment boxes are saved as 0, 4000, 0 and 500. Any other text goes
        /// through int.Parse, so callers must make sure the boxes hold integers or nothing.
        /// </summary>
        private void UpdateRememberingFields()
        {
            PreviousWhite = txtWhite.Text;
            PreviousBlack = txtBlack.Text;
            PreviousEvent = txtEvent.Text;
            PreviousSite = txtSite.Text;
            PreviousAnnotator = txtAnnotator.Text;
            PreviousEloWMin = txtEloWMin.Text;
            PreviousEloWMax = txtEloWMax.Text;
            PreviousEloBMin = txtEloBMin.Text;
            PreviousEloBMax = txtEloBMax.Text;
            PreviousIgnoreColours = chkIgnoreColours.Checked;
            PreviousYear = txtYear.Text;
            if (string.IsNullOrEmpty(txtComplexityMin.Text)) { PreviousComplexityMin = 0; }
            else { PreviousComplexityMin = int.Parse(txtComplexityMin.Text); }
            if (string.IsNullOrEmpty(txtComplexityMax.Text)) { PreviousComplexityMax = 4000; }
            else { PreviousComplexityMax = int.Parse(txtComplexityMax.Text); }
            if (string.IsNullOrEmpty(txtCommentsMin.Text)) { PreviousCommentsMin = 0; }
            else { PreviousCommentsMin = int.Parse(txtCommentsMin.Text); }
            if (string.IsNullOrEmpty(txtCommentsMax.Text)) { PreviousCommentsMax = 500; }
            else { PreviousCommentsMax = int.Parse(txtCommentsMax.Text); }
            PreviousWhiteWin = chkWhiteWin.Checked;
            PreviousBlackWin = chkBlackWin.Checked;
            PreviousDraw = chkDraw.Checked;
            PreviousIncomplete = chkIncomplete.Checked;
            PreviousECO = cboECO.Text;
            // This stores a reference to the live array, not a copy. btnSearch_Click replaces it
            // with a clone afterwards.
            PreviousSearchedPosition = SearchedPosition;
            PreviousEndgameSearchedIndex = GetSelectedEndgameIndex();
        }

        /// <summary>
        /// Builds a parenthesised SQL-style IN list of quoted PGN results. With only whiteWin and
        /// draw set, the text "('1-0', '1/2-1/2', " loses its trailing ", " and becomes "('1-0',
        /// '1/2-1/2')". With nothing checked it returns an empty string.
        /// </summary>
        public static string GetResultFilter(bool whiteWin, bool blackWin, bool draw, bool incomplete)
        {
            StringBuilder filter = new StringBuilder("(");
            if (whiteWin) filter.Append("'1-0', ");
            if (blackWin) filter.Append("'0-1', ");
            if (draw) filter.Append("'1/2-1/2', ");
            // The incomplete marker has no trailing separator because it is always appended last.
            if (incomplete) filter.Append("'*'");
            string tempFilter = filter.ToString();
            // filter.Length equals tempFilter.Length at this point, so the slice drops exactly the
            // final ", ".
            if (tempFilter.EndsWith(", ")) tempFilter = tempFilter[..(filter.Length - 2)];
            tempFilter += ")";
            if (tempFilter == "()") tempFilter = string.Empty;
            return tempFilter;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel copies nothing back, so the output and remembered fields keep their earlier
            // values.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Removes the selection border from palette boxes on tabPosition. picEmptySquare and
        /// picFlipBoard are skipped by name, and picFlipBoard's border is set by SetFlipBoardIcon
        /// to show the flip state.
        /// </summary>
        private void UnhighlightPreviouslySelectedPiece()
        {
            foreach (var picBox in tabPosition.Controls
                .OfType<PictureBox>()
                .Where(p => p.Name != "picEmptySquare" && p.Name != "picFlipBoard"))
            {
                if (picBox.BorderStyle == BorderStyle.FixedSingle)
                {
                    picBox.BorderStyle = BorderStyle.None;
                }
            }
            SelectedPiece = (byte)ChessPieces.EmptySquare;
        }

        /// <summary>
        /// Every palette handler follows the same three steps: clear all highlights, set
        /// SelectedPiece to its piece code, then border its own box so exactly one palette piece is
        /// shown as selected.
        /// </summary>
        private void picWR_Click(object sender, EventArgs e)
        {
            UnhighlightPreviouslySelectedPiece();
            SelectedPiece = (byte)ChessPieces.WhiteRook;
            picWR.BorderStyle = BorderStyle.FixedSingle;
        }

        private void picWN_Click(object sender, EventArgs e)
        {
            UnhighlightPreviouslySelectedPiece();
            SelectedPiece = (byte)ChessPieces.WhiteKnight;
            picWN.BorderStyle = BorderStyle.FixedSingle;
        }

        private void picWB_Click(object sender, EventArgs e)
        {
            UnhighlightPreviouslySelectedPiece();
            SelectedPiece = (byte)ChessPieces.WhiteBishop;
            picWB.BorderStyle = BorderStyle.FixedSingle;
        }

        private void picWQ_Click(object sender, EventArgs e)
        {
            UnhighlightPreviouslySelectedPiece();
            SelectedPiece = (byte)ChessPieces.WhiteQueen;
            picWQ.BorderStyle = BorderStyle.FixedSingle;
        }

        private void picWK_Click(object sender, EventArgs e)
        {
            UnhighlightPreviouslySelectedPiece();
            SelectedPiece = (byte)ChessPieces.WhiteKing;
            picWK.BorderStyle = BorderStyle.FixedSingle;
        }

        private void picWP_Click(object sender, EventArgs e)
        {
            UnhighlightPreviouslySelectedPiece();
            SelectedPiece = (byte)ChessPieces.WhitePawn;
            picWP.BorderStyle = BorderStyle.FixedSingle;
        }

        private void picBR_Click(object sender, EventArgs e)
        {
            UnhighlightPreviouslySelectedPiece();
            SelectedPiece = (byte)ChessPieces.BlackRook;
            picBR.BorderStyle = BorderStyle.FixedSingle;
        }

        private void picBN_Click(object sender, EventArgs e)
        {
            UnhighlightPreviouslySelectedPiece();
            SelectedPiece = (byte)ChessPieces.BlackKnight;
            picBN.BorderStyle = BorderStyle.FixedSingle;
        }

        private void picBB_Click(object sender, EventArgs e)
        {
            UnhighlightPreviouslySelectedPiece();
            SelectedPiece = (byte)ChessPieces.BlackBishop;
            picBB.BorderStyle = BorderStyle.FixedSingle;
        }

        private void picBQ_Click(object sender, EventArgs e)
        {
            UnhighlightPreviouslySelectedPiece();
            SelectedPiece = (byte)ChessPieces.BlackQueen;
            picBQ.BorderStyle = BorderStyle.FixedSingle;
        }

        private void picBK_Click(object sender, EventArgs e)
        {
            UnhighlightPreviouslySelectedPiece();
            SelectedPiece = (byte)ChessPieces.BlackKing;
            picBK.BorderStyle = BorderStyle.FixedSingle;
        }

        private void picBP_Click(object sender, EventArgs e)
        {
            UnhighlightPreviouslySelectedPiece();
            SelectedPiece = (byte)ChessPieces.BlackPawn;
            picBP.BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// With EmptySquare selected, a board click on an occupied square empties it, because the
        /// code differs from SelectedPiece. A click on an empty square leaves it empty through the
        /// toggle in DropPiece.
        /// </summary>
        private void picEmptySquare_Click(object sender, EventArgs e)
        {
            UnhighlightPreviouslySelectedPiece();
            SelectedPiece = (byte)ChessPieces.EmptySquare;
            picEmptySquare.BorderStyle = BorderStyle.FixedSingle;
        }

        private void picSetupPosition_MouseClick(object sender, MouseEventArgs e)
        {
            if (SelectedPiece != (byte)ChessPieces.EmptySquare)
            {
                // PieceImageName is indexed by the piece code minus one. The images come from a
                // folder named after SquareSize.
                imgPath = Path.Combine(GenericImagesFolder, $"{SquareSize}", PieceImageName[SelectedPiece - 1]);
            }
            else
            {
                imgPath = Path.Combine(PositionParser.PieceImageFolder, "es.png");
            }

            // Edits SearchedPosition in place.
            DropPiece(SearchedPosition, e.X, e.Y);
        }

        /// <summary>
        /// Disposes and removes any existing entry on the target square before adding the new one,
        /// so each square has at most one image. File and rank are 0-based here.
        /// </summary>
        private void AddChessPiece(Image pieceImage, int file, int rank, bool invalidate = true)
        {
            chessPieces.Where(p => p.File == file && p.Rank == rank).ToList().ForEach(p => p.Image?.Dispose());
            chessPieces.RemoveAll(p => p.File == file && p.Rank == rank);

            chessPieces.Add(new ChessPiece(pieceImage, file, rank));

            // Force redraw of the PictureBox
            if (invalidate) picSetupPosition.Invalidate();
        }

        /// <summary>
        /// Needs imgPath set by the caller and does nothing when it is null. The invalidate flag
        /// decides whether SelectedPiece is written into the array. It does not control redrawing,
        /// because AddChessPiece is always called with its default and invalidates each time.
        /// </summary>
        private void DropPiece(byte[] position, int X, int Y, bool invalidate = true)
        {
            if (imgPath != null)
            {
                // This copy is local to the call, and the caller's variable is not changed.
                if (position == null)
                    position = (byte[])PositionParser.initialPosition.Clone();

                // Converts pixel coordinates to a 1-based file and rank, where rank 8 is at the
                // top. With SquareSize 25, a click at X=60, Y=10 gives file 3 and rank 8.
                int file = X / SquareSize + 1;
                int rank = 9 - (Y / SquareSize + 1);

                // Mirrors both axes. For example, file 3 and rank 8 become file 6 and rank 1.
                if (Flipped)
                {
                    file = 9 - file;
                    rank = 9 - rank;
                }

                int flatBoardSquare = PositionParser.GetFlatSquare(file, rank);

                // A square already holding SelectedPiece is cleared whatever the flag says. That
                // is why the FEN, Clear, Start and game-position handlers reset SelectedPiece to
                // EmptySquare before rebuilding the board.
                if (position[flatBoardSquare] == SelectedPiece)
                {
                    position[flatBoardSquare] = (byte)ChessPieces.EmptySquare;
                    imgPath = Path.Combine(PositionParser.PieceImageFolder, "es.png");
                }
                else if (invalidate)
                {
                    // Runs only on a real board click. A rebuild leaves the array as it is.
                    position[flatBoardSquare] = SelectedPiece;
                }

                // Loads a fresh image from disk on each call. The image belongs to the chessPieces
                // entry and is disposed when that square is replaced or the board is rebuilt.
                Image labelImage = Image.FromFile(imgPath);

                // Stored coordinates are unflipped and 0-based, and Paint applies the flip when it
                // draws them.
                AddChessPiece(labelImage, file - 1, rank - 1);
            }
        }

        private void SetFlipBoardIcon(bool flipped)
        {
            if (flipped)
            {
                picFlipBoard.BorderStyle = BorderStyle.FixedSingle;
            }
            else
            {
                picFlipBoard.BorderStyle = BorderStyle.None;
            }
        }

        /// <summary>
        /// Draws the background at offset, then each piece at its square. Rank index 7 is drawn at
        /// the top. For example, with SquareSize 25, offset 0 and no flip, file 2 and rank 7 are
        /// drawn at (50, 0). When flipped, each index n is drawn as 7 - n.
        /// </summary>
        private void picSetupPosition_Paint(object sender, PaintEventArgs e)
        {
            // Check if the background image exists
            if (picSetupPosition.Image != null)
            {
                // Draw the background image
                e.Graphics.DrawImage(picSetupPosition.Image, new Rectangle(offset, offset, picSetupPosition.Width, picSetupPosition.Height));
            }

            // Draw chess pieces
            foreach (var piece in chessPieces)
            {
                int displayFile = piece.File;
                int displayRank = piece.Rank;

                if (Flipped)
                {
                    // Flip the board by adjusting file and rank
                    displayFile = 7 - displayFile;
                    displayRank = 7 - displayRank;
                }

                if (piece.Image != null)
                {
                    // Calculate the location on the board
                    Point location = new Point(displayFile * SquareSize + offset, (7 - displayRank) * SquareSize + offset);

                    // Draw the chess piece
                    e.Graphics.DrawImage(piece.Image, location);
                }
            }

            // The icon is refreshed on every paint, so it follows Flipped after
            // picFlipBoard_Click.
            SetFlipBoardIcon(Flipped);
        }

        private void btnApplyFEN_Click(object sender, EventArgs e)
        {
            // Get the position of the pieces
            byte[] pos = FEN.GetPositionFromFEN(txtFEN.Text);
            // A null result is treated as unparsable FEN. The current position is kept and an
            // error is shown.
            if (pos != null)
            {
                //Clear any selected pieces
                SelectedPiece = (byte)ChessPieces.EmptySquare;

                //Set the evaluated position
                byte[] evaluatedPosition = (byte[])pos.Clone();
                // A cloned copy is used, so later board edits do not change the array returned by
                // the parser.
                SearchedPosition = evaluatedPosition;
                SetupBoardPosition(evaluatedPosition);
            }
            else
            {
                MessageBox.Show("Invalid FEN position.", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Disposes and clears every piece image, then redraws all 64 squares from the array. When
        /// the board is flipped, it pre-flips file and rank so that DropPiece's own flip cancels
        /// out. For example, with size S, index 0 gives file 1 and rank 1, becomes file 8 and rank
        /// 8, is sent as pixel (7*S, 0), and DropPiece maps it back to file 1 and rank 1.
        /// </summary>
        private Image SetupBoardPosition(byte[] Position)
        {
            chessPieces.ForEach(p => p.Image?.Dispose());
            chessPieces.Clear();
            for (int curr = 0; curr < 64; curr++)
            {
                int file = curr % 8 + 1;
                int rank = curr / 8 + 1;

                if (Flipped)
                {
                    rank = 9 - rank;
                    file = 9 - file;
                }

                if (Position[curr] != (byte)ChessPieces.EmptySquare)
                {
                    imgPath = Path.Combine(GenericImagesFolder, $"{SquareSize}", PieceImageName[Position[curr] - 1]);
                }
                else
                {
                    imgPath = Path.Combine(GenericImagesFolder, $"{SquareSize}", "es.png");
                }

                // Passing false keeps DropPiece from writing SelectedPiece into the array during
                // the rebuild.
                DropPiece(Position, (file - 1) * SquareSize, (8 - rank) * SquareSize, false);
            }

            SetFlipBoardIcon(Flipped);

            return picSetupPosition.Image;
        }

        private void picFlipBoard_Click(object sender, EventArgs e)
        {
            // Piece coordinates do not change. Only the Paint mapping switches, and Refresh after
            // Invalidate repaints straight away.
            Flipped = !Flipped;

            picSetupPosition.Invalidate();
            picSetupPosition.Refresh();
        }

        private void btnClearPosition_Click(object sender, EventArgs e)
        {
            // Empties the array in place rather than replacing it.
            for (int i = 0; i < 64; i++)
            {
                SearchedPosition[i] = (byte)ChessPieces.EmptySquare;
            }
            // Resets SelectedPiece before the rebuild so DropPiece leaves the emptied array alone.
            UnhighlightPreviouslySelectedPiece();
            SetupBoardPosition(SearchedPosition);
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            UnhighlightPreviouslySelectedPiece();
            // Uses a fresh copy so later edits cannot change the shared initialPosition array.
            SearchedPosition = (byte[])PositionParser.initialPosition.Clone();
            SetupBoardPosition(SearchedPosition);
        }

        /// <summary>
        /// Clears the criteria and board, and also overwrites every remembered field at once. The
        /// dialog stays open, and a later Cancel does not bring the old values back.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            txtWhite.Text = string.Empty;
            txtBlack.Text = string.Empty;
            chkIgnoreColours.Checked = false;
            txtEvent.Text = string.Empty;
            txtSite.Text = string.Empty;
            txtAnnotator.Text = string.Empty;
            txtEloWMin.Text = string.Empty;
            txtEloWMax.Text = string.Empty;
            txtEloBMin.Text = string.Empty;
            txtEloBMax.Text = string.Empty;
            txtYear.Text = string.Empty;
            txtComplexityMin.Text = string.Empty;
            txtComplexityMax.Text = string.Empty;
            txtCommentsMin.Text = string.Empty;
            txtCommentsMax.Text = string.Empty;
            chkWhiteWin.Checked = true;
            chkBlackWin.Checked = true;
            chkDraw.Checked = true;
            chkIncomplete.Checked = true;
            cboECO.Text = string.Empty;
            UnhighlightPreviouslySelectedPiece();
            // This reference is soon replaced, because UpdateRememberingFields stores
            // SearchedPosition, which is the clone made on the next line.
            PreviousSearchedPosition = PositionParser.initialPosition;
            SearchedPosition = (byte[])PreviousSearchedPosition.Clone();
            // The boxes were emptied above, so the int.Parse calls inside see empty text and store
            // the defaults 0, 4000, 0 and 500.
            UpdateRememberingFields();
            SearchedEndgameIndex = -1;
            SetSelectedEndgameCheckBox(SearchedEndgameIndex);
            btnStart_Click(sender, e);
        }

        /// <summary>
        /// Unchecks the buttons in TabIndex order until it reaches the target index, then checks
        /// that button and stops. An index of -1 or one out of range leaves every button unchecked.
        /// </summary>
        private void SetSelectedEndgameCheckBox(int searchedEndgameIndex)
        {
            // Collect all tabEndgame checkboxes and sort them by TabIndex
            var checkBoxes = tabEndgame.Controls
                .OfType<RadioButton>()
                .OrderBy(r => r.TabIndex)  // Ensure order based on TabIndex
                .ToList();

            // Loop over the sorted checkboxes
            for (int i = 0; i < checkBoxes.Count; i++)
            {
                var checkBox = checkBoxes[i];

                checkBox.Checked = false;

                // Perform the check based on the selected checkbox index
                if (searchedEndgameIndex == i)
                {
                    checkBox.Checked = true;
                    return;
                }
            }
        }
        /// <summary>
        /// Reads the number just before the last dot in the combo text and shows the text from the
        /// move numbered six lower, or from "1." when that would be 0 or less. For example, text
        /// ending in "9.Qd2" gives 9, so the label shows the first three characters, then ": ",
        /// then the text from the last "3." onward.
        /// </summary>
        private void cboECO_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Find the last occurrence of a dot (".")
            int lastDotIndex = cboECO.Text.LastIndexOf('.');

            // Check if there is at least one dot
            if (lastDotIndex != -1)
            {
                // Find the previous space before the last dot
                int spaceIndex = cboECO.Text.LastIndexOf(' ', lastDotIndex - 1);

                // Check if there is a space before the last dot
                if (spaceIndex != -1)
                {
                    // Extract the substring between the space and the last dot
                    string valueAsString = cboECO.Text.AsSpan(spaceIndex + 1, lastDotIndex - spaceIndex - 1).ToString();
                    int value;

                    if (int.TryParse(valueAsString, out value))
                    {
                        string stringToFind = value - 6 > 0 ? $"{value - 6}." : $"1.";

                        lblECOInfo.Text = cboECO.Text[..3] + ": " + cboECO.Text.AsSpan(cboECO.Text.LastIndexOf(stringToFind)).ToString();
                    }
                }
            }
        }

        private void btnGamePosition_Click(object sender, EventArgs e)
        {
            // When no game is open, nothing happens and the current board stays.
            if (GMForm.CurrentGame != null)
            {
                // Resets SelectedPiece so the rebuild cannot clear any square of the game
                // position.
                SelectedPiece = (byte)ChessPieces.EmptySquare;
                //Set the evaluated position
                byte[] evaluatedPosition = (byte[])GMForm.CurrentGame.GamePosition.Clone();
                SearchedPosition = evaluatedPosition;
                SetupBoardPosition(evaluatedPosition);
            }
        }

        #endregion
        /// <summary>
        /// Disposes the designer components container and then lets the base Form dispose of
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
