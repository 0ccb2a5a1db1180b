// Stand-in for DryIoc (not served here): a small working container with the registrations and
// resolutions the app makes: constructor injection, factory expressions and instances.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DryIoc
{
    public class Container
    {
        private readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();

        /// <summary>
        /// Each resolve makes a new TImplementation, its constructor's parameters resolved from
        /// this container.
        /// </summary>
        public void Register<TService, TImplementation>() where TImplementation : TService
        {
            var constructor = typeof(TImplementation).GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            lock (_factories)
            {
                _factories[typeof(TService)] = () => constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
            }
        }

        /// <summary>
        /// Each resolve evaluates the factory expression.
        /// </summary>
        public void Register<TService>(Made.TypedMade<TService> made)
        {
            var factory = made.Factory.Compile();
            lock (_factories) _factories[typeof(TService)] = () => factory();
        }

        /// <summary>
        /// Every resolve gives this instance.
        /// </summary>
        public void UseInstance<TService>(TService instance)
        {
            lock (_factories) _factories[typeof(TService)] = () => instance;
        }

        internal object Resolve(Type service)
        {
            Func<object> factory;
            lock (_factories)
            {
                if (!_factories.TryGetValue(service, out factory))
                    throw new InvalidOperationException($"Unable to resolve {service}: it is not registered");
            }
            return factory();
        }
    }

    public static class Made
    {
        public static TypedMade<TService> Of<TService>(Expression<Func<TService>> factory) => new TypedMade<TService>(factory);

        public class TypedMade<TService>
        {
            internal TypedMade(Expression<Func<TService>> factory)
            {
                Factory = factory;
            }

            internal Expression<Func<TService>> Factory { get; }
        }
    }

    public static class Resolver
    {
        public static TService Resolve<TService>(this Container container) => (TService)container.Resolve(typeof(TService));
    }
}
