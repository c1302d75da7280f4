// Stand-in for the Plugin.NetStandardStorage package (not served by any registry here):
// a replacement doing real file I/O in the app's private folder. That folder is
// FENTEBEX_LOCAL_STORAGE when the variable is set, else "LocalStorage" under the user's
// application data folder.
using System;
using System.IO;
using Plugin.NetStandardStorage.Abstractions.Interfaces;
using Plugin.NetStandardStorage.Abstractions.Types;

namespace Plugin.NetStandardStorage.Abstractions.Types
{
    public enum CreationCollisionOption
    {
        ReplaceExisting
    }
}

namespace Plugin.NetStandardStorage.Abstractions.Interfaces
{
    public interface IFileSystem
    {
        IFolder LocalStorage { get; }
    }

    public interface IFolder
    {
        bool CheckFileExists(string name);
        IFile GetFile(string name);
        IFile CreateFile(string name, CreationCollisionOption option);
    }

    public interface IFile
    {
        Stream Open(FileAccess access);
        void WriteAllText(string text);
        void Delete();
    }
}

namespace Plugin.NetStandardStorage.Implementations
{
    public class FileSystem : IFileSystem
    {
        public IFolder LocalStorage
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("FENTEBEX_LOCAL_STORAGE");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "LocalStorage");
                }
                Directory.CreateDirectory(path);
                return new Folder(path);
            }
        }
    }

    public class Folder : IFolder
    {
        public string FullPath { get; }

        public Folder(string fullPath)
        {
            FullPath = fullPath;
        }

        public bool CheckFileExists(string name)
        {
            return System.IO.File.Exists(Path.Combine(FullPath, name));
        }

        public IFile GetFile(string name)
        {
            string path = Path.Combine(FullPath, name);
            if (!System.IO.File.Exists(path))
            {
                throw new FileNotFoundException("No such file in local storage", path);
            }
            return new File(path);
        }

        public IFile CreateFile(string name, CreationCollisionOption option)
        {
            // ReplaceExisting, the only option: an earlier file of that name is emptied.
            string path = Path.Combine(FullPath, name);
            System.IO.File.WriteAllBytes(path, new byte[0]);
            return new File(path);
        }
    }

    public class File : IFile
    {
        public string FullPath { get; }

        public File(string fullPath)
        {
            FullPath = fullPath;
        }

        public Stream Open(FileAccess access)
        {
            return new FileStream(FullPath, access == FileAccess.Read ? FileMode.Open : FileMode.OpenOrCreate, access, FileShare.ReadWrite);
        }

        public void WriteAllText(string text)
        {
            System.IO.File.WriteAllText(FullPath, text);
        }

        public void Delete()
        {
            System.IO.File.Delete(FullPath);
        }
    }
}
