// Replacement for EasyStorage, the save-device library that the game uses and that no registry
// serves, written from its callers in Game1. The only device is a folder on disk: each container
// is a folder under the user's local application data (XDG_DATA_HOME on Linux), and each file a
// file in it. Saving runs on a worker thread and IsBusy stays true until it has finished, so a
// caller can wait for it without the game loop.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public delegate void FileAction(Stream stream);

    public class FileActionCompletedEventArgs : EventArgs
    {
    }

    public enum SaveDeviceEventResponse
    {
        Force
    }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    public enum Language
    {
        English,
        Spanish
    }

    public static class EasyStorageSettings
    {
        // The replacement shows no text of its own, so there is nothing to translate.
        public static void SetSupportedLanguages(params Language[] languages)
        {
        }
    }

    public interface IAsyncSaveDevice
    {
        bool IsReady { get; }
        bool IsBusy { get; }
        void SaveAsync(string containerName, string fileName, FileAction saveAction);
        bool FileExists(string containerName, string fileName);
        void Load(string containerName, string fileName, FileAction loadAction);
    }

    public class SharedSaveDevice : GameComponent, IAsyncSaveDevice
    {
        int pending;
        string root;

        public SharedSaveDevice()
            : base(null)
        {
        }

        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;

        public bool IsReady
        {
            get { return root != null; }
        }

        public bool IsBusy
        {
            get { return Volatile.Read(ref pending) > 0; }
        }

        // The folder on disk is the only device, so it is chosen at once.
        public void PromptForDevice()
        {
            root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
        }

        public void SaveAsync(string containerName, string fileName, FileAction saveAction)
        {
            Interlocked.Increment(ref pending);
            Task.Run(() =>
            {
                try
                {
                    string path = PathOf(containerName, fileName);
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (FileStream stream = File.Create(path))
                        saveAction(stream);
                }
                finally
                {
                    Interlocked.Decrement(ref pending);
                }
            });
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(PathOf(containerName, fileName));
        }

        public void Load(string containerName, string fileName, FileAction loadAction)
        {
            using (FileStream stream = File.OpenRead(PathOf(containerName, fileName)))
                loadAction(stream);
        }

        string PathOf(string containerName, string fileName)
        {
            return Path.Combine(root, containerName, fileName);
        }
    }
}
