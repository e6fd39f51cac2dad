/*
 * Drives the main window through its own handlers, mostly by calling private members by name, and
 * checks what the user would see: listed rows, the info label, the shown game and ply, the board,
 * and the messages. The tests use the four fallback games or PGN text written to a file from the
 * constants below. Each test starts a fresh form. Filter criteria live in static fields on
 * FilterGamesForm, and Filter clears them before setting new ones, so criteria never carry over
 * from an earlier call. Saved settings pass from one start to the next only when a start is asked
 * to keep them.
 */
namespace ChessSpider.Tests;

/// <summary>
/// The main window's jobs, run through GameForm as the program joins it, on the fallback games
/// (Anderssen, Morphy with variations and a diagram, Byrne - Fischer, Kasparov) or a file of our own.
/// </summary>
public class GameFormTests
{
    /// <summary>
    /// The first game doesn't reach 1. e4; the second reaches R - R at its first move.
    /// </summary>
    const string OwnGames = """
        [White "Smith"]
        [Black "Jones"]
        [Result "*"]

        1. d4 d5 *

        [White "Brown"]
        [Black "Smith"]
        [Result "1/2-1/2"]
        [FEN "r3k3/8/8/8/n7/8/8/R3K3 w - - 0 1"]

        1. Rxa4 Kd7 1/2-1/2

        """;

    /// <summary>
    /// Black keeps the rook against White's bishop (R - B), then against White's knight (R - N),
    /// after White's first move.
    /// </summary>
    const string BlackRookEndings = """
        [White "Bishop"]
        [Black "Rook"]
        [Result "*"]
        [FEN "r4k2/8/8/8/n7/8/8/3BK3 w - - 0 1"]

        1. Bxa4 Kf7 *

        [White "Knight"]
        [Black "Rook"]
        [Result "*"]
        [FEN "r4k2/8/8/8/b7/8/1N6/4K3 w - - 0 1"]

        1. Nxa4 Kf7 *

        """;

    /// <summary>
    /// R - R after 1. Rxa4 for one ply only, then for good after 2. Kxc1; with its PlyCount tag
    /// the endgame search asks that the endgame last.
    /// </summary>
    const string LastingRookEnding = """
        [White "Promotion"]
        [Black "Rook"]
        [Result "*"]
        [PlyCount "4"]
        [FEN "r6k/8/8/8/n7/8/2pK4/R7 w - - 0 1"]

        1. Rxa4 c1=N 2. Kxc1 Kg7 *

        """;

    /// <summary>
    /// The ply the board now shows; the play-through, search and restore tests compare it with the
    /// ply they expect.
    /// </summary>
    static int CurrentPly(GameForm form) => Ui.Get<int>(form, "CurrentPly");

    [Fact]
    public void StartListsTheFallbackGamesWithGameOneOnTheBoard()
    {
        using var form = Ui.Start();
        // The four fallback games fill the list; the label counts them as "4 games".
        Assert.Equal(4, Ui.Rows(form));
        Assert.Equal("4 games", Ui.Get<Label>(form, "lblInfo").Text);
        Assert.Equal(1, form.CurrentGame.GameNumber);
        Assert.Equal(PositionParser.initialPosition, GameForm.Position);
        // Links with an int Tag are the move links, one per SplitMoves entry as the play-through
        // test confirms; other links such as diagrams are not counted, so 45 is game one's move
        // count.
        Assert.Equal(45, Ui.Get<List<LinkLabel>>(form, "Links").Count(l => l.Tag is int));
    }

