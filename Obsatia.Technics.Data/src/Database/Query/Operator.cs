namespace Obsatia.Technics.Data.Database.Query
{
  /// <summary>
  /// An enum to hold the operators to use in the filter part of the query.
  /// </summary>
  public enum Operator
  {
    /// <summary>
    /// Equals.
    /// </summary>
    Equals = 1,

    /// <summary>
    /// Not equals.
    /// </summary>
    NotEquals = 2,

    /// <summary>
    /// Like.
    /// </summary>
    Like = 3,

    /// <summary>
    /// Not like.
    /// </summary>
    NotLike = 4,

    /// <summary>
    /// Less than.
    /// </summary>
    LessThan = 5,

    /// <summary>
    /// Less or equals than.
    /// </summary>
    LessThanOrEquals = 6,

    /// <summary>
    /// Greater than.
    /// </summary>
    GreaterThan = 7,

    /// <summary>
    /// Greater or equals than.
    /// </summary>
    GreaterThanOrEquals = 8,

    /// <summary>
    /// In (list).
    /// </summary>
    In = 9,

    /// <summary>
    /// Not in (list).
    /// </summary>
    NotIn = 10,

    /// <summary>
    /// Is null.
    /// </summary>
    IsNull = 11,

    /// <summary>
    /// Is not null.
    /// </summary>
    NotIsNull = 12,

    /// <summary>
    /// The names the callers use for the values above. The In family writes no operator of its
    /// own: the value is an SQL fragment (" in (1,2)", " is null") written as it stands.
    /// </summary>
    Equal = Equals, Eq = Equals, EQUAL = Equals, EQUALS = Equals, EqualTo = Equals, AND = Equals,
    GREATH = GreaterThan,
    GreaterThenOrEqual = GreaterThanOrEquals, BiggerOrEqual = GreaterThanOrEquals,
    SmallerThenOrEqual = LessThanOrEquals, SmallerOrEqual = LessThanOrEquals,
    LIKE = Like,
    IN = In, ComposedBy = In, Dummy = In, Is = In, And = In, OR = In,
    IsNot = NotIsNull, IsNotNull = NotIsNull, NotNull = NotIsNull
  }
}
