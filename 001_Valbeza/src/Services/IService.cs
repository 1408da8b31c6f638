/*
 * Base contract for services, which carry only a settable connected flag.
 */
namespace Valbeza.Services {
  public interface IService {
    bool IsConnected { get; set; }
  }
}
