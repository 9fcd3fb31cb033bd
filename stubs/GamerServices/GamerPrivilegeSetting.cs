// Stands in for Microsoft.Xna.Framework.GamerServices.GamerPrivilegeSetting, which MonoGame lacks.
namespace Microsoft.Xna.Framework.GamerServices
{
    public enum GamerPrivilegeSetting
    {
        Blocked,
        FriendsOnly,
        Everyone
    }
}
