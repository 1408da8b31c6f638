/*
 * Kinds of external object that IS11NProvider.PackExternalObject takes as its objectType argument.
 */
namespace Valbeza.Serialization {
  public enum ExternalObjectType {
    Excel,
    Ole,
    Chart,
  }
}
