namespace App
{
    /// <summary>An item of the drawing's lists, told apart by its kind (the record type: 302 a
    /// GNSS point, 303 and 304 numbered objects, 306 an observed point), as ItemComparer sorts
    /// them.</summary>
    public interface IListItem
    {
        int GetItemType();
    }
}
