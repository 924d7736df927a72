/*
 * Checks the static dependency manager's lifetimes and its registration rules; each test resets
 * the manager before and after, and the shared collection keeps it from running alongside other
 * tests that use the same manager.
 */
using System;
using Brimeto.Solvarix.DependencyInjection;
using Xunit;

namespace Solvarix.Tests.Foundation
{
    public interface IServiceA { }
    public class ServiceA : IServiceA { }
    public interface IServiceB { }
    public class ServiceB : IServiceB { }
    public interface IUnregistered { }

    [Collection("DependencyManager")]
    public class DependencyManagerTests : IDisposable
    {
        public DependencyManagerTests() { DependencyManager.ResetService(); }
        public void Dispose() { DependencyManager.ResetService(); }

        [Fact]
        public void SingleInstanceResolvesOneObjectAndPlainAddResolvesNewOnes()
        {
            // As SolvarixApplication.OnCreate registers: with SingleInstance and with no injection type.
            DependencyManager.Add<IServiceA, ServiceA>(InjectionType.SingleInstance);
            // With no injection type, each Get builds a new instance.
            DependencyManager.Add<IServiceB, ServiceB>();
            // Closes registration before the Gets.
            DependencyManager.FinishInitialization();

            Assert.Same(DependencyManager.Get<IServiceA>(), DependencyManager.Get<IServiceA>());
            Assert.IsType<ServiceB>(DependencyManager.Get<IServiceB>());
            Assert.NotSame(DependencyManager.Get<IServiceB>(), DependencyManager.Get<IServiceB>());
        }

        [Fact]
        public void UnregisteredInterfaceAndLateAddThrow()
        {
            DependencyManager.Add<IServiceA, ServiceA>(InjectionType.SingleInstance);
            // No FinishInitialization here: this failing Get already closes registration, so the
            // Add after it throws.
            var missing = Assert.Throws<Exception>(() => DependencyManager.Get<IUnregistered>());
            Assert.Contains("No implementation provided", missing.Message);

            var late = Assert.Throws<Exception>(() => DependencyManager.Add<IServiceB, ServiceB>());
            Assert.Contains("already initialized", late.Message);
        }
    }
}
