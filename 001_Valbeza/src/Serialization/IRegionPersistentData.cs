using System.Collections.Generic;
using System.Windows;
using Valbeza.PersistentDataObjects;

namespace Valbeza.Serialization {
  /// <summary>
  /// Interface to 'hold' the persistent (Xml) data for a region until that data is needed
  /// </summary>
  public interface IRegionPersistentData : IS11NConsumer, IDeS11NConsumer, IVisitableFunc<IVisitor, object> {
    /// <summary>
    /// Stores the region's XML data; DeserializeEpilog runs later, once the UI element is fully
    /// loaded.
    /// </summary>
    void Deserialize(IRegionType regionData);
    UIElement Control { get; }
    Point Location { get; set; }
    /// <summary>
    /// This gets called when deserialization is all done, when the UI element has been completely loaded.
    /// Not all regions need this so it's optional
    /// </summary>
    void DeserializeEpilog();
    /// <summary>
    /// Write-only; nested regions are handed in by the loader.
    /// </summary>
    IList<IRegionPersistentData> Children { set; }

    // Err handling
    System.Exception DeserializationException { set; }
    IEnumerable<System.Exception> AllDeserializationExceptions { get; }
    bool HasDeserializationErrors { get; }
    IRegionType RegionData { get; }
    }
}
