/*
 * Checks the Spider. PositionCrawler copies the games of a PGN file that reach listed positions
 * and pass an Elo rule into _White and _Black files, marking the move that reaches the position.
 * Scraper is run against a local HttpListener that serves a link page and two zips.
 */
using System.IO.Compression;
using System.Net;

namespace ChessSpider.Tests;

/// <summary>
/// The Spider's jobs: the repertoire games of a PGN file, and the latest TWIC download.
/// </summary>
public class SpiderTests
{
    const string Games = """
        [White "A"]
        [Black "B"]
        [WhiteElo "2500"]
        [BlackElo "2450"]
        [Result "1-0"]

        1. e4 e5 2. Nf3 Nc6 3. Bb5 a6 1-0

        [White "C"]
        [Black "D"]
        [WhiteElo "2300"]
        [BlackElo "2300"]
        [Result "0-1"]

        1. d4 d5 2. c4 e6 0-1

        [White "E"]
        [Black "F"]
        [WhiteElo "2450"]
        [BlackElo "2200"]
        [Result "1/2-1/2"]

        1. e4 c5 2. Nf3 d6 1/2-1/2

        """;

    /// <summary>
    /// The first list feeds the White output and the second the Black output; 2400 is the Elo bar.
    /// </summary>
    static string Crawl(string pgn, EloCriteria criteria, out string black)
    {
        var crawler = new PositionCrawler(pgn, 2400, new Label(), criteria);
        crawler.Run([Ui.After("e4 c5"), Ui.After("e4 e5 Nf3")], [Ui.After("e4 c5"), Ui.After("d4 d5 c4")]);
        black = File.ReadAllText(PositionCrawler.PGNBlackOutput);
        return File.ReadAllText(PositionCrawler.PGNWhiteOutput);
    }

    [Fact]
    public void TheGamesOfAtLeastTheEloThatReachATickedPositionAreWrittenWithAMarker()
    {
        string pgn = Ui.WriteFile("games.PGN", Games);
        string white = Crawl(pgn, EloCriteria.One, out string black);
        Assert.Equal(Path.Combine(Path.GetDirectoryName(pgn), "games_White.pgn"), PositionCrawler.PGNWhiteOutput);
        // White lists game E, reaching e4 c5, and then game A, reaching e4 e5 Nf3. Game C rates
        // 2300 and fails the bar.
        Assert.Equal(["E", "A"], white.Split('\n').Where(l => l.StartsWith("[White ")).Select(l => l.Split('"')[1]));
        // {[#]} follows the move that completes the searched position.
        Assert.Contains("1.e4 c5 {[#]} 2.Nf3 d6 1/2-1/2", white);
        Assert.Contains("1.e4 e5 2.Nf3 {[#]} Nc6 3.Bb5 a6 1-0", white);
        Assert.Equal(["E"], black.Split('\n').Where(l => l.StartsWith("[White ")).Select(l => l.Split('"')[1]));

        // With Both, E fails on Black's 2200. With Average, E averages (2450 + 2200) / 2 = 2325,
        // while A averages 2475.
        Assert.DoesNotContain("\"E\"", Crawl(pgn, EloCriteria.Both, out _));
        Assert.DoesNotContain("\"E\"", Crawl(pgn, EloCriteria.Average, out _));
        Assert.Contains("\"A\"", Crawl(pgn, EloCriteria.Average, out black));
        // Under Average, neither E nor C qualifies for Black, so the Black file is empty.
        Assert.Equal("", black.Trim());
    }

    static byte[] Zip(string pgnName, string games)
    {
        var bytes = new MemoryStream();
        // leaveOpen keeps the MemoryStream usable; the archive must be disposed before ToArray so
        // the zip is complete.
        using (var zip = new ZipArchive(bytes, ZipArchiveMode.Create, true))
        using (var writer = new StreamWriter(zip.CreateEntry(pgnName).Open()))
        {
            writer.Write(games);
        }
        return bytes.ToArray();
    }

    [Fact]
    public void LatestGamesDownloadsTheNewestZipOrSaysTheConnectionFailed()
    {
        if (Directory.Exists("/tmp/twic1500")) Directory.Delete("/tmp/twic1500", true);
        var files = new Dictionary<string, byte[]>
        {
            ["/twic1499g.zip"] = Zip("twic1499.pgn", "old"),
            ["/twic1500g.zip"] = Zip("twic1500.pgn", Games),
        };
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:8086/");
        listener.Start();
        var serving = Task.Run(() =>
        {
            while (listener.IsListening)
            {
                var context = listener.GetContext();
                string path = context.Request.Url.AbsolutePath;
                // Known zip paths get their bytes, and any other path gets a link page listing
                // 1500, 1499 and an "all" zip.
                byte[] body = files.TryGetValue(path, out var zip) ? zip : System.Text.Encoding.UTF8.GetBytes(
                    "<a href=\"http://127.0.0.1:8086/twic1500g.zip\">1500</a> <a href=\"http://127.0.0.1:8086/twic1499g.zip\">1499</a> <a href=\"http://127.0.0.1:8086/all-twic1501g.zip\">all</a>");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });
        string pgn = new Scraper().Run();
        // Run returns the path of the twic1500.pgn extracted from the 1500 zip, with the games
        // unchanged.
        Assert.Equal(Games, File.ReadAllText(pgn));
        Assert.EndsWith("twic1500.pgn", pgn);
        listener.Stop();

        // With the listener stopped, Run returns this error text in place of a path.
        Assert.Equal("Error - Please verify you are connected to the internet.", new Scraper().Run());
        Directory.Delete("/tmp/twic1500", true);
    }
}
