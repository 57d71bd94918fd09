/*
 * Declares two enums: whether a content item already exists, and how an existing item is
 * overwritten. Their non-zero values are distinct powers of two.
 */
namespace RalneFen.UserContent
{
    public enum ContentItemExistance
    {
        Not = 0,
        FamilyExists = 1,
        FamilyAndTypeExists = 2,
        ExistsInOtherStandard = 4,
        ExistsWithDifferentCriteria = 8,
        ContainerExists = 16,
        FamilyExistsInOtherRevitVersion = 32,
        FamilyExistsInSameRevitVersion = 64
    }

    public enum ExistingItemOverwriteOption
    {
        NotSet = 0,
        /// <summary>
        /// Ask shares the value 0 with NotSet.
        /// </summary>
        Ask = NotSet,
        OverwriteAll = 1,
        OverwriteNone = 2,
        CreateForThisVersion = 4
    }
}
