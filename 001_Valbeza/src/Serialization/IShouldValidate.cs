/*
 * Two flags that say whether validation should run on write and on read.
 */
namespace Valbeza.Serialization {
  public interface IShouldValidate {
    bool ShouldValidateOnWrite { get; }
    bool ShouldValidateOnRead { get; }
  }
}
