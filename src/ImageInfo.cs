/*
 * Pairs a position byte array with a flag for viewing from Black's side.
 */
namespace ChessSpider;

public  class ImageInfo
{
    public   byte[]? Position { get; set; }
    public  bool BlackPerspective { get; set; }

    public ImageInfo(byte[] pos, bool bp)
    {
        Position = pos;
        BlackPerspective = bp;
    }

}
