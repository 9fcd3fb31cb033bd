// Stands in for EasyStorage's FileAction (the EasyStorage library is not served here).
using System.IO;

namespace EasyStorage
{
    /// <summary>
    /// Reads or writes a save file through its stream.
    /// </summary>
    public delegate void FileAction(Stream stream);
}
