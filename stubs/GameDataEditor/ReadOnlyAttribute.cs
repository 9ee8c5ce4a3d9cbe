// Stands in for the Game Data Editor plug-in's runtime: the inspector's read-only mark.
namespace GameDataEditor
{
    public class ReadOnlyAttribute : System.Attribute
    {
    }
}
