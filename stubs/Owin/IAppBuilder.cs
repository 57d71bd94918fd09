// Stand-in for the Owin package (not served): the OWIN application builder a web host hands to its
// start-up code. Only what Galritra.Core's sign-in start-up uses: middleware registrations are recorded.
using System;
using System.Collections.Generic;

namespace Owin
{
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }
        IAppBuilder Use(object middleware, params object[] args);
        object Build(Type returnType);
        IAppBuilder New();
    }

    /// <summary>
    /// A builder that keeps the middleware registered on it, in order.
    /// </summary>
    public class AppBuilder : IAppBuilder
    {
        public AppBuilder()
        {
            Properties = new Dictionary<string, object>();
            Middleware = new List<KeyValuePair<object, object[]>>();
        }

        public IDictionary<string, object> Properties { get; private set; }

        public IList<KeyValuePair<object, object[]>> Middleware { get; private set; }

        public IAppBuilder Use(object middleware, params object[] args)
        {
            Middleware.Add(new KeyValuePair<object, object[]>(middleware, args));
            return this;
        }

        public object Build(Type returnType)
        {
            return Middleware;
        }

        public IAppBuilder New()
        {
            return new AppBuilder();
        }
    }
}
