/// <summary>
/// The kinds of case prize; CaseViewController credits each by its id.
/// </summary>
public enum PrizesID
{
    JACKPOT,
    HP,
    SHIELD,
    STARS,
    STARS_BASIC,
    MODIFER
}
