/// <summary>
/// Previous and next item of each category, two a category in CategoryClothing's order.
/// </summary>
public enum Changes
{
    pBody,
    nBody,
    pHead,
    nHead,
    pLegs,
    nLegs,
    pShose,
    nShose
}
