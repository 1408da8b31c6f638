/*
 * Lets an object be given the reading provider it deserializes from, through a settable property.
 */
namespace Valbeza.Serialization {
  public interface IDeS11NConsumer {
    IDeS11NProvider DeS11NProvider { get; set; }
  }
}
