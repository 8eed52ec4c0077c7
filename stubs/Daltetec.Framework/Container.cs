// Stand-in for the Daltetec framework's service container: registration by type or instance with a
// lifetime, resolution by constructor injection (registered or plain concrete classes), named
// instances and disposing of the instances it holds.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Framework.Shared.Core.SharedFunctions
{
    public static class ContainerExtensions
    {
        public enum LifetimePolicy { PerRequest, Singleton, AccordingToDeclaration }

        public static void RegisterType<TFrom, TTo>(this IServiceLocator serviceLocator, LifetimePolicy lifetimePolicy = LifetimePolicy.PerRequest)
            where TTo : TFrom
        {
            Container(serviceLocator).Register(typeof(TFrom), typeof(TTo), lifetimePolicy, null);
        }

        public static void RegisterInstance<T>(this IServiceLocator serviceLocator, T instance, LifetimePolicy lifetimePolicy = LifetimePolicy.Singleton)
        {
            Container(serviceLocator).RegisterInstance(typeof(T), instance, null);
        }

        private static ServiceContainer Container(IServiceLocator serviceLocator)
        {
            return (ServiceContainer)serviceLocator;
        }
    }

    public sealed class ServiceContainer : IServiceLocator, IDisposable
    {
        private sealed class Registration
        {
            public Type Implementation;
            public ContainerExtensions.LifetimePolicy Lifetime;
            public object Instance;
            public bool Built;
        }

        private readonly ConcurrentDictionary<(Type, string), Registration> _Registrations = new ConcurrentDictionary<(Type, string), Registration>();

        public ServiceContainer()
        {
            RegisterInstance(typeof(IServiceLocator), this, null);
        }

        public void Register(Type from, Type to, ContainerExtensions.LifetimePolicy lifetime, string name)
        {
            _Registrations[(from, name)] = new Registration { Implementation = to, Lifetime = lifetime };
        }

        public void RegisterInstance(Type type, object instance, string name)
        {
            _Registrations[(type, name)] = new Registration { Implementation = instance.GetType(), Lifetime = ContainerExtensions.LifetimePolicy.Singleton, Instance = instance };
        }

        /// <summary>Every singleton built or registered so far.</summary>
        public IEnumerable<object> Instances
        {
            get { return _Registrations.Values.Select(r => r.Instance).Where(i => i != null).Distinct().ToList(); }
        }

        public object GetInstance(Type serviceType, string key)
        {
            Registration registration;
            if (!_Registrations.TryGetValue((serviceType, key), out registration))
            {
                if (key != null || serviceType.IsAbstract || serviceType.IsInterface)
                {
                    throw new ActivationException(String.Format("No registration for {0} '{1}'", serviceType, key));
                }
                return Build(serviceType);
            }
            if (registration.Lifetime == ContainerExtensions.LifetimePolicy.PerRequest)
            {
                return Build(registration.Implementation);
            }
            lock (registration)
            {
                if (registration.Instance == null)
                {
                    registration.Instance = Build(registration.Implementation);
                    registration.Built = true;
                }
                return registration.Instance;
            }
        }

        private object Build(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (constructor == null)
            {
                throw new ActivationException("No public constructor on " + type);
            }
            var arguments = constructor.GetParameters().Select(p => GetInstance(p.ParameterType, null)).ToArray();
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException e)
            {
                throw new ActivationException("Building " + type + " failed", e.InnerException);
            }
        }

        public object GetInstance(Type serviceType) { return GetInstance(serviceType, null); }
        public TService GetInstance<TService>() { return (TService)GetInstance(typeof(TService), null); }
        public TService GetInstance<TService>(string key) { return (TService)GetInstance(typeof(TService), key); }
        public object GetService(Type serviceType) { return GetInstance(serviceType, null); }

        public event EventHandler Disposing;

        /// <summary>Tells the Disposing subscribers, then disposes the singletons it built.</summary>
        public void Dispose()
        {
            Disposing?.Invoke(this, EventArgs.Empty);
            foreach (var instance in _Registrations.Values.Where(r => r.Built).Select(r => r.Instance).Distinct().OfType<IDisposable>())
            {
                instance.Dispose();
            }
        }
    }
}
