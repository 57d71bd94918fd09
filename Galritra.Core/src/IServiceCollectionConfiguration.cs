using System.Collections.Generic;

namespace Galritra.Core
{
    public interface IServiceCollectionConfiguration : IEnumerable<IServiceConfiguration>
    {
        /// <summary>
        /// Every method returns the collection, so registrations chain. bindingType is
        /// BindingType.Default when omitted.
        /// </summary>
        IServiceCollectionConfiguration AddService<S, I>(BindingType bindingType = BindingType.Default);
        IServiceCollectionConfiguration AddService<S1, S2, I>(BindingType bindingType = BindingType.Default);
        IServiceCollectionConfiguration AddAllAs(BindingType bindingType);
        IServiceCollectionConfiguration AddAllServicesAsSingleton();
        IServiceCollectionConfiguration AddAllServicesAsSingletonPerRequest();
        IServiceCollectionConfiguration AddAllServicesAsSingletonPerThread();
    }
}
