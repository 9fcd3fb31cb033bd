// Stands in for Microsoft.Xna.Framework.Storage.StorageDevice (XNA 3.1 form; the namespace is
// missing from MonoGame): the one storage device, whose containers are folders under SaveFolder.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        /// <summary>
        /// The folder that holds every container. Tests point it at a temporary folder.
        /// </summary>
        public static string SaveFolder { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                Environment.SpecialFolderOption.Create), "MagneticWars");

        internal StorageDevice()
        {
        }

        /// <summary>
        /// A folder on the local disk cannot be unplugged.
        /// </summary>
        public bool IsConnected
        {
            get { return true; }
        }

        /// <summary>
        /// Opens (and creates if needed) the container's folder.
        /// </summary>
        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(Path.Combine(SaveFolder, titleName));
        }
    }
}
