// Stand-in for the Ninject package (not served by any registry here): only the members
// Galritra.Revit.DependencyResolver calls. A module binds services to implementations; the kernel loads the
// modules and resolves a service by building its implementation through the constructor it can satisfy,
// filling parameters from named constructor arguments or from the kernel itself. Thread scope keeps one
// instance per thread and kernel.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ninject.Modules;
using Ninject.Syntax;

namespace Ninject
{
    /// <summary>Thrown when a service has no usable binding or no constructor that can be satisfied.</summary>
    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message) { }
    }

    public interface IKernel : IResolutionRoot, IDisposable
    {
        void Load(IEnumerable<INinjectModule> modules);
    }

    public class StandardKernel : IKernel
    {
        private readonly List<Binding> _bindings = new List<Binding>();
        private readonly Dictionary<Tuple<Binding, int>, object> _threadInstances = new Dictionary<Tuple<Binding, int>, object>();

        public StandardKernel(params INinjectModule[] modules)
        {
            Load(modules);
        }

        public void Load(IEnumerable<INinjectModule> modules)
        {
            foreach (var module in modules)
            {
                module.OnLoad(this);
            }
        }

        internal void AddBinding(Binding binding) => _bindings.Add(binding);

        /// <summary>
        /// Several bindings for one service are not an error here, whereas Ninject throws
        /// ActivationException when more than one matches.
        /// </summary>
        public object Get(Type service)
        {
            // The last binding made for a service wins, as the only one is expected.
            var binding = _bindings.LastOrDefault(b => b.Service == service);
            if (binding == null)
            {
                if (service.IsInterface || service.IsAbstract)
                {
                    throw new ActivationException("No matching bindings are available for " + service.Name + ".");
                }
                binding = new Binding(service) { Implementation = service };
            }
            if (binding.ThreadScoped)
            {
                var key = Tuple.Create(binding, Thread.CurrentThread.ManagedThreadId);
                lock (_threadInstances)
                {
                    if (!_threadInstances.TryGetValue(key, out var instance))
                    {
                        instance = Activate(binding);
                        _threadInstances[key] = instance;
                    }
                    return instance;
                }
            }
            return Activate(binding);
        }

        private object Activate(Binding binding)
        {
            var implementation = binding.Implementation ?? binding.Service;
            // The constructor with the most parameters that can all be filled is used.
            foreach (var constructor in implementation.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = constructor.GetParameters();
                var values = new object[parameters.Length];
                var usable = true;
                for (var i = 0; i < parameters.Length && usable; i++)
                {
                    if (binding.ConstructorArguments.TryGetValue(parameters[i].Name, out var value))
                    {
                        values[i] = value;
                    }
                    else if (_bindings.Any(b => b.Service == parameters[i].ParameterType))
                    {
                        values[i] = Get(parameters[i].ParameterType);
                    }
                    else
                    {
                        // A parameter type with no explicit binding fails the constructor, even
                        // when it is a concrete class that Ninject would bind to itself and build.
                        usable = false;
                    }
                }
                if (usable)
                {
                    return constructor.Invoke(values);
                }
            }
            throw new ActivationException("No constructor of " + implementation.Name + " can be satisfied.");
        }

        public void Dispose()
        {
            // Cached thread-scoped instances are only forgotten, not disposed, whereas Ninject
            // disposes the IDisposable instances it activated when their scope ends or the kernel
            // is disposed.
            _threadInstances.Clear();
        }
    }

    public static class ResolutionExtensions
    {
        public static T Get<T>(this IResolutionRoot root) => (T)root.Get(typeof(T));
    }

    internal class Binding
    {
        public Binding(Type service) { Service = service; }
        public Type Service { get; }
        public Type Implementation { get; set; }
        public bool ThreadScoped { get; set; }
        public Dictionary<string, object> ConstructorArguments { get; } = new Dictionary<string, object>();
    }
}

namespace Ninject.Syntax
{
    public interface IResolutionRoot
    {
        object Get(Type service);
    }

    public interface IBindingToSyntax<T>
    {
        IBindingWhenInNamedWithOrOnSyntax<T> To<TImplementation>() where TImplementation : T;
    }

    public interface IBindingWhenInNamedWithOrOnSyntax<T>
    {
        IBindingWhenInNamedWithOrOnSyntax<T> InThreadScope();
        IBindingWhenInNamedWithOrOnSyntax<T> WithConstructorArgument(string name, object value);
    }

    internal class BindingBuilder<T> : IBindingToSyntax<T>, IBindingWhenInNamedWithOrOnSyntax<T>
    {
        private readonly Binding _binding;

        public BindingBuilder(Binding binding) { _binding = binding; }

        public IBindingWhenInNamedWithOrOnSyntax<T> To<TImplementation>() where TImplementation : T
        {
            _binding.Implementation = typeof(TImplementation);
            return this;
        }

        public IBindingWhenInNamedWithOrOnSyntax<T> InThreadScope()
        {
            _binding.ThreadScoped = true;
            return this;
        }

        public IBindingWhenInNamedWithOrOnSyntax<T> WithConstructorArgument(string name, object value)
        {
            _binding.ConstructorArguments[name] = value;
            return this;
        }
    }
}

namespace Ninject.Modules
{
    public interface INinjectModule
    {
        void OnLoad(IKernel kernel);
    }

    /// <summary>A set of bindings; Load is called when the kernel loads the module.</summary>
    public abstract class NinjectModule : INinjectModule
    {
        private StandardKernel _kernel;

        public void OnLoad(IKernel kernel)
        {
            _kernel = (StandardKernel)kernel;
            Load();
        }

        public abstract void Load();

        protected IBindingToSyntax<T> Bind<T>()
        {
            var binding = new Binding(typeof(T));
            _kernel.AddBinding(binding);
            return new BindingBuilder<T>(binding);
        }
    }
}
