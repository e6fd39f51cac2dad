/*
 * Holds a position's byte array, side-to-move byte and move string.
 */
namespace ChessSpider
{
    public struct GamePosition
    {
        /// <summary>
        /// Copying this struct copies the array reference, so copies share the same array.
        /// </summary>
        public byte[] Position;
        public byte onMove;
        public string move;
    }
}
