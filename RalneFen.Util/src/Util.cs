using Obsatia.Technics.Geometry;

namespace RalneFen.Util;

public static partial class Util
{
    public static double EqualPoint => 1.6;

    public static double EqualPointF => 0.005;

    public static bool IsEqual(double value1, double value2)
    {
        // The difference is rounded to 3 decimals first, so anything below 0.0005 counts as equal:
        // 0.0004 rounds to 0, 0.0006 to 0.001.
        var diffInMM = System.Math.Round(value1 - value2, 3);
        if ((diffInMM < 0.0001) && (diffInMM > -0.0001))
            return true;
        else
            return false;

    }

    /// <summary>
    /// để kiểm tra 1 string hay 1 collection có bị rỗng không
    /// Lưu ý : hàm này không tước dụng cho 1 cấu trúc sét
    /// </summary> 
    public static bool IsEmpty(object objectValue)
    {
        // Null and any type other than string or ICollection count as not empty.
        bool boolResult = false;
        if (objectValue is string)
            boolResult = string.IsNullOrEmpty(objectValue.ToString());
        else if (objectValue is System.Collections.ICollection)
            boolResult = IsEmpty((System.Collections.ICollection)objectValue);
        return boolResult;
    }

    public static bool IsEmpty(System.Collections.ICollection collection)
    {
        // Unlike the object overload, this one treats null as empty.
        return ((collection == null) || (collection.Count == 0));
    }
}
