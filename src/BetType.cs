/*
 * Tells Bet.isWin whether blockNumbers hold numbers, columns or dozens.
 */
namespace Rulette
{
    public enum BetType { number, column, dozen }
}
