/*
 * Holds the state of one serialization pass. This covers assigning and looking up region ids,
 * caching the paths of packed images and included worksheets, application and format version
 * metadata with the schema versions written, and the region data lists for the main body, headers
 * and footers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using static Valbeza.Xml.SchemasManager;

namespace Valbeza.Serialization {
  public interface ISerializationHelper {
    /// <summary>
    /// Region ids are long values attached to UIElements; GetRegionById looks a region up by id
    /// within the given sequence.
    /// </summary>
    long GetRegionId(UIElement region);
    void AssignNextRegionId(UIElement region);
    long GetNextRegionId();
    void SetRegionId(UIElement region, long regionId);
    void CleanSerializerTempData(IList<UIElement> regions);
    UIElement GetRegionById(IEnumerable<UIElement> regions, long value);
    void Reset();
    /// <summary>
    /// Image paths are keyed by image type together with a hash of the image bytes, and the stored
    /// value is a pair of a string and a Uri.
    /// </summary>
    void AddImagePath(string imageType, byte[] imageHash, Pair<string, Uri> imagePath);
    Pair<string, Uri> GetImagePath(string imageType, byte[] imageHash);
    /// <summary>
    /// Included worksheet paths are keyed by a pair of full file path and timestamp, and
    /// AddCachedPartPath stores entries under the same key.
    /// </summary>
    Pair<string, Uri> GetCachedWorksheetPath(Pair<string, DateTime> fullFilePathAndTimeStamp);
    void AddCachedPartPath(Pair<string, DateTime> fullFilePathAndTimeStamp, Pair<string, Uri> includePath);

    string ApplicationName { get; set; }
    Version AppVersion { get; set; }
    string Release { get; set; }
    Version FormatVersion { get; set; }
    string EngineVersion { get; set; }
    IDictionary<SchemaNameEnum, Version> SerializedSchemaVersions { get; }
    void InitializeForWrite(string appName);
    bool ErrorsOccurredWhenLoadingRegions { get; }
    /// <summary>
    /// Region lists are split by page area, with first-page header and footer lists kept apart from
    /// the general header and footer lists.
    /// </summary>
    IList<IRegionPersistentData> MainRegions { get; set; }
    IList<IRegionPersistentData> HeaderRegions { get; set; }
    IList<IRegionPersistentData> FooterRegions { get; set; }
    IList<IRegionPersistentData> FirstPageHeaderRegions { get; set; }
    IList<IRegionPersistentData> FirstPageFooterRegions { get; set; }
  }
}
