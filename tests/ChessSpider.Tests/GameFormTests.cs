namespace ChessSpider.Tests;

/// <summary>
/// The main window's jobs, run through GameForm as the program joins it.
/// </summary>
public class GameFormTests
{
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
}
