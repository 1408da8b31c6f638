/*
 * Converts region data both ways: a reading provider plus a raw data object yields a list of
 * region persistent data, and a writing provider yields a data object.
 */
using System.Collections.Generic;
using Valbeza.PersistentDataObjects;

namespace Valbeza.Serialization {
  public interface IPersistentDataProvider
  {
    IList<IRegionPersistentData> SetRegionPersistentData(IDeS11NProvider d11NProvider, object data);
    object GetRegionPersistentData(IS11NProvider s11NProvider);
  }
}
