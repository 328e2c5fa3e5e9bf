/// <summary>
/// The four cloth categories, in the order of a cloth config's indexes.
/// </summary>
public enum CategoryClothing
{
    Body,
    Head,
    Legs,
    Shose
}
