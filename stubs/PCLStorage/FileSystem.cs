// Stand-in for PCLStorage (not served here): the app's local storage folder over System.IO, with
// the members the logger calls.
using System;
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
    public enum ExistenceCheckResult
    {
        NotFound,
        FileExists,
        FolderExists
    }

    /// <summary>
    /// Only OpenIfExists is defined here, so its value is 0. PCLStorage also defines
    /// GenerateUniqueName, ReplaceExisting and FailIfExists, with OpenIfExists last.
    /// </summary>
    public enum CreationCollisionOption
    {
        OpenIfExists
    }

    /// <summary>
    /// Only FailIfExists is defined here. PCLStorage also defines GenerateUniqueName and
    /// ReplaceExisting.
    /// </summary>
    public enum NameCollisionOption
    {
        FailIfExists
    }

    public enum FileAccess
    {
        Read,
        ReadAndWrite
    }

    public interface IFileSystem
    {
        IFolder LocalStorage { get; }
    }

    public interface IFolder
    {
        Task<ExistenceCheckResult> CheckExistsAsync(string name);

        Task<IFile> GetFileAsync(string name);

        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);
    }

    public interface IFile
    {
        string Path { get; }

        Task<Stream> OpenAsync(FileAccess fileAccess);

        Task RenameAsync(string newName, NameCollisionOption collisionOption);
    }

    public static class FileSystem
    {
        /// <summary>
        /// Local storage is the app's data folder (the user's local application data).
        /// </summary>
        public static IFileSystem Current { get; } = new LocalFileSystem();

        private class LocalFileSystem : IFileSystem
        {
            public IFolder LocalStorage => new Folder(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create));
        }
    }

    public static class FileExtensions
    {
        public static async Task<string> ReadAllTextAsync(this IFile file)
        {
            using (var reader = new StreamReader(await file.OpenAsync(FileAccess.Read)))
            {
                return await reader.ReadToEndAsync();
            }
        }
    }

    internal class Folder : IFolder
    {
        private readonly string _path;

        public Folder(string path)
        {
            _path = path;
        }

        public Task<ExistenceCheckResult> CheckExistsAsync(string name)
        {
            var path = System.IO.Path.Combine(_path, name);
            return Task.FromResult(File.Exists(path) ? ExistenceCheckResult.FileExists
                : Directory.Exists(path) ? ExistenceCheckResult.FolderExists : ExistenceCheckResult.NotFound);
        }

        public Task<IFile> GetFileAsync(string name)
        {
            var path = System.IO.Path.Combine(_path, name);
            if (!File.Exists(path)) throw new FileNotFoundException(path);
            return Task.FromResult<IFile>(new LocalFile(path));
        }

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option)
        {
            var path = System.IO.Path.Combine(_path, desiredName);
            if (!File.Exists(path)) File.WriteAllBytes(path, new byte[0]);
            return Task.FromResult<IFile>(new LocalFile(path));
        }
    }

    internal class LocalFile : IFile
    {
        public LocalFile(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        public Task<Stream> OpenAsync(FileAccess fileAccess)
        {
            return Task.FromResult<Stream>(fileAccess == FileAccess.Read
                ? new FileStream(Path, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite)
                : new FileStream(Path, FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, FileShare.Read));
        }

        public Task RenameAsync(string newName, NameCollisionOption collisionOption)
        {
            var target = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Path), newName);
            File.Move(Path, target);
            Path = target;
            return Task.CompletedTask;
        }
    }
}
