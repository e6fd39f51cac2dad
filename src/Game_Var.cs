/*
 * Holds one game's header fields, its positions as byte arrays and its move text, all set once by
 * the constructor and left settable afterwards. SplitMoves is not stored: it is rebuilt from
 * GameText on every read. The constructor copies its arguments straight across, except for the
 * result string, which it rewrites.
 */
using System;

namespace ChessSpider
{
    public class Game_Var
    {
        public int GameNumber { get; set; }
        public byte[]? StartingPosition { get; set; }
        public string? White { get; set; }
        public string? Black { get; set; }
        public string? ECO { get; set; }
        public string? Event { get; set; }
        public string? Site { get; set; }
        public byte[]? GamePosition { get; set; }
        public string? GameIntroduction { get; set; }
        public string? GameText { get; set; }

        public bool WhiteMove { get; set; }
        public ushort MoveOffset { get; set; }


        public string[]? SplitMoves
        {
            get
            {
                // GameText is dereferenced with the null-forgiving operator, so reading this while
                // GameText is null throws. Empty entries are dropped, so "e4  e5 Nf3" with a
                // double space still yields three tokens.
                return GameText!.Split(" ", StringSplitOptions.RemoveEmptyEntries);
            }

        }
        public string? Result{get;set;}
        public string? FriendlyHeader{get;set;} 

        public bool BlackStarted{get;set;}
        public int  FirstMoveNumber{get;set;}

        public Game_Var(int _GameNumber, byte[]? _StartingPosition, string? _White, string? _Black,
                        string? _ECO, string? _Event, string? _Site, byte[]? _GamePosition, string? _GameText,
                        bool _WhiteMove, ushort _MoveOffset, string result, string friendlyHeader,bool _blackStarted,int firstMoveNumber) {

            this.GameNumber = _GameNumber;
            this.StartingPosition = _StartingPosition;
            this.White = _White;
            this.Black = _Black;
            this.ECO = _ECO;
            this.Event = _Event;
            this.Site = _Site;
            this.GamePosition = _GamePosition;
            this.GameText = _GameText;
            this.WhiteMove = _WhiteMove;
            this.MoveOffset = _MoveOffset;
            this.FriendlyHeader = friendlyHeader;
            // Each "1/2" becomes a single ½ character, so "1/2-1/2" is stored as "½-½". A null
            // result throws here.
            this.Result = result.Replace("1/2", '½'.ToString());
            BlackStarted = _blackStarted;
            FirstMoveNumber = firstMoveNumber;
        }


    }
}
