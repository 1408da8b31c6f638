using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using JetBrains.Annotations;
using Microsoft.Win32;
using Valbeza.License;
using Valbeza.Services;

namespace Valbeza.IO
{
  public class FileUtils
  {
    public const string MathcadPrimeRegSubKey = @"Software\VALBEZA\Mathcad Prime";
    public const string MathcadPrime1RegSubKey = @"Software\VALBEZA\Mathcad Prime\Mathcad Prime 1.0";
    public const string AppDataMathcadPrimeOldFolderName = "Mathcad Prime";
    public const string AppDataEngNbFolderName = "Engineering Notebook";

    /// <summary>
    /// Finds the highest numbered file name that matches the pattern of a base file name
    /// </summary>
    /// <param name="folder">Folder in which to search. Must exist.</param>
    /// <param name="baseFileName">File name in the form "FooBar.ext"</param>
    /// <param name="numberIsLastExtension"> By default, True.
    /// <para>If False, files are found with an incrementing number in the second-to-last extension.
    /// This format is typical of Windows, e.g. foobar.0.txt, foobar.2.txt.</para>
    /// <para>If True, files are found with incrementing extensions.
    /// This format is typical of Mathcad.
    /// e.g. foobar.ext.0, foobar.ext.2</para> </param>
    /// <param name="foundFileName">Receives the file name. Null if not result.</param>
    /// <returns>0 if the highest number file is baseFileName; the number closes to that
    /// in the file name otherwise, or -1 if there are no matches.</returns>
    public static int FindHighestNumberedFileName(string folder, string baseFileName, bool numberIsLastExtension, out string foundFileName)
    {
      int nHighestNumber = -1;
      foundFileName = null;
      IFileOperationsProvider fileProvider = new FileOperationsProvider();
      DebugTools.DevAssert(fileProvider.DirectoryExists(folder));

      // With the number as last extension the whole name is the stem, so "a.txt" searches
      // "a.txt*"; otherwise it searches "a*.txt".
      string extension = numberIsLastExtension ? string.Empty : fileProvider.GetExtension(baseFileName);
      string searchPattern = baseFileName.Substring(0, baseFileName.Length - extension.Length) + "*" + extension;
      try
      {
        foreach (string filePath in fileProvider.GetFiles(folder, searchPattern))
        {
          string ext;
          if (numberIsLastExtension)
          {
            // The number is the last extension of the full path, e.g. "a.txt.3" gives "3".
            ext = filePath;
          }
          else
          {
            // The extension is stripped first so the number is the second-to-last extension, e.g.
            // "a.3.txt" gives "3".
            ext = Path.GetFileNameWithoutExtension(filePath);
          }
          ext = Path.GetExtension(ext).TrimStart('.');
          try
          {
            int number;
            // The unnumbered base file itself counts as number 0, so its presence alone returns 0.
            if (baseFileName.Equals(Path.GetFileName(filePath)))
              number = 0;
            else
              number = int.Parse(ext);

            // Names whose extension does not parse as an int are skipped rather than failing the
            // search.
            if (number > nHighestNumber)
            {
              nHighestNumber = number;
              foundFileName = filePath;
            }
          }
          catch (FormatException)
          {
          }
          catch (OverflowException)
          {
          }
        }
      }
      catch (Exception)
      {
        // no-op
      }

      return nHighestNumber;
    }

    /// <summary>
    /// Returns the name of a file given a base file name like "FooBar.ext" and a number like 2.
    /// </summary>
    /// <param name="baseFileName">File name in the form "FooBar.ext"</param>
    /// <param name="number">The number to insert into the file name; e.g. 2
    /// result would be FooBar.2.ext in the latter case.</param>
    /// <param name="numberIsLastExtension"> By default, True.
    /// <para>If False, files are found with an incrementing number in the second-to-last extension.
    /// This format is typical of Windows, e.g. foobar.0.txt, foobar.2.txt.</para>
    /// <para>If True, files are found with incrementing extensions.
    /// This format is typical of Mathcad.
    /// e.g. foobar.ext.0, foobar.ext.2</para> </param>
    /// <returns>The file name with the number inserted if necessary.</returns>
    public static string GetFileNameWithNumber(string baseFileName, int number, bool numberIsLastExtension)
    {
      DebugTools.DevAssert(number >= 0);
      // Zero maps to the plain base name, matching how FindHighestNumberedFileName reports the
      // base file.
      if (number == 0)
      {
        return baseFileName;
      }

      IFileOperationsProvider fileProvider = new FileOperationsProvider();
      string extension = numberIsLastExtension ? string.Empty : fileProvider.GetExtension(baseFileName);
    string strNumberedExt = "." + number.ToString() + extension;
      // E.g. "a.txt" with 2 gives "a.2.txt" when the number is not last, and "a.txt.2" when it is.
      return baseFileName.Substring(0, baseFileName.Length - extension.Length) + strNumberedExt;
    }

