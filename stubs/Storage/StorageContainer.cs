// Stands in for Microsoft.Xna.Framework.Storage.StorageContainer (XNA 3.1 form; the namespace is
// missing from MonoGame): a folder under StorageDevice.SaveFolder.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageContainer : IDisposable
    {
        public string Path { get; private set; }

        internal StorageContainer(string path)
        {
            Path = path;
            Directory.CreateDirectory(path);
        }

        public void Dispose()
        {
        }
    }
}
