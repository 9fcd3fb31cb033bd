// Stands in for Microsoft.Xna.Framework.GamerServices.GamerServicesComponent (which pumps
// Xbox Live services), which MonoGame lacks: a plain GameComponent, as there is nothing to pump.
namespace Microsoft.Xna.Framework.GamerServices
{
    public sealed class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}