    /// <summary>
    /// Looks in a folder for a file matching the pattern of a base name, and returns
    /// the highest numbered result plus 1.
    /// </summary>
    /// <param name="folder">Folder in which to search. Must exist.</param>
    /// <param name="baseFileName">File name in the form "FooBar.ext"</param>
    /// <param name="numberIsLastExtension"> By default, True.
    /// <para>If False, files are found with an incrementing number in the second-to-last extension.
    /// This format is typical of Windows, e.g. foobar.0.txt, foobar.2.txt.</para>
    /// <para>If True, files are found with incrementing extensions.
    /// This format is typical of Mathcad.
    /// e.g. foobar.ext.0, foobar.ext.2</para> </param>
    /// <returns></returns>
    public static string GetNextNumberedFileName(string folder, string baseFileName, bool numberIsLastExtension)
    {
      string foundPath;
      // No match gives -1 + 1 = 0, i.e. the plain base name; a lone base file gives number 1.
      int nextHighestNumber = FindHighestNumberedFileName(folder, baseFileName, numberIsLastExtension, out foundPath) + 1;
      string replacementFileName = GetFileNameWithNumber(baseFileName, nextHighestNumber, numberIsLastExtension);
      return Path.Combine(folder, replacementFileName);
    }

    /// <summary>
    /// Construct a local config/data file folder using <see cref="Environment.SpecialFolder.LocalApplicationData"/>
    /// </summary>
    /// <param name="useAssemblyVersionInConfigPath">Whether full assembly version must be added as a separate folder. Such is the case for Save-As/Open dialogs.</param>
    /// <returns>Full path to the folder</returns>
    public static string GetLocalConfigFolderPath(bool useAssemblyVersionInConfigPath = false) {return GetLocalApplicationDataPath(useAssemblyVersionInConfigPath);}

    /// <summary>
    /// Construct a path using <see cref="Environment.SpecialFolder.CommonApplicationData"/>
    /// </summary>
    /// <param name="useAssemblyVersionInConfigPath">Whether full assembly version must be added as a separate folder. Such is the case for Save-As/Open dialogs.</param>
    /// <returns>Full path to the folder</returns>
    public static string GetCommonConfigFolderPath(bool useAssemblyVersionInConfigPath =false) {return GetCommonApplicationDataPath(useAssemblyVersionInConfigPath);}

