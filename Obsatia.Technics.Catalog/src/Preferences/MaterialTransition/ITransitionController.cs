/*
 * Contract returning the transitions between two materials, taken in from-then-to order.
 */
namespace Obsatia.Technics.Catalog.Preferences.MaterialTransition
{
    using Catalog;

    public interface ITransitionController
    {
        TransitionCollection GetTransitions(Material pipeMaterialFrom, Material pipeMaterialTo);
    }
}
