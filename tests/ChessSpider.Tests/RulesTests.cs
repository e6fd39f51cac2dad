/*
 * Checks PositionParser's replay of SAN tokens: castling, en passant, promotion, pins, variations,
 * illegal moves and the piece-count cutoff. Also checks the move-list cleaner, board images,
 * repertoire file reading and saving, and the result filter text. Replay walks a PositionParser
 * one token at a time, carrying the counts, the variation stack and the from and to squares
 * between calls.
 */
namespace ChessSpider.Tests;

/// <summary>
/// The rules the jobs rest on: replaying moves, the move lists, board pictures and repertoire files.
/// </summary>
public class RulesTests
{
    /// <summary>
    /// Plays the tokens from start and returns the position after each, stopping at an error.
    /// </summary>
    static List<byte[]> Replay(string tokens, out bool error, byte[] start = null, byte[] searched = null)
    {
        var parser = new PositionParser();
        // The side to move is always White, so tests that use a custom start give White the first
        // move.
        parser.InitPositionInfo(start ?? PositionParser.initialPosition, ref parser.LastPosition, ref parser.ParentPosition, ref parser.posStack, (byte)Side.white);
        var positions = new List<byte[]>();
        var counts = new byte[12];
        var stack = new Stack<byte[]>();
        int from = 0, to = 0;
        error = false;
        // Each token, including a bracketed one such as "(c5" or "d6)", adds exactly one entry, so
        // list indexes follow token positions.
        foreach (string token in tokens.Split(' '))
        {
            positions.Add(parser.GetCurrentPosition(token, ref error, ref counts, searched, ref from, ref to, ref stack, false).Position);
            // The entry for the failing token is kept before stopping, so the list's last entry is
            // the position after the error.
            if (error) break;
        }
        return positions;
    }

    static byte[] Fen(string placement) => FEN.GetPositionFromFEN(placement);

    [Fact]
    public void MovesReplayWithCastlingEnPassantAndPromotion()
    {
        Assert.Equal(Fen("r1bqkb1r/1ppp1ppp/p1n2n2/4p3/B3P3/5N2/PPPP1PPP/RNBQ1RK1"), Replay("e4 e5 Nf3 Nc6 Bb5 a6 Ba4 Nf6 O-O", out _).Last());
        // Castling written with zeros, "0-0-0", replays the same as "O-O-O".
        Assert.Equal(Fen("2kr1bnr/pppqpppp/2n5/3p1b2/3P1B2/2N5/PPPQPPPP/2KR1BNR"), Replay("d4 d5 Nc3 Nc6 Bf4 Bf5 Qd2 Qd7 O-O-O 0-0-0", out _).Last());
        // exd6 is an en passant capture: the d5 pawn leaves the board.
        Assert.Equal(Fen("rnbqkb1r/ppp1pppp/3P1n2/8/8/8/PPPP1PPP/RNBQKBNR"), Replay("e4 Nf6 e5 d5 exd6", out _).Last());
        Assert.Equal(Fen("k3Q3/8/8/8/8/8/8/K7"), Replay("e8=Q", out _, Fen("k7/4P3/8/8/8/8/8/K7")).Last());
        // A promotion without "=" and with a check sign still makes a knight.
        Assert.Equal(Fen("k3N3/8/8/8/8/8/8/K7"), Replay("e8N+", out _, Fen("k7/4P3/8/8/8/8/8/K7")).Last());
    }

    [Fact]
    public void OfTwoKnightsThatReachTheSquareThePinnedOneStays()
    {
        // The b4 bishop pins the c3 knight to the king on e1, so Ne4 must be the g3 knight's move.
        Assert.Equal(Fen("4k3/8/8/8/1b2N3/2N5/8/4K3"), Replay("Ne4", out bool error, Fen("4k3/8/8/8/1b6/2N3N1/8/4K3")).Last());
        Assert.False(error);
    }

    [Fact]
    public void VariationsReplaceTheLastMoveAndReturnWhereTheLineStood()
    {
        // The tokens are e4, e5, (c5, Nf3, (Nc3, Nc6), d6), Nf3. Index 2 replaces e5 with c5.
        // Index 5 closes the inner line, index 6 goes back to the Nf3 line, and index 7 returns to
        // the main line after e5.
        var positions = Replay("e4 e5 (c5 Nf3 (Nc3 Nc6) d6) Nf3", out bool error);
        Assert.False(error);
        Assert.Equal(Ui.After("e4 c5"), positions[2]);
        Assert.Equal(Ui.After("e4 c5 Nc3 Nc6"), positions[5]);
        Assert.Equal(Ui.After("e4 c5 Nf3 d6"), positions[6]);
        Assert.Equal(Ui.After("e4 e5 Nf3"), positions[7]);
    }

