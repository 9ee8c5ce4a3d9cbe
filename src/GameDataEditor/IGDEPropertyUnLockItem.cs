/*
 * Exposes an entry's unlock item regardless of type; car and item data implement it.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyUnLockItem
    {
        GDEUnLockItemData unLockItem { get; }
    }
}
