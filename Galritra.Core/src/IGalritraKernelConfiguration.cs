/*
 * Fluent configuration of a service kernel: an enumerable of service collections, with a method
 * returning a collection to fill and methods to rebind services, each returning a builder for
 * chaining.
 */
using System.Collections.Generic;

namespace Galritra.Core
{
    public interface IGalritraKernelConfiguration : IEnumerable<IServiceCollectionConfiguration>
    {
        IServiceCollectionConfiguration ConfigureServices();

        IGalritraKernelConfiguration ReconfigureService<S, I>(BindingType bindingType = BindingType.Default);

        IGalritraKernelConfiguration ReConfigureAll();
    }
}