    [Fact]
    public void AnUnplayableTokenIsAnErrorAndKeepsThePosition()
    {
        var positions = Replay("e4 e5 Ke3", out bool error);
        Assert.True(error);
        // The illegal king move leaves the board as it was after e5.
        Assert.Equal(positions[1], positions[2]);
    }

    [Fact]
    public void ThePieceCountFilterStopsOnceTheSearchedPositionCantBeReached()
    {
        // The two searched count arrays differ only in their last entry, 8 against 7; only the
        // first stops the replay with an error.
        Replay("e4 d5 exd5 Qxd5", out bool error, searched: [2, 2, 2, 1, 1, 8, 2, 2, 2, 1, 1, 8]);
        Assert.True(error);
        Replay("e4 d5 (d6 d4) exd5", out error, searched: [2, 2, 2, 1, 1, 8, 2, 2, 2, 1, 1, 7]);
        Assert.False(error);
        // Without a searched array, there is no cutoff and no error.
        Replay("e4 d5 exd5 Qxd5", out error);
        Assert.False(error);
    }

    [Fact]
    public void TheMoveListKeepsOnlyMovesAndVariationBrackets()
    {
        string notation = "1. e4 {Best by test} e5 $1 2.Nf3!? (2. f4 exf4 (2... d5) 3. Nf3) 2... Nc6 3. Bb5 ; Spanish\n a6 4. O-O Z0 1/2-1/2";
        // Move numbers, brace and semicolon comments, $ codes, !? marks and the result are
        // dropped. Brackets and the Z0 token remain.
        Assert.Equal("e4 e5 Nf3 (f4 exf4 (d5) Nf3) Nc6 Bb5 a6 O-O Z0", Helpers.ModifyPGNmoves(notation));
        var games = new PgnLoader().LoadGamesFromFile(new StreamReader(Path.Combine(AppContext.BaseDirectory, "Data", "Morphy to Kasparov.pgn")), new Label());
        Ui.Pump(() => games.IsCompleted);
        // In games without variations, Complexity equals PlyCount.
        Assert.All(games.Result.Where(g => !g.Notation.Contains("(")), g => Assert.Equal(g.PlyCount, g.Complexity));
    }

    [Fact]
    public void BoardPicturesShowEachPieceOnItsSquareBothWaysRound()
    {
        byte[] position = new byte[64];
        position[PositionParser.GetFlatSquare(1, 1)] = (byte)ChessPieces.BlackKing;
        // The lone black king's pixel at (12, 187) moves to (187, 12) when the image is flipped.
        Assert.Equal(Color.FromArgb(32, 32, 32).ToArgb(), position.GetImage(false).GetPixel(12, 187).ToArgb());
        Assert.Equal(Color.FromArgb(32, 32, 32).ToArgb(), position.GetImage(true).GetPixel(187, 12).ToArgb());
        Assert.NotEqual(Color.FromArgb(32, 32, 32).ToArgb(), position.GetImage(true).GetPixel(12, 187).ToArgb());
    }

    [Fact]
    public void RepertoireFilesReadMoveAndFenLinesAndSaveThemBack()
    {
        // A move line with a check sign and a placement-only FEN line each give one position; the
        // blank line is skipped.
        string file = Ui.WriteFile("rep.txt", "1. e4 e5 2. Nf3+\n\nrnbqkbnr/pppppppp/8/8/3P4/8/PPP1PPPP/RNBQKBNR\n");
        new RepertoireLineParser().GetWhitePositions(file, out var positions);
        Assert.Equal([Ui.After("e4 e5 Nf3"), Ui.After("d4")], positions);
        Assert.Equal(2, RepertoireLineParser.WhiteRepertoireLines.Count);

        positions.Reverse();
        // Saved in reverse order, the positions read back as black positions in that same order.
        Assert.True(new Repertoire().SaveRepertoirePositions(file, positions));
        new RepertoireLineParser().GetBlackPositions(file, out var saved);
        Assert.Equal(positions, saved);

        File.WriteAllText(file, "1. e4 e5 2. Ke3");
        new RepertoireLineParser().GetBlackPositions(file, out saved);
        // A line with an illegal move gives null, while AllBlackPositions still holds the last
        // good read.
        Assert.Null(saved);
        Assert.Equal(positions, RepertoireLineParser.AllBlackPositions);
    }

    [Fact]
    public void ResultFilterListsTheTickedResults()
    {
        // Ticked results come out in a fixed order, 1-0, 0-1, 1/2-1/2, *, quoted and bracketed;
        // with none ticked the result is an empty string.
        Assert.Equal("('1-0', '0-1', '1/2-1/2', '*')", FilterGamesForm.GetResultFilter(true, true, true, true));
        Assert.Equal("('1-0', '1/2-1/2')", FilterGamesForm.GetResultFilter(true, false, true, false));
        Assert.Equal("('*')", FilterGamesForm.GetResultFilter(false, false, false, true));
        Assert.Equal("", FilterGamesForm.GetResultFilter(false, false, false, false));
    }
}
