// Stands in for Microsoft.Xna.Framework.GamerServices.MessageBoxIcon, which MonoGame lacks.
namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        None,
        Error,
        Warning,
        Alert
    }
}
