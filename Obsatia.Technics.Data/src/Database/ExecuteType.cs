using System;

namespace Obsatia.Technics.Data.Database
{
	/// <summary>
	/// Enum defining different types of queries.
	/// </summary>
	public enum ExecuteType
	{
		/// <summary>
		/// Kinds of execution, from readers to non-queries.
		/// </summary>
		Reader, DataSetReader, Scalar, NonQuery
	}
}
