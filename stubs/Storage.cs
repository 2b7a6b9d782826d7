// Stand-in for Microsoft.Xna.Framework.Storage, the console's storage devices, which MonoGame does
// not have. The one device is this machine's disk: a container is a folder under the user's local
// application data folder, and its files are real files there.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public bool IsConnected { get { return true; } }

        /// <summary>
        /// There is no device to choose, so the selector completes at once with the disk.
        /// </summary>
        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return CompletedResult.Complete(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), displayName);
            return CompletedResult.Complete(new StorageContainer(folder), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedResult)result).Value;
        }
    }

    public class StorageContainer : IDisposable
    {
        private readonly string m_Folder;

        internal StorageContainer(string folder)
        {
            m_Folder = folder;
        }

        /// <summary>
        /// The folder is made when first needed; FileMode.Open on a missing file throws
        /// FileNotFoundException.
        /// </summary>
        public Stream OpenFile(string file, FileMode fileMode)
        {
            Directory.CreateDirectory(m_Folder);
            return File.Open(Path.Combine(m_Folder, file), fileMode);
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(m_Folder, file));
        }

        public void Dispose()
        {
        }
    }
}
