/*
 * Turns a PGN text stream into a list of PgnGame objects, one per game, each holding its header
 * values and its move text. LoadGamesFromFile reads line by line. It passes each bracketed line at
 * the top of a game to ProcessHeaderLine, which copies the value of a known tag into the game. It
 * collects the following move lines until a blank line or a recognised header tag, which
 * IsHeaderTag detects. The last line read is kept across games, so a header line that ends one
 * game's moves starts the next game. Every 50,000 games it writes a rate summary to a label.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ChessSpider
{
    public class PgnLoader
    {
        /// <summary>
        /// Number of games between progress updates on the label.
        /// </summary>
        private const int BatchSize = 50000;
        /// <summary>
        /// Looks for one known tag prefix at a time and stores the quoted value in the matching
        /// PgnGame field. Tags it does not list, and lines too short to hold a value, are ignored.
        /// </summary>
        private void ProcessHeaderLine (PgnGame pgnGame, string line)
        {
            int startPos = line.IndexOf (' ');
            int endPos = startPos == -1 ? -1 : line.IndexOf (']', startPos);

            // The value must sit between the first space and the first ']' after it, with room for
            // both quotes, so a line such as `[Event]` returns here unchanged.
            if (startPos == -1 || endPos == -1 || endPos <= (startPos + 2)) {
                return;
            }

            // Skips the space and the opening quote, and drops the closing quote. For `[Round
            // "3"]` the space is at index 6 and ']' at 10, so the span starts at 8 with length
            // 10-6-3 = 1, giving "3".
            ReadOnlySpan<char> stringValue = line.AsSpan (startPos + 2, (endPos - startPos - 3));

            // Indices above come from the untrimmed line, while prefix tests use the trimmed one.
            // The caller only passes lines whose first character is '[', so both agree.
            ReadOnlySpan<char> csLine = line.Trim ().AsSpan();

            // The trailing space in each prefix keeps "[White " from matching "[WhiteElo ". Text
            // that is not a number, or that falls outside 0–65535 for ushort, is stored as 0.
            if (csLine.StartsWith("[WhiteElo ".AsSpan(), StringComparison.OrdinalIgnoreCase)) {
                if (ushort.TryParse (stringValue.ToString (), out ushort val)) {
                    pgnGame.WhiteElo = val;
                } else {
                    pgnGame.WhiteElo = 0;
                }
                return;
            }

            if (csLine.StartsWith("[White ".AsSpan(), StringComparison.OrdinalIgnoreCase)) {
                pgnGame.White = stringValue.ToString ();
                return;
            }

            if (csLine.StartsWith("[BlackElo ".AsSpan(), StringComparison.OrdinalIgnoreCase)) {
                if (ushort.TryParse (stringValue.ToString (), out ushort val)) {
                    pgnGame.BlackElo = val;
                } else {
                    pgnGame.BlackElo = 0;
                }
                return;
            }

            if (csLine.StartsWith("[Black ".AsSpan(), StringComparison.OrdinalIgnoreCase)) {
                pgnGame.Black = stringValue.ToString ();
                return;
            }

            if (csLine.StartsWith("[Event ".AsSpan(), StringComparison.OrdinalIgnoreCase)) {
                pgnGame.Event = stringValue.ToString ();
                return;
            }

            if (csLine.StartsWith("[Site ".AsSpan(), StringComparison.OrdinalIgnoreCase)) {
                pgnGame.Site = stringValue.ToString ();
                return;
            }

            if (csLine.StartsWith("[Round ".AsSpan(), StringComparison.OrdinalIgnoreCase)) {
                // Question marks are removed, so an unknown round "?" becomes an empty string.
                pgnGame.Round = stringValue.ToString ().Replace ("?", "");
                return;
            }

            if (csLine.StartsWith("[Date ".AsSpan(), StringComparison.OrdinalIgnoreCase)) {
                pgnGame.Date = stringValue.ToString ();
                return;
            }

            if (csLine.StartsWith("[Result ".AsSpan(), StringComparison.OrdinalIgnoreCase)) {
                pgnGame.Result = stringValue.ToString ();
                return;
            }

            if (csLine.StartsWith("[ECO ".AsSpan(), StringComparison.OrdinalIgnoreCase)) {
                pgnGame.ECO = stringValue.ToString ();
                return;
            }

            if (csLine.StartsWith("[PlyCount ".AsSpan(), StringComparison.OrdinalIgnoreCase)) {
                if (ushort.TryParse (stringValue.ToString (), out ushort val)) {
                    pgnGame.PlyCount = val;
                } else {
                    pgnGame.PlyCount = 0;
                }
                return;
            }

            if (csLine.StartsWith("[FEN ".AsSpan(), StringComparison.OrdinalIgnoreCase)) {
                pgnGame.FEN = stringValue.ToString ();
                return;
            }

            if (csLine.StartsWith("[Annotator ".AsSpan(), StringComparison.OrdinalIgnoreCase)) {
                pgnGame.Annotator = stringValue.ToString ();
                return;
            }
        }

        /// <summary>
        /// Prefixes here have no trailing space, so "[White" also accepts "[WhiteElo" and any other
        /// tag that starts with a listed name. GameId and Source count as headers for splitting
        /// games, but their values are not stored.
        /// </summary>
        private bool IsHeaderTag (string line)
        {
            ReadOnlySpan<char> cline = line.Trim ().AsSpan ();
            return cline.StartsWith ("[White".AsSpan (), StringComparison.OrdinalIgnoreCase)
                || cline.StartsWith ("[Black".AsSpan (), StringComparison.OrdinalIgnoreCase)
                || cline.StartsWith ("[Event".AsSpan (), StringComparison.OrdinalIgnoreCase)
                || cline.StartsWith ("[Site".AsSpan (), StringComparison.OrdinalIgnoreCase)
                || cline.StartsWith ("[Round".AsSpan (), StringComparison.OrdinalIgnoreCase)
                || cline.StartsWith ("[Date".AsSpan (), StringComparison.OrdinalIgnoreCase)
                || cline.StartsWith ("[Result".AsSpan (), StringComparison.OrdinalIgnoreCase)
                || cline.StartsWith ("[ECO".AsSpan (), StringComparison.OrdinalIgnoreCase)
                || cline.StartsWith ("[PlyCount".AsSpan (), StringComparison.OrdinalIgnoreCase)
                || cline.StartsWith ("[FEN".AsSpan (), StringComparison.OrdinalIgnoreCase)
                || cline.StartsWith ("[Annotator".AsSpan (), StringComparison.OrdinalIgnoreCase)
                || cline.StartsWith ("[GameId".AsSpan (), StringComparison.OrdinalIgnoreCase)
                || cline.StartsWith ("[Source".AsSpan (), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Any '[' line after the moves that is not a recognised tag stays part of the notation.
        /// Only a real tag starts a new game.
        /// </summary>
        public async Task<List<PgnGame>> LoadGamesFromFile (StreamReader reader, Label lblInfo)
        {
            // Holds the most recent line across iterations of the outer loop. On later games it
            // already contains the first header line, read while the previous game's moves were
            // collected.
            string LineRead = "";
            int gamesLoaded = 0;
            StringBuilder sbThisNotation = new StringBuilder ();
            DateTime timeStart = DateTime.Now;
            List<PgnGame> lpgn = new List<PgnGame> ();
            while (!reader.EndOfStream) {
                PgnGame pgnGame = new PgnGame ();
                // Processes the line already in hand before reading the next one, so a
                // carried-over header is not lost. The loop stops at the first line that is empty
                // or does not begin with '['.
                do {
                    if (!string.IsNullOrEmpty (LineRead) && LineRead[0] == '[') {
                        ProcessHeaderLine (pgnGame, LineRead);
                    }

                    LineRead = await reader.ReadLineAsync ();
                } while (!string.IsNullOrEmpty (LineRead) && LineRead[0] == '[');

                // Skips blank lines between the headers and the moves.
                while (!reader.EndOfStream && string.IsNullOrEmpty (LineRead)) {
                    LineRead = await reader.ReadLineAsync ();
                }

                // The first pass appends the line left by the loops above, which is the first move
                // line. Collection stops at a blank, whitespace-only or null line, or at a header
                // tag of the next game.
                do {
                    // Normal gamefile line
                    if (!string.IsNullOrWhiteSpace (LineRead)) {
                        sbThisNotation.Append (LineRead).Append ("\r\n");
                    }

                    LineRead = await reader.ReadLineAsync ();
                } while (!string.IsNullOrWhiteSpace (LineRead) && !(LineRead[0] == '[' && IsHeaderTag (LineRead)));

                // Game numbers start at 1 and follow file order.
                pgnGame.GameNumber = (uint)++gamesLoaded;
                pgnGame.Notation = sbThisNotation.ToString ();
                lpgn.Add (pgnGame);

                // The rate uses whole seconds and integer division. For example, 50,000 games in 7
                // s shows 7142 games/s. Nothing is shown until at least one second has passed.
                if (gamesLoaded % BatchSize == 0) {
                    int games_per_second;
                    TimeSpan ts = DateTime.Now - timeStart;
                    int seconds = (int)ts.TotalSeconds;
                    if (seconds > 0) {
                        games_per_second = gamesLoaded / seconds;
                        // When loading runs off the UI thread, the label is updated through
                        // Invoke.
                        if (lblInfo.InvokeRequired) {
                            lblInfo.Invoke (() => {
                                lblInfo.Text = $"{gamesLoaded} games loaded in {seconds}s ({games_per_second} games/s)";
                            });
                        } else {
                            lblInfo.Text = $"{gamesLoaded} games loaded in {seconds}s ({games_per_second} games/s)";
                        }
                    }
                }

                sbThisNotation.Clear ();
                // A whitespace-only line that ended the moves is replaced by the next line. A
                // header line is kept for the next pass of the header loop.
                if (!string.IsNullOrEmpty (LineRead)) {
                    if (LineRead[0] != '[') {
                        // A non-empty line that is not a header is skipped
                        LineRead = reader.ReadLine ();
                    } else {
                        // If it is a header, goes up a level with the header loop to load game values
                        continue;
                    }
                }
            }
            return lpgn;
        }
    }
}
