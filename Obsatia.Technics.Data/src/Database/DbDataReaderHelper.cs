/*
 * Wraps a DbDataReader together with the connection it reads from, and reads columns by name. Each
 * public getter resolves the column ordinal, rethrowing a lookup failure with the column name. It
 * then calls a protected getter that turns DBNull into null, 0 or false and coerces the stored
 * type into the requested one. Close releases both reader and connection, which matters for
 * readers from DatabaseConnectionBase's Reader mode, whose connection exists only for this helper.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Data.Common;

using Obsatia.Technics.Exceptions;


namespace Obsatia.Technics.Data.Database
{
	public class DbDataReaderHelper
	{
		private DbConnection _connection;
		private DbDataReader _reader;

		/// <summary>
		/// A null reader throws. The connection is stored as given and closed by Close.
		/// </summary>
		public DbDataReaderHelper(DbDataReader reader, DbConnection connection)
		{
			if (reader == null)
			{
				throw new TechnicsException("DbDataReader can not be NULL.");
			}

			this._reader = reader;
			this._connection = connection;
		}

		public DbDataReader Reader { get { return this._reader; } }

		public bool HasRows { get { return this._reader.HasRows; } }

		/// <summary>
		/// GetOrdinal failures are rethrown as a plain Exception naming the column, with the
		/// original kept as the inner exception.
		/// </summary>
		public object GetValue(string columnName)
		{
			int ordinal;

			try
			{
				ordinal = this._reader.GetOrdinal(columnName);
			}
			catch (Exception exception)
			{
				throw new Exception("Column with the name '" + columnName + "' was not found.", exception);
			}

			return this.GetValue(ordinal);
		}

		public string GetString(string columnName)
		{
			int ordinal;

			try
			{
				ordinal = this._reader.GetOrdinal(columnName);
			}
			catch (Exception exception)
			{
				throw new Exception("Column with the name '" + columnName + "' was not found.", exception);
			}

			return this.GetString(ordinal);
		}

		public double GetDouble(string columnName)
		{
			int ordinal;

			try
			{
				ordinal = this._reader.GetOrdinal(columnName);
			}
			catch (Exception exception)
			{
				throw new Exception("Column with the name '" + columnName + "' was not found.", exception);
			}
			
			return this.GetDouble(ordinal);
		}

		public int GetInt(string columnName)
		{
			int ordinal;

			try
			{
				ordinal = this._reader.GetOrdinal(columnName);
			}
			catch (Exception exception)
			{
				throw new Exception("Column with the name '" + columnName + "' was not found.", exception);
			}

			return this.GetInt(ordinal);
		}

		public bool GetBoolean(string columnName)
		{
			int ordinal;

			try
			{
				ordinal = this._reader.GetOrdinal(columnName);
			}
			catch (Exception exception)
			{
				throw new Exception("Column with the name '" + columnName + "' was not found.", exception);
			}

			return this.GetBoolean(ordinal);
		}

		public Image GetImage(string columnName)
		{
			int ordinal;

			try
			{
				ordinal = this._reader.GetOrdinal(columnName);
			}
			catch (Exception exception)
			{
				throw new Exception("Column with the name '" + columnName + "' was not found.", exception);
			}

			return this.GetImage(ordinal);
		}

		/// <summary>
		/// Unlike the other named getters, a failure from GetOrdinal propagates here without being
		/// wrapped.
		/// </summary>
		public bool IsDBNull(string columnName)
		{
			int ordinal = this._reader.GetOrdinal(columnName);

			if (ordinal < 0)
			{
				throw new Exception("Column with the name '" + columnName + "' was not found.");
			}

			return this.IsDBNull(ordinal);
		}

		public bool Read()
		{
			return this._reader.Read();
		}

		public void Close()
		{
			// The reader is closed before its connection and disposed last.
			this._reader.Close();
			this._connection.Close();
			this._reader.Dispose();
		}

		protected object GetValue(int ordinal)
		{
			if (this.IsDBNull(ordinal))
			{
				return null;
			}
			else
			{
				return this._reader.GetValue(ordinal); 
			}
		}

		protected string GetString(int ordinal)
		{
			if (this.IsDBNull(ordinal))
			{
				return null;
			}
			else
			{
				return this._reader.GetString(ordinal); 
			}
		}

		/// <summary>
		/// DBNull gives 0, so a null and a stored zero read the same. Integer, decimal and float
		/// columns are converted to double; for example, a decimal 12.5 becomes 12.5. Any other
		/// type, such as a string column, throws.
		/// </summary>
		protected double GetDouble(int ordinal)
		{
			if (this.IsDBNull(ordinal))
			{
				return 0;
			}

			System.Type type = this._reader.GetFieldType(ordinal);

			if (type == typeof(double))
			{
				return this._reader.GetDouble(ordinal);
			}
			else if (type == typeof(decimal))
			{
				return Decimal.ToDouble(this._reader.GetDecimal(ordinal));
			}
			else if (type == typeof(int))
			{
				return this._reader.GetInt32(ordinal);
			}
			else if (type == typeof(short))
			{
				return this._reader.GetInt16(ordinal);
			}
			else if (type == typeof(long))
			{
				return this._reader.GetInt64(ordinal);
			}
			else if (type == typeof(float))
			{
				return this._reader.GetFloat(ordinal);
			}
			else
			{
				throw new TechnicsException("Database field type " + type.Name + "not supported for real values"); 
			}
		}

		/// <summary>
		/// DBNull gives 0. Long values are accepted only strictly between Int32.MinValue and
		/// Int32.MaxValue, so 5000000000 throws. Double and float are truncated toward zero, so 2.9
		/// becomes 2 and -2.9 becomes -2. Decimal.ToInt32 truncates the same way and throws
		/// OverflowException outside the int range.
		/// </summary>
		protected int GetInt(int ordinal)
		{
			if (this.IsDBNull(ordinal))
			{
				return 0;
			}

			System.Type type = this._reader.GetFieldType(ordinal);

			if (type == typeof(int))
			{
				return this._reader.GetInt32(ordinal);
			}
			else if (type == typeof(short))
			{
				return this._reader.GetInt16(ordinal);
			}
			else if (type == typeof(long))
			{
				long value = this._reader.GetInt64(ordinal);

				if (value < Int32.MaxValue && value > Int32.MinValue)
				{
					return (int)value;
				}
				else
				{
					throw new TechnicsException("Value of database field " + this._reader.GetName(ordinal) + " to big.");
				}
			}
			if (type == typeof(double))
			{
				return (int)this._reader.GetDouble(ordinal);
			}
			else if (type == typeof(decimal))
			{
				return Decimal.ToInt32(this._reader.GetDecimal(ordinal));
			}
			else if (type == typeof(float))
			{
				return (int)this._reader.GetFloat(ordinal);
			}
			else
			{
				throw new TechnicsException("Database field type " + type.Name + " of field " + this._reader.GetName(ordinal) + " not supported for integer values."); 
			}
		}

		/// <summary>
		/// DBNull gives false. Only Boolean columns are accepted, so an integer 0/1 column throws.
		/// </summary>
		protected bool GetBoolean(int ordinal)
		{
			if (this.IsDBNull(ordinal))
			{
				return false;
			}

			System.Type type = this._reader.GetFieldType(ordinal);

			if (type == typeof(Boolean))
			{
				return this._reader.GetBoolean(ordinal);
			}
			else
			{
				throw new TechnicsException("Database field type " + type.Name + " of field " + this._reader.GetName(ordinal) + " not supported for boolean values."); 
			}
		}

		/// <summary>
		/// DBNull gives null. Byte-array columns are decoded by Image.FromStream with embedded
		/// color management and image validation turned on. Any other column type, or bytes that
		/// fail to decode, end in the TechnicsException below.
		/// </summary>
		protected System.Drawing.Image GetImage(int ordinal)
		{
			Image image = null;

			if (this.IsDBNull(ordinal))
			{
				return image;
			}

			if (this._reader.GetFieldType(ordinal) == typeof(byte[]))
			{
				byte[] bytes = (byte[])this._reader.GetValue(ordinal);
				System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(bytes);

				try
				{
					// The stream stays open for the returned image, which needs it when drawn or
					// saved later; it is closed only when no image was created.
					image = Image.FromStream(memoryStream, true, true);
					if (image != null)
					{
						return image;
					} 
				}
				catch(ArgumentException argumentException)
				{
					string message = argumentException.Message;
				}
				finally
				{
					if (image == null)
					{
						memoryStream.Close();
					}
				}
			}

			throw new TechnicsException("Database field type of " + this._reader.GetName(ordinal) + " not supported for image values."); 
		}

		/// <summary>
		/// Public so callers can tell a real 0, false or null apart from DBNull before using the
		/// typed getters.
		/// </summary>
		public bool IsDBNull(int ordinal)
		{
			return this._reader.IsDBNull(ordinal);
		}
	}
}
