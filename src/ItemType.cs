/// <summary>
/// Sorts items: clicking a Clothes slot wears it, and clicking an Item slot selects it.
/// </summary>
public enum ItemType
{
    Item,
    Clothes,
}
