/*
 * Lets callers read any entry's unlock flag without knowing its type; GDECarData and GDEItemData
 * implement it.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyIsunlock
    {
        bool isunlock { get; }
    }
}
