/*
 * Checks that registering a service connects it and removing it disconnects it, through both the
 * static AppServiceRegistry and a ServiceRegistry instance, and that the shouldConnect and
 * shouldDisconnect flags leave the connection state alone.
 */
using Valbeza.Services;
using Xunit;

namespace Valbeza.Tests
{
    public class ServicesTests
    {
        /// <summary>
        /// Only records IsConnected, so the test can see what the registry set on it.
        /// </summary>
        private class TestService : IService
        {
            public bool IsConnected { get; set; }
        }

        [Fact]
        public void AddGetAndRemoveConnectAndDisconnectTheService()
        {
            var service = new TestService();

            // The registry is reached through static members, so its content is shared with any
            // other test using it; this test removes its service again before ending.
            AppServiceRegistry.AddService<TestService>(service);
            Assert.Same(service, AppServiceRegistry.GetService<TestService>());
            Assert.True(service.IsConnected);

            AppServiceRegistry.RemoveService<TestService>();
            Assert.Null(AppServiceRegistry.GetService<TestService>());
            Assert.False(service.IsConnected);
        }

        [Fact]
        public void ServiceAddedWithoutConnectingIsLeftAsItIs()
        {
            var registry = new ServiceRegistry();
            var service = new TestService();

            registry.AddService<TestService>(service, shouldConnect: false);
            Assert.False(service.IsConnected);

            // Set by hand so that the next check shows removal with shouldDisconnect: false did
            // not touch it.
            service.IsConnected = true;
            registry.RemoveService<TestService>(shouldDisconnect: false);
            Assert.True(service.IsConnected);
        }
    }
}
