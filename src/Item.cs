/// <summary>
/// A previewed cloth item; a struct, so an Item[] holds it in place.
/// </summary>
public struct Item
{
    public string toParse;
    public int cnt;
    public int category;
    public int id;
}
