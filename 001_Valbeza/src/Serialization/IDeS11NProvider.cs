/*
 * Reading-side provider that adds a file path and a text style handler to the shared members. It
 * unpacks external objects, flow documents and protected parts by string item id reference, and
 * has a flag to skip regions that do not affect calculation.
 */
using System.IO;
using System.Windows.Documents;

namespace Valbeza.Serialization {
  public interface IDeS11NProvider : IBaseS11NProvider
  {
    string FilePath { get; }
    ITextStyleChangedHandler TextStyleChangedHandler { get; }
    string UnpackExternalObject(string itemidref);
    bool SkipRegionsNotAffectingCalculation { get; }
    void UnpackFlowDocument(ref FlowDocument flowDocument, string itemidref);
    Stream UnpackProtectedPart(string itemIdRef);
  }
}
