/*
 * Lifetime choices for service bindings, from default to singletons scoped per request or per
 * thread.
 */
namespace Galritra.Core
{
    public enum BindingType
    {
        Default = 0,
        Instance,
        Singleton,
        SingletonRequestScope,
        SingletonThreadScope
    }
}
