/*
 * Redeclares the writing provider property of IHasS11NProvider with a setter, so consumers can be
 * given a provider.
 */
namespace Valbeza.Serialization {
  public interface IS11NConsumer : IHasS11NProvider {
    IS11NProvider S11NProvider { get; set; }
  }
}
