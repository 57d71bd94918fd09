/*
 * One service binding whose lifetime can be set to a singleton scope, returning a collection
 * builder for further chaining.
 */
namespace Galritra.Core
{
    public interface IServiceConfiguration
    {
        IServiceCollectionConfiguration AsSingleton();

        IServiceCollectionConfiguration AsSingletonPerRequest();

        IServiceCollectionConfiguration AsSingletonPerThread();
    }
}
