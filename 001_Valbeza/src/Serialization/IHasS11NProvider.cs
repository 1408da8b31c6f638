/*
 * Read-only access to the writing provider; IS11NConsumer adds a setter.
 */
namespace Valbeza.Serialization {
  public interface IHasS11NProvider {
    IS11NProvider S11NProvider { get; }
  }
}