    /// <summary>
    /// Express a path relative to another path that is presumed to be a directory. Note that no
    /// validation is done to see that either path is actually a real existing path name of any
    /// type. In effect this computes paths suitable for a web browser, which considers "." to
    /// mean the current directory and ".." to mean the parent directory and in that sense doesn't
    /// really care about the current directory. Both arguments should reference by name
    /// the same actual file system instance, or the result isn't useful.
    /// I think this method works even if the files don't really exist.
    /// </summary>
    /// <remarks>
    /// <para>As far as wanting to understand just what exactly a path is, consider these terms:</para>
    /// <para> A path refers to a resource such as a file or a directory. Its name is composed of one
    /// or more "parts" in a specific order. For example here are two paths:<br/>
    /// "C:\XYZ\a.s"<br/>
    /// "/dir1/dir2/file.a" (note // would be an error)<br/>
    /// The cute thing is that if you separate the parts and put them back together in a different
    /// order you can rebase the resource onto another already existing container. If, for example,
    /// your working directory is "/" then<br/>
    /// <code>DirectoryInfo workingDir = new DirectoryInfo(".");</code><br/>
    /// and "/test_ok" is a directory, then assuming you got the "parts" right,<br/>
    /// <code>new DirectoryInfo(workingDir.FullName + "/test_ok")</code><br/>
    /// would be another way to express the workingDir object in a way that you can visualize.
    /// The cool thing is that the first path in the example is a relative path, because it
    /// doesn't include the file system root name, which is "/" on UNIX systems. Whereas the 2nd
    /// path is an absolute path, and in fact is an absolute path to the same resource as the
    /// workingDir object is named. So in actual fact, the "absolute path" is really nothing more
    /// than the "relative path" to the root itself. We could say that the root has no file system
    /// parent (which is true), and so the file system root is presumed to be the place to start
    /// when looking for the path of some other resource that is further down the directory tree.
    /// This is really nothing more than a convention keyed to the "absence" in the path of a root
    /// marker ("/" in the present example).
    /// </para>
    /// </remarks>
    /// <param name="mainDirPath">The path of a directory to use as the zero to express the result
    /// relative to. In other words the <paramref name="absoluteFilePath"/> relative to which it is
    /// expressed</param>
    /// <param name="absoluteFilePath">The absolute path to a file that we wish to express in a path
    /// relative to <paramref name="mainDirPath"/></param>
    /// <param name="stripSingleLeadingDot">If true strip out the leading "./" from "./file.xyz"</param>
    /// <returns>
    /// Returns a path relative to path <paramref name="mainDirPath"/> that if chased upwards
    /// would take you to the directory named <paramref name="mainDirPath"/>, and chasing downward
    /// would take you to the resource at <paramref name="absoluteFilePath"/>. It's truncated to start
    /// with the longest common prefix with absoluteFilePath.
    /// If there is no common prefix or either path is empty then
    /// <paramref name="absoluteFilePath"/> is returned.
    /// <para><example>
    /// Suppose we work on the Windows file system and we wish to express the directory
    /// <c>\dir1\dira\subdir3\thefile.ext</c> relative to the directory <c>\dir1\dirb\subdir1</c>.
    /// In a browser this would be expressed as
    /// <c>../../dira/subdir3/thefile.ext</c>. The 2 "../" steps are needed to take us from
    /// <c>\dir1\dirb\subdir1</c> to the highest (the earliest in the sequence)
    /// directory that is common to both <paramref name="absoluteFilePath"/> and
    /// <paramref name="mainDirPath"/>.
    /// </example>
    /// </para>
    /// </returns>
    public static string EvaluateRelativePath(string mainDirPath, string absoluteFilePath, bool stripSingleLeadingDot)
    {
      // Splits on the platform separator only, so paths using the other separator stay as one
      // part.
      string[] mainDirPathParts = mainDirPath.TrimEnd(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar);
      string[] filePathParts = absoluteFilePath.TrimEnd(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar);
      string rel = "";
      int commonStart = 0;
      for (; commonStart < Math.Min(mainDirPathParts.Length, filePathParts.Length); commonStart++)
      {
        // Parts compare case-insensitively, as on Windows file systems.
        if (!mainDirPathParts[commonStart].ToLower().Equals(filePathParts[commonStart].ToLower()))
          break;
      }
      // Nothing in common, such as different drives, returns the input path unchanged.
      if (commonStart == 0)
        return absoluteFilePath;
      // The first ".." climbs out of the first non-common folder of the main path; each further
      // folder adds one more "..".
      rel = commonStart < mainDirPathParts.Length ? ".." : ".";
      {
        // Note: another way to do this is
        // gather parts in a List, append .., then join.
        for (int i = commonStart + 1; i < mainDirPathParts.Length; i++)
        {
          rel = rel + Path.DirectorySeparatorChar + "..";
        }
      }
      // E.g. main "C:\d1\db\s1" and file "C:\d1\da\s3\f.x" share 2 parts, giving
      // "..\..\da\s3\f.x".
      for (int i = commonStart; i < filePathParts.Length; i++)
      {
        rel += Path.DirectorySeparatorChar + filePathParts[i];
      }
      if (stripSingleLeadingDot)
      {
        var prefix = "." + Path.DirectorySeparatorChar;
        if (rel.StartsWith(prefix))
          rel = rel.Substring(prefix.Length);
      }
      return rel;
    }
    /// <summary>
    /// Gets the path to one's profile data folder provided the base is already known
    /// </summary>
    private static string GetAppDataPathWithBase(string appDataPathBase, bool useAssemblyVersionInConfigPath = false)
    {
      // depends on entry or executing assembly; due to NUnit, it's impossible to predict which is better
      var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly(); ;
      // Throws if the assembly lacks a company or product attribute, since the cast result is
      // dereferenced at once.
      string assemblyCompany = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCompanyAttribute))).Company;
      string assemblyProduct = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
      if(assemblyProduct == "VALBEZA Mathcad Prime") {// Only present in Express Build
        assemblyProduct = GetProductNamePerVariant();
      }
      // The path is base\company\product, with the version folder added below when requested.
      string result = Path.Combine(Path.Combine(appDataPathBase, assemblyCompany), assemblyProduct);
      if (useAssemblyVersionInConfigPath)
      {
        // Folder name must only contain characters valid for a file name. The compiler keeps the
        // assembly version in the assembly's name, not as an AssemblyVersionAttribute.
        string assemblyVersion = assembly.GetName().Version.ToString();
        result = Path.Combine(result, assemblyVersion);
      }
      return result;
    }

    /// <summary>
    /// Chooses the product name with respect to running app variant.
    /// For <see cref="ApplicationVariant.IsEngNb"/> and <see cref="ApplicationVariant.IsEngNbPlus"/>
    /// we use <see cref="AppDataEngNbFolderName"/>, while for any other version
    /// the <see cref="AppDataMathcadPrimeOldFolderName"/>
    /// </summary>
    /// <returns></returns>
    private static string GetProductNamePerVariant()
    {
      ILicenseManager licenseManager = LicenseManager.Instance;
      //  license manager could be null when called from tests
      if (licenseManager != null)
      {
        // The variant decides the folder only when a license manager exists; otherwise the older
        // folder name is used.
        if (ApplicationVariant.IsEngNb == true || ApplicationVariant.IsEngNbPlus == true)
        {
          return AppDataEngNbFolderName;
        }
      }

      return AppDataMathcadPrimeOldFolderName;
    }
    /// <summary>
    /// Construct a local user data folder using <see cref="Environment.SpecialFolder.ApplicationData"/>
    /// </summary>
    /// <returns>Full path to the folder</returns>
    public static string GetApplicationDataPath()
    {
      return GetAppDataPathWithBase(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
    }

    /// <summary>
    /// Construct a local user data folder using <see cref="Environment.SpecialFolder.LocalApplicationData"/>
    /// </summary>
    /// <returns>Full path to the folder</returns>
    public static string GetLocalApplicationDataPath(bool useAssemblyVersionInConfigPath = false)
    {
      return GetAppDataPathWithBase(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
      useAssemblyVersionInConfigPath);
    }

    /// <summary>
    /// Construct a local user data folder using <see cref="Environment.SpecialFolder.CommonApplicationData"/>
    /// </summary>
    /// <returns>Full path to the folder</returns>
    public static string GetCommonApplicationDataPath(bool useAssemblyVersionInConfigPath = false)
    {
      return GetAppDataPathWithBase(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
        useAssemblyVersionInConfigPath);
    }

    /// <summary>
    /// Retrieves a folder of assembly 
    /// </summary>
    /// <param name="asm">The assembly to get path from</param>
    /// <returns>A string with the folder or null if the folder cannot be retrieved</returns>
    public static string GetAssemblyFolder(Assembly asm)
    {
      if (asm == null)
        return null;
      // CodeBase is a file URI; LocalPath turns it back into a file system path.
      var uriPath = new Uri(asm.CodeBase);
      return Path.GetDirectoryName(uriPath.LocalPath);
    }
    public static bool IsLocalIpAddress(string host)
    {
      try
      {
        var hostIps = Dns.GetHostAddresses(host); 
        var localIps = Dns.GetHostAddresses(Dns.GetHostName());
        // True for loopback addresses or for any address the local host name also resolves to.
        return hostIps.Any(IPAddress.IsLoopback) ||
          hostIps.Intersect(localIps).IsNotEmpty();
      }
      catch (Exception e)
      {
        // Resolution failures report false rather than throwing.
        DebugTools.FailAssertion(e.Message);
        return false;
      }
    }
  }
}
