/*
 * Table row for an item that also carries an OtherItemType, such as coin, cash or experience.
 */
namespace Common
{
    public interface OtherItemTableData : ItemTableData
    {
        OtherItemType otherItemType { get; }
    }
}
