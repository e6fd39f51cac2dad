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

    static int CurrentPly(GameForm form) => Ui.Get<int>(form, "CurrentPly");

    [Fact]
    public void StartListsTheFallbackGamesWithGameOneOnTheBoard()
    {
        using var form = Ui.Start();
        Assert.Equal(4, Ui.Rows(form));
        Assert.Equal("4 games", Ui.Get<Label>(form, "lblInfo").Text);
        Assert.Equal(1, form.CurrentGame.GameNumber);
        Assert.Equal(PositionParser.initialPosition, GameForm.Position);
        Assert.Equal(45, Ui.Get<List<LinkLabel>>(form, "Links").Count(l => l.Tag is int));
    }

    [Fact]
    public void OpeningAFileListsItsGamesAndAMissingFileIsRefused()
    {
        using var form = Ui.Start();
        string file = Ui.WritePgn("own.pgn", OwnGames);
        Ui.Answer(file);
        Ui.Click(form, "menuGameForm_File_OpenPGN");
        Ui.Pump(() => Ui.Rows(form) == 2 && form.CurrentGame.White == "Smith");
        Assert.Equal(file, Properties.Settings.Default.RecentFiles[0]);

        Ui.Answer("OK");
        Ui.Call(form, "SetCurrentFile", file + ".gone");
        Assert.Equal(["File does not exist. Please try another file."], Ui.Messages);
    }

    [Fact]
    public void GamesAreChosenFromTheListAndThePastTheEndsIsSaid()
    {
        using var form = Ui.Start();
        Ui.Click(form, "menuGame_LoadNextGame");
        Ui.Pump(() => form.CurrentGame.White == "Morphy, Paul");
        Ui.Call(form, "btnMoveToBottom_Click", form, EventArgs.Empty);
        Assert.Equal("Kasparov, Garry", form.CurrentGame.White);
        Ui.Answer("OK");
        Ui.Call(form, "menuGame_LoadNextGame_Click", form, EventArgs.Empty);
        Assert.Equal(["No more games here!"], Ui.Messages);
        Ui.Call(form, "btnMoveToTop_Click", form, EventArgs.Empty);
        Assert.Equal("Anderssen, Adolf", form.CurrentGame.White);
    }

    [Fact]
    public void PlayingThroughFollowsVariationsInTheBoardAndTheNotation()
    {
        using var form = Ui.Start();
        Ui.Call(form, "LoadGame", 2, true, 28);
        var links = Ui.Get<List<LinkLabel>>(form, "Links");
        Assert.Equal(form.CurrentGame.SplitMoves.Length, links.Count(l => l.Tag is int));

        Ui.Get<PictureBox>(form, "picMoveNext").GetType();
        form.GetType().GetMethod("GameForm_KeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, [form, new KeyEventArgs(Keys.OemPeriod)]);
        Ui.Pump(() => CurrentPly(form) == 40);
        Assert.Equal(Ui.After("e4 e5 Nf3 d6 d4 Bg4 dxe5 Bxf3 Qxf3 dxe5 Bc4 Nf6 Qb3 Qe7 Nc3 c6 Bg5 b5 Nxb5 cxb5 Bxb5+ Nbd7 O-O-O Rd8 Rxd7 Rxd7 Rd1 Qe6 Bxd7+"), GameForm.Position);

        Ui.Call(form, "picMoveBackNested_Click", form, EventArgs.Empty);
        Assert.Equal(FEN.GetPositionFromFEN("7r/p2Bkp1p/5p2/4p3/1b2P3/8/PPP2PPP/2KR4"), GameForm.Position);
        Assert.Equal(39, links.Single(l => l.BackColor == GameForm.ObmeToBlue).Tag);

        var diagram = links.Single(l => l.Name == "Diagram 1").Controls.OfType<PictureBox>().Single();
        typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(diagram, [EventArgs.Empty]);
        Assert.True(Ui.Get<Dictionary<string, ImageInfo>>(form, "textToImageMap")["Diagram 1"].BlackPerspective);
    }
}
