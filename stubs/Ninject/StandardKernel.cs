// Stand-in for Ninject (not served here): only what NinjectWebCommon and MVC call. Each request for a type
// builds a new object: the bound method's result, or the bound (or plain concrete) class through its constructor.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ninject
{
    public interface IKernel : IDisposable
    {
        BindingBuilder<T> Bind<T>();

        // Returns null for a type that it can't build.
        object TryGet(Type service);
    }

    public class BindingBuilder<T>
    {
        private readonly Action<Func<IKernel, object>> bind;

        internal BindingBuilder(Action<Func<IKernel, object>> bind)
        {
            this.bind = bind;
        }

        public void To<TImplementation>() where TImplementation : T
        {
            bind(kernel => kernel.TryGet(typeof(TImplementation)));
        }

        public void ToMethod(Func<IKernel, T> method)
        {
            bind(kernel => method(kernel));
        }
    }

    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, Func<IKernel, object>> bindings = new Dictionary<Type, Func<IKernel, object>>();

        public BindingBuilder<T> Bind<T>()
        {
            // A second binding of the same type replaces the first in this stub, whereas Ninject
            // keeps both.
            return new BindingBuilder<T>(method => bindings[typeof(T)] = method);
        }

        public object TryGet(Type service)
        {
            Func<IKernel, object> method;
            if (bindings.TryGetValue(service, out method))
            {
                return method(this);
            }
            var constructor = service.IsAbstract ? null : service.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (constructor == null)
            {
                return null;
            }
            var arguments = constructor.GetParameters().Select(p => TryGet(p.ParameterType)).ToArray();
            return arguments.Contains(null) ? null : constructor.Invoke(arguments);
        }

        public void Dispose()
        {
            bindings.Clear();
        }
    }
}
