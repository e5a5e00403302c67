using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// The switches and permissions that widen the device catalogue (ItemStorage.AddItemsForKey):
    /// extended items, optional items, and the permission one more item needs. All are off until
    /// the program turns them on; nothing does so yet.
    /// </summary>
    internal sealed class ItemRules
    {
        public const int RequiredPermission = 1;

        public static readonly ItemRules Current = new ItemRules();

        internal static bool ExtendedItems;
        internal static bool OptionalItems;

        public readonly List<int> Permissions = new List<int>();

        public static bool HasExtendedItems()
        {
            return ExtendedItems;
        }

        public static bool HasOptionalItems()
        {
            return OptionalItems;
        }
    }
}