    [Fact]
    public void OpeningAFileListsItsGamesAndAMissingFileIsRefused()
    {
        using var form = Ui.Start();
        string file = Ui.WriteFile("own.pgn", OwnGames);
        Ui.Answer(file);
        Ui.Click(form, "menuGameForm_File_OpenPGN");
        // The menu's load finishes after the click returns, so the test waits until both the two
        // rows and the first own game are shown.
        Ui.Pump(() => Ui.Rows(form) == 2 && form.CurrentGame.White == "Smith");
        // The file just opened goes to the head of the recent-files list.
        Assert.Equal(file, Properties.Settings.Default.RecentFiles[0]);
        // The Notation column stays hidden after a file is loaded.
        Assert.False(Ui.Get<DataGridView>(form, "dgvGames").Columns["Notation"].Visible);

        // A file that can't be read, or whose first game has no valid FEN, leaves the next file
        // loadable.
        Assert.IsType<IOException>(Record.Exception(() => Ui.Call(form, "SetCurrentFile", "/proc/self/mem")));
        // Three "Invalid FEN position." messages are expected across the bad file and the good one
        // that follows it.
        Ui.Answer("OK", "OK", "OK");
        // The FEN tag's placement "x" cannot be read, so this file's first game has no valid start
        // position.
        Ui.Call(form, "SetCurrentFile", Ui.WriteFile("bad.pgn", "[FEN \"x w - - 0 1\"]\n\n1. e4 *\n"));
        Ui.Call(form, "SetCurrentFile", Ui.WriteFile("two.pgn", OwnGames + OwnGames));
        Assert.Equal(Enumerable.Repeat("Invalid FEN position.", 3), Ui.Messages);
        // Four rows: two.pgn holds two copies of the two own games.
        Assert.Equal(4, Ui.Rows(form));

        Ui.Answer("OK");
        Ui.Call(form, "SetCurrentFile", file + ".gone");
        // A missing path is refused with this message, and nothing is loaded.
        Assert.Equal(["File does not exist. Please try another file."], Ui.Messages);
    }

    [Fact]
    public void GamesAreChosenFromTheListAndThePastTheEndsIsSaid()
    {
        // No recent file, so the start shows the fallback games; game 3 at ply 5 is the remembered
        // place.
        Properties.Settings.Default.RecentFiles = null;
        Properties.Settings.Default.LastGameNumber = 3;
        Properties.Settings.Default.LastPlyNumber = 5;
        // keepSettings lets this start restore game 3, so Load Next goes to game 4, the last one.
        using var form = Ui.Start(keepSettings: true);
        Ui.Click(form, "menuGame_LoadNextGame");
        Ui.Pump(() => form.CurrentGame.White == "Kasparov, Garry");
        Ui.Call(form, "btnMoveToTop_Click", form, EventArgs.Empty);
        Assert.Equal("Anderssen, Adolf", form.CurrentGame.White);
        Ui.Call(form, "btnMoveToBottom_Click", form, EventArgs.Empty);
        Assert.Equal("Kasparov, Garry", form.CurrentGame.White);
        Ui.Answer("OK");
        // From the last game, Load Next has nowhere to go and says so.
        Ui.Call(form, "menuGame_LoadNextGame_Click", form, EventArgs.Empty);
        Assert.Equal(["No more games here!"], Ui.Messages);

        // A random pick of the game already shown is tried again.
        do
        {
            var shown = form.CurrentGame;
            Ui.Click(form, "menuGame_LoadRandomGames");
            Ui.Pump(() => form.CurrentGame != shown);
        }
        while (form.CurrentGame.GameNumber == 4);
        // The grid's current row must follow the random pick; its first cell holds the game
        // number.
        Assert.Equal(form.CurrentGame.GameNumber.ToString(), Ui.Get<DataGridView>(form, "dgvGames").CurrentRow.Cells[0].Value.ToString());

        // A start that restores the last game makes its row the current one.
        Properties.Settings.Default.LastGameNumber = 4;
        using var restarted = Ui.Start(keepSettings: true);
        Ui.Answer("OK");
        // The restored game is game 4, so Load Next again reports that no games remain.
        Ui.Call(restarted, "menuGame_LoadNextGame_Click", restarted, EventArgs.Empty);
        Assert.Equal(["No more games here!"], Ui.Messages);
    }

