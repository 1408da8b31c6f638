using System.ComponentModel.Design;

namespace Valbeza.Services {
  /// <summary>
  /// LG service API.
  /// Implement both ServiceContainer and ServiceRegistry.
  /// </summary>
  public interface IServiceRegistry : IServiceContainer {

    /// <summary>
    /// The service is registered under T; by default it is connected on add.
    /// </summary>
    void AddService<T>(IService service, bool shouldConnect = true) where T : IService;
    /// <summary>
    /// The class constraint on T here differs from AddService.
    /// </summary>
    void RemoveService<T>(bool shouldDisconnect = true) where T : class, IService;

    /// <summary>
    /// Get a service.
    /// </summary>
    /// <returns>Return null if the service does not exist.</returns>
    T GetService<T>() where T : IService;
  }
}
