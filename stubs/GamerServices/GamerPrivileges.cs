// Stands in for Microsoft.Xna.Framework.GamerServices.GamerPrivileges, which MonoGame lacks.
namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Privileges are always granted here, unlike XNA's per-profile ones.
    /// </summary>
    public sealed class GamerPrivileges
    {
        public GamerPrivilegeSetting AllowCommunication
        {
            get { return GamerPrivilegeSetting.Everyone; }
        }

        public bool AllowPurchaseContent
        {
            get { return true; }
        }

        internal GamerPrivileges()
        {
        }
    }
}
