/// <summary>
/// What a case gave, and how much of it.
/// </summary>
public class Prizes
{
    public PrizesID id;
    public int amount;
}
