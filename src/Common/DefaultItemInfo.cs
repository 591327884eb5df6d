namespace Common
{
    /// <summary>
    /// An item as the item selection systems take it (SelectItemInfoSystem, SelectItemOverlapBinderSystem).
    /// </summary>
    public interface DefaultItemInfo
    {
    }
}
