/*
 * Keeps one process-wide dependency container behind static calls. Add collects registrations in a
 * lazily created ServiceCollection until FinishInitialization, or the first Get, builds the
 * provider. After that, Add throws, and ResetService clears both fields so registration can start
 * again.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Brimeto.Solvarix.DependencyInjection
{
    public static class DependencyManager
    {
        /// <summary>
        /// Null until the provider is built; a non-null value marks registration as closed.
        /// </summary>
        private static IServiceProvider serviceProvider;
        private static ServiceCollection serviceCollection;

        public static void Add<Interface, Implementation>(InjectionType injectionType = InjectionType.TRANSIENT) where Implementation:Interface
        {
            ensureInitializedCollection();
            // An integer cast to InjectionType that matches no case registers nothing and raises
            // no error.
            switch (injectionType)
            {
                case InjectionType.SINGLETON:
                    serviceCollection.AddSingleton(typeof(Interface), typeof(Implementation));
                    break;
                case InjectionType.TRANSIENT:
                    serviceCollection.AddTransient(typeof(Interface), typeof(Implementation));
                    break;
                case InjectionType.SCOPED:
                    serviceCollection.AddScoped(typeof(Interface), typeof(Implementation));
                    break;
            }
        }
        private static void ensureInitializedCollection()
        {
            // Checked before the collection is touched, so a registration can never be added once
            // the provider exists.
            if (serviceProvider != null)
            {
                throw new Exception("Service is already initialized. Injection must be done before calling \"FinishInitialization()\" or \"Get<Interface>()\"");
            }
            if (serviceCollection == null)
            {
                serviceCollection = new ServiceCollection();
            }
        }

        public static void FinishInitialization()
        {
            serviceProvider = serviceCollection.BuildServiceProvider();
        }

        public static Interface Get<Interface>()
        {
            // Building lazily lets callers skip FinishInitialization, and the first Get closes
            // registration.
            if(serviceProvider == null) {
                FinishInitialization();
            }
            Interface interfaceSingleton;
            try
            {
                interfaceSingleton = serviceProvider.GetService<Interface>();
                // GetService yields null for an unregistered reference type, which equals default
                // and raises the error.
                if(object.Equals(interfaceSingleton, default(Interface)))
                    throw new Exception(string.Format("No implementation provided for Interface of type \"{0}\".\nUse Add-method of this service to provide an implementation",typeof(Interface)));
            }
            catch(Exception)
            {
                throw;
            }
            return interfaceSingleton;
        }

        public static void ResetService()
        {
            serviceProvider = null;
            serviceCollection = null;
        }
    }

    public enum InjectionType
    {
        SCOPED,
        SINGLETON,
        /// <summary>
        /// Shares SINGLETON's value, so the SINGLETON case in Add handles it.
        /// </summary>
        SingleInstance = SINGLETON,
        TRANSIENT
    }
}
