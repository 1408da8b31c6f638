/*
 * Instance wrapper over static File, Directory, Path and Environment calls, so callers can work
 * through IFileOperationsProvider rather than the static APIs. Each member forwards straight to
 * the matching .NET call and lets its exceptions propagate, except CreateDirectory, which catches
 * and returns them. Apart from the IsConnected flag the class holds no state. CurrentDirectory
 * reads and writes the process-wide working directory, so setting it changes how every relative
 * path in the process resolves.
 */
using System;
using System.IO;
using Valbeza.Services;

namespace Valbeza.IO
{
  /// <summary>
  /// This class's job is to abstract away .NET's file system access for
  /// testability and modularity.
  /// </summary>
  public class FileOperationsProvider : IFileOperationsProvider, IService
    {
        public bool FileExists(string fileName)
        {
            return File.Exists(fileName);
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public TextReader GetFileReader(string fileName)
        {
            return new StreamReader(fileName);
        }

        public TextWriter GetFileWriter(string fileName)
        {
            return new StreamWriter(fileName);
        }

        /// <summary>
        /// With appendFlag false an existing file is truncated, with true new text is added at its
        /// end; a missing file is created in both cases.
        /// </summary>
        public TextWriter GetFileWriter(string path, bool appendFlag)
        {
            return new StreamWriter(path, appendFlag);
        }

        public string[] GetFiles(string path)
        {
            return Directory.GetFiles(path);
        }

        /// <summary>
        /// filter is a wildcard such as *.txt, matched against names directly in path only, not in
        /// subfolders.
        /// </summary>
        public string[] GetFiles(string path,string filter)
        {
            return Directory.GetFiles(path, filter);
        }

        public string CurrentDirectory
        {
            get { return Environment.CurrentDirectory; }
            set { Environment.CurrentDirectory = value; }
        }

        public string[] GetDirectories(string path)
        {
            return Directory.GetDirectories(path);
        }

        public string[] GetDirectories(string path, string filter)
        {
            return Directory.GetDirectories(path, filter);
        }

        /// <summary>
        /// Returns null on success and the caught exception on failure instead of throwing; a
        /// directory that already exists counts as success.
        /// </summary>
        public Exception CreateDirectory(string directory)
        {
            try
            {
                Directory.CreateDirectory(directory);
            }
            catch (System.Exception ex)
            {
                return ex;
            }
            return null;
        }

        public string GetFullPath(string relativePath)
        {
            return Path.GetFullPath(relativePath);
        }

        public string GetExtension(string fileName)
        {
            return Path.GetExtension(fileName);
        }

        public bool IsConnected { get; set; }
    }
}
