namespace App
{
    /// <summary>
    /// The new-item dialog that the item lists open (A12 writes its members: constructor, fields,
    /// the record or item it makes). The report screen keeps one as its selected item.
    /// </summary>
    internal sealed partial class ItemModel : ScreenBase
    {
    }
}
