namespace DefsCache
{
    /// <summary>
    /// Keys of the item list screen.
    /// </summary>
    class Item
    {
        public static readonly string LIST_CATEGORY = "Item_LIST_CATEGORY";
        public static readonly string LIST_SUBCATEGORY = "Item_LIST_SUBCATEGORY";
    }
}
