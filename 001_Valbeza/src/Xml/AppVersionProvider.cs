/*
 * Loads version strings once from a JSON resource embedded in the executing assembly and exposes
 * them as Version objects. VersionData creates the data on first use under a lock and caches it.
 * Each version property parses its string again on every read.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace Valbeza.Xml
{
   public static class AppVersionProvider
   {
      private static AppVersionData _versionData;
      private static readonly object Lock = new object();
      private const string ResourceName = "Valbeza.Core.AppVersion.json";

      public static AppVersionData VersionData
      {
         get
         {
            // Fast path without the lock; the second null check inside the lock keeps two first
            // callers from both loading.
            if (_versionData != null)
               return _versionData;

            lock (Lock)
            {
               if (_versionData == null)
               {
                  // If loading throws, the field stays null and the next read tries again.
                  _versionData = LoadVersionData();
               }
            }

            return _versionData;
         }
      }


      private static AppVersionData LoadVersionData()
      {

         try
         {
            Assembly assembly = Assembly.GetExecutingAssembly();
            using (Stream stream = assembly.GetManifestResourceStream(ResourceName))
            {
               if (stream == null)
               {
                  throw new InvalidOperationException($"Could not find embedded resource: {ResourceName}");
               }

               using (StreamReader reader = new StreamReader(stream))
               {
                  string jsonContent = reader.ReadToEnd();
                  // Property names match regardless of case, so "currentAppVersion" fills
                  // CurrentAppVersion.
                  var result = JsonSerializer.Deserialize<AppVersionData>(jsonContent,
                     new JsonSerializerOptions
                     {
                        PropertyNameCaseInsensitive = true
                     });
                  if (result == null)
                  {
                     throw new InvalidOperationException();
                  }
                  return result;
               }
            }
         }
         catch (Exception ex)
         {
            // Every failure, including a missing resource or invalid JSON, surfaces as
            // InvalidOperationException with the original as its inner exception.
            throw new InvalidOperationException($"Failed to load application version data from embedded JSON: {ex.Message}",ex);
         }

      }

      /// <summary>
      /// Example: "10.0.1" gives Major 10, Minor 0, Build 1 and Revision -1; a missing or malformed
      /// string makes the Version constructor throw.
      /// </summary>
      public static Version CurrentAppVersion => new Version(VersionData.CurrentAppVersion);

      public static Version CurrentFormatVersion => new Version(VersionData.CurrentFormatVersion);

      public static Version CurrentEngNbVersion => new Version(VersionData.CurrentEngNbVersion);
   }

   public class AppVersionData
   {
      public string CurrentAppVersion { get; set; }
      public string CurrentFormatVersion { get; set; }
      public string CurrentEngNbVersion { get; set; }
   }
}
