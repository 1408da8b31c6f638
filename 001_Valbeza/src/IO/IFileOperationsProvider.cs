/*
 * Defines the file-system operations that other code calls through this service rather than
 * touching files directly. Readers and writers come back as TextReader and TextWriter, so callers
 * own them and must dispose them. Path lookups return plain string arrays.
 */
using System;
using System.IO;

namespace Valbeza.IO
{
	public interface IFileOperationsProvider : Valbeza.Services.IService
	{
		bool FileExists(string fileName);
		bool DirectoryExists(string path);
		TextReader GetFileReader(string fileName);
		TextWriter GetFileWriter(string fileName);
		/// <summary>
		/// With appendFlag set, the writer adds to the end of an existing file instead of replacing
		/// it.
		/// </summary>
		TextWriter GetFileWriter(string path, bool appendFlag);
		string[] GetFiles(string path);
		string[] GetFiles(string path, string filter);
		string CurrentDirectory { get; set; }
		string[] GetDirectories(string path);
		string[] GetDirectories(string path, string filter);
		/// <summary>
		/// The signature reports the outcome as an Exception value rather than a bool.
		/// </summary>
		Exception CreateDirectory(string directory);
		string GetFullPath(string relativePath);
		string GetExtension(string fileName);
	}
}
