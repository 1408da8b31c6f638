/*
 * Typed service registration built on ServiceContainer, where each service is keyed by the
 * interface type T rather than the instance's concrete type. ServiceRegistry adds and removes
 * services while toggling their IsConnected flag, and AppServiceRegistry exposes one shared static
 * ServiceRegistry for the whole application.
 */
using System.ComponentModel.Design;

namespace Valbeza.Services
{
    /// <summary>
    /// Container service for registering and retrieving services
    /// </summary>
    public class ServiceRegistry : ServiceContainer, IServiceRegistry
    {
        public void AddService<T>(IService service, bool shouldConnect = true) where T : IService
        {
            // The assertion expects an unconnected service; if it fails the flag is left alone,
            // but the service is still registered below.
            if (shouldConnect && DebugTools.DevAssert(!service.IsConnected).Passed)
            {
                service.IsConnected = true;
            }

            // ServiceContainer throws an ArgumentException if a service of this type is already
            // registered.
            AddService(typeof(T), service);
        }

        public void RemoveService<T>(bool shouldDisconnect = true) where T : class, IService
        {
            // The service is fetched before removal so it can still be disconnected afterwards; if
            // none is registered, nothing is disconnected.
            var service = GetService<T>();

            RemoveService(typeof(T));

            if (service != null && shouldDisconnect && DebugTools.DevAssert(service.IsConnected).Passed)
            {
                service.IsConnected = false;
            }
        }

        public new T GetService<T>() where T : IService
        {
            // Returns null when nothing is registered under typeof(T).
            return (T)base.GetService(typeof(T));
        }
    }

    /// <summary>
    /// Services registry
    /// Usage:
    ///     Register new service:
    ///         AppServiceRegistry.AddService&lt;IStringResourceProvider&gt;(new StringResourceManager());
    /// 
    ///     Get an exsiting service:
    ///         var strResProvider = AppServiceRegistry.GetService&lt;IStringResourceProvider&gt;();
    /// </summary>
    public static class AppServiceRegistry
    {
        /// <summary>
        /// The single registry shared by every caller of this static class.
        /// </summary>
        private static readonly ServiceRegistry _serviceProvider = new ServiceRegistry();

        public static void AddService<T>(IService service, bool shouldConnect = true) where T : class, IService
        {
            _serviceProvider.AddService<T>(service, shouldConnect);
        }

        public static void RemoveService<T>(bool shouldDisconnect = true) where T : class, IService
        {
            _serviceProvider.RemoveService<T>(shouldDisconnect);
        }

        public static T GetService<T>() where T : class, IService
        {
            return _serviceProvider.GetService<T>();
        }
    }
}
