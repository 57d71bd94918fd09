using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
  /// <summary>
  /// Collection of UserPart object.
  /// </summary>
  public class UserPartCollection : KeyedCollection<int, UserPart>
  {
    /// <summary>
    /// The key is Id, so adding two parts with the same Id throws, even when their article numbers
    /// differ.
    /// </summary>
    protected override int GetKeyForItem(UserPart item)
    {
      return item.Id;
    }

    /// <summary>
    /// Returns true if this collection already contains the specified user-part
    /// </summary>
    public bool ContainsUserPart(UserPart userPart)
    {
      var userPartExists = false;

      foreach (var up in this)
      {
        if (up.ArticleNr.Trim() == userPart.ArticleNr.Trim() && up.Manufacturer.Code == userPart.Manufacturer.Code)
        {
          userPartExists = true;
          break;
        }
      }

      return userPartExists;
    }
  }
}