    [Fact]
    public void PlayingThroughFollowsVariationsInTheBoardAndTheNotation()
    {
        using var form = Ui.Start();
        // Opens game 2 at ply 28.
        Ui.Call(form, "LoadGame", 2, true, 28);
        var links = Ui.Get<List<LinkLabel>>(form, "Links");
        // Game 2 has variations and a diagram, yet the move links still match SplitMoves one for
        // one.
        Assert.Equal(form.CurrentGame.SplitMoves.Length, links.Count(l => l.Tag is int));

        // The period key is sent through the form's KeyDown handler, and the board moves on to ply
        // 40.
        form.GetType().GetMethod("GameForm_KeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, [form, new KeyEventArgs(Keys.OemPeriod)]);
        Ui.Pump(() => CurrentPly(form) == 40);
        // Ply 40 shows a line only 29 moves deep, so plies count SplitMoves entries, not moves on
        // the board.
        Assert.Equal(Ui.After("e4 e5 Nf3 d6 d4 Bg4 dxe5 Bxf3 Qxf3 dxe5 Bc4 Nf6 Qb3 Qe7 Nc3 c6 Bg5 b5 Nxb5 cxb5 Bxb5+ Nbd7 O-O-O Rd8 Rxd7 Rxd7 Rd1 Qe6 Bxd7+"), GameForm.Position);

        // Move Back Nested goes back one ply to 39; the link of the shown ply is the only one
        // painted ObmeToBlue.
        Ui.Call(form, "picMoveBackNested_Click", form, EventArgs.Empty);
        Assert.Equal(FEN.GetPositionFromFEN("7r/p2Bkp1p/5p2/4p3/1b2P3/8/PPP2PPP/2KR4"), GameForm.Position);
        Assert.Equal(39, links.Single(l => l.BackColor == GameForm.ObmeToBlue).Tag);

        var diagram = links.Single(l => l.Name == "Diagram 1").Controls.OfType<PictureBox>().Single();
        // Clicking the diagram's picture turns that diagram to Black's side in textToImageMap.
        typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(diagram, [EventArgs.Empty]);
        Assert.True(Ui.Get<Dictionary<string, ImageInfo>>(form, "textToImageMap")["Diagram 1"].BlackPerspective);
    }

    [Fact]
    public void RotatingTheBoardTurnsTheCornerLabel()
    {
        using var form = Ui.Start();
        Ui.Call(form, "picFlipBoard_Click", form, EventArgs.Empty);
        // After a flip, the corner square label reads h8.
        Ui.Pump(() => Ui.Get<Label>(form, "lblCoordinate").Text == "h8");

        // A repaint of the same board keeps its buffer.
        form.Refresh();
        var buffer = Ui.Get<Bitmap>(form, "buffer");
        form.Refresh();
        Assert.Same(buffer, Ui.Get<Bitmap>(form, "buffer"));
    }

    /// <summary>
    /// Sets the remembered filter fields as Filter Games' Search does, then updates the list.
    /// </summary>
    static int Filter(GameForm form, Action set)
    {
        // The search fields are static on FilterGamesForm, so they are cleared first to keep
        // earlier criteria out of this search.
        Ui.Call(form, "ClearSearchFields");
        set();
        Ui.Call(form, "UpdateList");
        return Ui.Rows(form);
    }

    [Fact]
    public void TheHeaderFilterListsTheMatchingGamesAndClearFilterAllAgain()
    {
        using var form = Ui.Start();
        // Lower-case "morphy" finds game 2, so name matching ignores case.
        Assert.Equal(1, Filter(form, () => FilterGamesForm.PreviousWhite = "morphy"));
        Assert.Equal("1 game", Ui.Get<Label>(form, "lblInfo").Text);
        Assert.False(Ui.Get<DataGridView>(form, "dgvGames").Columns["Notation"].Visible);
        // The Fischer game has Fischer as Black. It is found by the White field only when colours
        // are ignored, as the next line's 0 shows.
        Assert.Equal(1, Filter(form, () => { FilterGamesForm.PreviousWhite = "Fischer"; FilterGamesForm.PreviousIgnoreColours = true; }));
        Assert.Equal(0, Filter(form, () => FilterGamesForm.PreviousWhite = "Fischer"));
        Assert.Equal(1, Filter(form, () => FilterGamesForm.PreviousEloWMin = "2800"));
        Assert.Equal(1, Filter(form, () => FilterGamesForm.PreviousYear = "1858"));
        // The ECO value still matches with a trailing space.
        Assert.Equal(1, Filter(form, () => FilterGamesForm.PreviousECO = "B07 "));
        Assert.Equal(1, Filter(form, () => FilterGamesForm.PreviousWhiteWin = false));
        Assert.Equal(1, Filter(form, () => FilterGamesForm.PreviousCommentsMin = 1));
        Ui.Call(form, "btnClearFilter_Click", form, EventArgs.Empty);
        // Clear Filter brings back all four games.
        Assert.Equal(4, Ui.Rows(form));

        // Text pasted into a number box is refused and the dialog stays open.
        using var filter = new FilterGamesForm(form);
        filter.Show();
        Ui.Get<TextBox>(filter, "txtComplexityMin").Text = "12a";
        Ui.Answer("OK");
        // "12a" is refused with "Invalid number.", and the dialog stays visible for the value to
        // be fixed.
        Ui.Call(filter, "btnSearch_Click", filter, EventArgs.Empty);
        Assert.Equal(["Invalid number."], Ui.Messages);
        Assert.True(filter.Visible);
    }

    [Fact]
    public void APositionSearchListsTheGamesThatReachItAndOpensThemThere()
    {
        using var form = Ui.Start();
        // With this flag set, the position search below opens the found game at the searched
        // position.
        form.FromSetupPosition = true;
        // Only game 2 reaches this 28-move position. It opens at ply 29, matching how the
        // play-through test counts plies.
        Assert.Equal(1, Filter(form, () => FilterGamesForm.PreviousSearchedPosition = Ui.After("e4 e5 Nf3 d6 d4 Bg4 dxe5 Bxf3 Qxf3 dxe5 Bc4 Nf6 Qb3 Qe7 Nc3 c6 Bg5 b5 Nxb5 cxb5 Bxb5+ Nbd7 O-O-O Rd8 Rxd7 Rxd7 Rd1 Qb4")));
        Assert.Equal("Morphy, Paul", form.CurrentGame.White);
        Assert.Equal(29, CurrentPly(form));

        Ui.Call(form, "btnClearFilter_Click", form, EventArgs.Empty);
        // Ply 1 of game 2 is the position after 1. e4; Find Position searches the board's own
        // position.
        Ui.Call(form, "GotoPosition", form.CurrentGame.StartingPosition, 1, true);
        Ui.Call(form, "menuPosition_FindPosition_Click");
        // Three games reach 1. e4 and the board stays at ply 1.
        Assert.Equal(3, Ui.Rows(form));
        Assert.Equal(1, CurrentPly(form));

        // A click on Kasparov's row, the third, opens game 4 where 1. e4 is reached.
        var grid = Ui.Get<DataGridView>(form, "dgvGames");
        // The handler is called directly, so the grid's current cell is set to the row being
        // clicked first.
        grid.CurrentCell = grid.Rows[2].Cells[0];
        Ui.Call(form, "dgvGames_CellClick", grid, new DataGridViewCellEventArgs(0, 2));
        Assert.Equal(4, form.CurrentGame.GameNumber);
        Assert.Equal(1, CurrentPly(form));
    }

    [Fact]
    public void AnEndgameSearchListsTheGamesThatReachIt()
    {
        using var form = Ui.Start();
        Ui.Call(form, "SetCurrentFile", Ui.WriteFile("own.pgn", OwnGames + BlackRookEndings + LastingRookEnding));
        // Five games are loaded. Index 0 lists two of them; the first listed game, the second own
        // game, is shown at ply 1, just after the endgame is reached.
        Assert.Equal(2, Filter(form, () => FilterGamesForm.PreviousEndgameSearchedIndex = 0));
        Assert.Equal("Brown", form.CurrentGame.White);
        Assert.Equal(1, CurrentPly(form));
        // Indexes 12 and 16 each list one game: the bishop game, then the knight game.
        Assert.Equal(1, Filter(form, () => FilterGamesForm.PreviousEndgameSearchedIndex = 12));
        Assert.Equal("Bishop", form.CurrentGame.White);
        Assert.Equal(1, Filter(form, () => FilterGamesForm.PreviousEndgameSearchedIndex = 16));
        Assert.Equal("Knight", form.CurrentGame.White);

        // With a position search as well, every game that reaches both is listed.
        Ui.Call(form, "SetCurrentFile", Ui.WriteFile("own.pgn", OwnGames + OwnGames + OwnGames));
        // Six games are loaded. Combined with index 0, the position after 1. Rxa4 is reached by
        // the three copies of the second own game.
        Assert.Equal(3, Filter(form, () => { FilterGamesForm.PreviousSearchedPosition = FEN.GetPositionFromFEN("r3k3/8/8/8/R7/8/8/4K3"); FilterGamesForm.PreviousEndgameSearchedIndex = 0; }));
    }

    [Fact]
    public void TheCurrentGamesPlayersEventSiteAndEcoListTheirGames()
    {
        using var form = Ui.Start();
        // Game 3 from its first ply; its Black and its ECO code each list exactly one game.
        Ui.Call(form, "LoadGame", 3, true, 0);
        Ui.Call(form, "menuGame_GetCurrentBlack_Click", form, EventArgs.Empty);
        Assert.Equal(1, Ui.Rows(form));
        Assert.Equal("Fischer, Robert James", form.CurrentGame.Black);
        Ui.Call(form, "btnClearFilter_Click", form, EventArgs.Empty);
        Ui.Call(form, "menuGame_GetCurrentECO_Click", form, EventArgs.Empty);
        Assert.Equal(1, Ui.Rows(form));
    }

    [Fact]
    public void ExportedGamesOpenAsTheSameGames()
    {
        using var form = Ui.Start();
        // The export target sits in the same folder as the scratch x.pgn.
        string file = Path.Combine(Path.GetDirectoryName(Ui.WriteFile("x.pgn", "")), "export.pgn");
        // The first answer names the file to save; the second closes the success message.
        Ui.Answer(file, "OK");
        Ui.Click(form, "menuGame_ExportGames");
        Assert.Equal(["Successfully exported 4 games."], Ui.Messages);
        var before = Ui.Get<System.Data.DataTable>(form, "Games").Rows.Cast<System.Data.DataRow>().Select(r => r["White"] + " " + r["Notation"]).ToList();
        Ui.Call(form, "SetCurrentFile", file);
        // Reopening the export gives the same White and Notation, row for row and in the same
        // order.
        Assert.Equal(before, Ui.Get<System.Data.DataTable>(form, "Games").Rows.Cast<System.Data.DataRow>().Select(r => r["White"] + " " + r["Notation"]));
    }

    [Fact]
    public void ExitSavesTheGameAndPlyThatTheNextStartShows()
    {
        // Not disposed with using, because Close ends the form after the exit question is answered
        // Yes.
        var form = Ui.Start();
        Ui.Call(form, "LoadGame", 3, true, 7);
        Ui.Answer("Yes");
        form.Close();
        Assert.Equal(["Are you sure you want to exit?"], Ui.Messages);
        // Exit stores game 3 and ply 7, and a start that keeps settings shows that game and ply
        // again.
        Assert.Equal(3, Properties.Settings.Default.LastGameNumber);
        Assert.Equal(7, Properties.Settings.Default.LastPlyNumber);
        using var next = Ui.Start(keepSettings: true);
        Assert.Equal(3, next.CurrentGame.GameNumber);
        Assert.Equal(7, CurrentPly(next));
    }

    [Fact]
    public void StopEndsALongSearchEarly()
    {
        using var form = Ui.Start();
        // The second own game becomes 1. e4 e5 with no FEN tag, so only it reaches the position
        // after 1. e4, as the next line asserts.
        Ui.Call(form, "SetCurrentFile", Ui.WriteFile("own.pgn", OwnGames.Replace("1. Rxa4 Kd7", "1. e4 e5").Replace("[FEN \"r3k3/8/8/8/n7/8/8/R3K3 w - - 0 1\"]", "")));
        Assert.Equal(1, Filter(form, () => FilterGamesForm.PreviousSearchedPosition = Ui.After("e4")));

        // UpdateList is started directly to get its Task, and it reuses the search fields left set
        // above; Stop is pressed while it runs.
        var search = (Task)form.GetType().GetMethod("UpdateList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, []);
        Ui.Get<Button>(form, "btnStop").PerformClick();
        Ui.Pump(() => search.IsCompleted);
        // A stopped search lists no rows and turns the menu back on.
        Assert.Equal(0, Ui.Rows(form));
        Assert.True(Ui.Get<MenuStrip>(form, "menuGameForm").Enabled);
    }

    [Fact]
    public void HelpHandsThePdfToTheViewerAndAboutNamesTheProgram()
    {
        using var form = Ui.Start();
        string shown = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        // The viewer script records its argument only when that argument is an existing file.
        string viewer = Ui.WriteFile("viewer", $"#!/bin/sh\n[ -f \"$1\" ] && echo \"$1\" > {shown}\n");
        System.Diagnostics.Process.Start("chmod", $"+x {viewer}").WaitForExit();
        Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
        Environment.CurrentDirectory = AppContext.BaseDirectory;
        Ui.Click(form, "menuHelp_Help");
        // The wait succeeds only once Help has passed the viewer the path of an existing
        // ChessSpider!.pdf.
        Ui.Pump(() => File.Exists(shown) && File.ReadAllText(shown).Contains("ChessSpider!.pdf"));

        Ui.Answer("OK");
        Ui.Click(form, "menuHelp_About");
        Assert.StartsWith("ChessSpider! 4.0", Ui.Messages.Single());
    }
}
