/*
 * Declares the three-valued enum One, Both and Average.
 */
namespace ChessSpider
{
    public enum EloCriteria { One, Both, Average };
}
