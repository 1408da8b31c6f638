/*
 * Writing-side provider that adds packing operations to the shared members: images, external
 * objects, included worksheets, flow documents and protected stream parts. Each pack method
 * returns a string, and the reading provider's unpack methods take string item id references.
 */
using System;
using System.Windows.Documents;
using Valbeza.Wpf;
using Valbeza.Wpf.ImageManipulation;
using System.IO.Packaging;
using System.IO;

namespace Valbeza.Serialization {
  public interface IS11NProvider : IBaseS11NProvider
  {
    string PackImage(ImagePackagingInformation pictureInfo);
    ITextStyleChangedHandler TextStyleChangedHandler { get; }
    string PackExternalObject(string sourceFileName,
                              string objectUniqueId,
                              ExternalObjectType objectType);
    /// <summary>
    /// The caller passes a callback that receives a Package and a string and returns the
    /// PackagePart it created, so the caller decides how the included worksheet's part is written.
    /// </summary>
    string PackIncludedWorksheet(string fullFilePath, DateTime lastSavedDate, string uniqueId, Func<Package, string, PackagePart> writePackagePart);
    string PackFlowDocument(FlowDocument flowDocument, string regionId);
    string PackProtectedPart(Stream content,
                             string uniqueId,
                             string regionType);
  }
}
