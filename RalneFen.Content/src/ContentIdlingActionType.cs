/*
 * Action codes with fixed values: Dispose is 0, the rest 101 to 104.
 */
namespace RalneFen.Content {
    internal enum ContentIdlingActionType {
        Dispose = 0,
        PlaceFamilyContainer = 101,
        LoadFamilies = 102,
        PlaceAllFamilyContainers = 103,
        DistributeFamily = 104
    }
}
