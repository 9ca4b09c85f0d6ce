using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Http.Controllers;
using System.Web.Http.Dependencies;
using Unity;

namespace NorveTor.WebApi
{
    /// <summary>
    /// Lets Web API take the controllers and what they need from the Unity container. Types the
    /// container does not know are left to Web API's own defaults. A controller is built through its
    /// widest constructor, which the controllers keep internal, with each argument from the container.
    /// </summary>
    public sealed class UnityResolver : IDependencyResolver
    {
        private readonly IUnityContainer _container;

        public UnityResolver(IUnityContainer container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        public object GetService(Type serviceType)
        {
            if (typeof(IHttpController).IsAssignableFrom(serviceType) && !serviceType.IsAbstract)
            {
                ConstructorInfo constructor = serviceType.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .OrderByDescending(c => c.GetParameters().Length)
                    .First();
                object[] arguments = constructor.GetParameters().Select(p => _container.Resolve(p.ParameterType)).ToArray();
                return constructor.Invoke(arguments);
            }

            if (!_container.IsRegistered(serviceType))
            {
                return null;
            }

            return _container.Resolve(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return _container.IsRegistered(serviceType) ? _container.ResolveAll(serviceType) : Enumerable.Empty<object>();
        }

        public IDependencyScope BeginScope()
        {
            return new UnityResolver(_container.CreateChildContainer());
        }

        public void Dispose()
        {
            _container.Dispose();
        }
    }
}
