using System;
using System.Collections;
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Data.Database.Query
{
	/// <summary>
	/// Ordered list of sort fields that keeps a string Key, rebuilt after every change made through
	/// its own methods, so that two collections can be compared by key alone.
	/// </summary>
	public class OrderByFieldCollection : Collection<OrderByField>
	{
		private string _key;
		private OrderByComparer		_comparer;
		#region Constructors
		public OrderByFieldCollection() : base()
		{
			_key		= "";
			_comparer	= new OrderByComparer();
		}
		#endregion

		#region Collection Methods and Helpers.

		public string Key
		{
			get { return _key; }
		}

		/// <summary>
		/// Returns true if the OrderByFieldCollection contains an OrderByField with the same
		/// ID as the received one. 
		/// </summary>
		/// <param name="field">OrderByField to evaluate if is contained</param>
		/// <returns>true si el OrderBy está contenido y; de lo contrario false.</returns>
		public new bool Contains(OrderByField field)
		{
			// Matches on ID only, so a field with the same ID but a different direction or
			// position still counts as contained.
			foreach(OrderByField order in this)
			{
				if (field.ID == order.ID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Hides the base Add so the key is rebuilt; adding through a base-class reference skips
		/// the rebuild.
		/// </summary>
		public new void Add(OrderByField field)
		{
			base.Add(field);
			buildKey();
		}

		/// <summary>
		/// Permite actualizar el OrderByField ya contenido o en su defecto, 
		/// agregarlo si aún no está.
		/// </summary>
		/// <param name="field">OrderByField para Agregar o Modificar a la colección</param>
		public void Set(OrderByField field)
		{
			Set(field, false);
		}

		/// <summary>
		/// Permite actualizar el OrderByField ya contenido o en su defecto, 
		/// agregarlo si aún no está.
		/// </summary>
		/// <param name="field">OrderByField para Agregar o Modificar a la colección</param>
		/// <param name="flipAscending">Indica si se debe modificar el orde de ascendedencia.</param>
		public void Set(OrderByField field, bool flipAscending)
		{
			// The loop only reads the direction of an existing entry with the same ID; the
			// collection is then emptied, so after Set it holds exactly one field.
			foreach (OrderByField order in this)
			{
				if (field.ID == order.ID)
				{
					if (flipAscending)
					{
						// The incoming field takes the opposite of the stored direction, so
						// calling Set twice with the same ID toggles between ascending and
						// descending.
						field.IsAscending = !order.IsAscending;
					}
					break;
				}
			}
			// Clear and base.Add bypass buildKey, so the key is rebuilt once at the end.
			this.Clear();
			base.Add(field);
			buildKey();
		}

		/// <summary>
		/// Allows Removes a OrderByField of the collection.
		/// </summary>
		/// <param name="field">OrderByField to remove.</param>
		public new void Remove(OrderByField field)
		{
			base.Remove(field);
			buildKey();
		}

		/// <summary>
		/// Allows Removes a OrderByField of the collection.
		/// </summary>
		/// <param name="index">Position of the OrderByField to Remove.</param>
		public new void RemoveAt(Int32 index)
		{
			base.RemoveAt(index);
			buildKey();
		}

		/// <summary>
		/// Removes an OrderByField at the specified index.
		/// </summary>
		/// <param name="index"></param>
		public new void RemoveItem(Int32 index)
		{
			// RemoveItem is the protected hook that the base Remove and RemoveAt also call.
			base.RemoveItem(index);
			buildKey();
		}
		#endregion

		#region Comparison, Sorting, Copy and others
		/// <summary>
		/// Sorts the OrderByFields by their OrderBy value.
		/// </summary>
		public void Sort()
		{
			// Sort...
			ArrayList list = new ArrayList();
			// The items are copied out because the collection is emptied before the sorted items
			// are re-added.
			foreach (OrderByField order in this)
			{
				list.Add(order);
			}
			
			this.Clear();
			// ArrayList.Sort is not stable, so fields with equal OrderBy values may swap places.
			list.Sort(_comparer);
			foreach (OrderByField order in list)
			{
				base.Add(order);
			}

			buildKey();
		}

		/// <summary>
		/// Compares this OrderByFieldCollection with another to see if all of the OrderByFields are the same 
		/// and have the same order.
		/// </summary>
		/// <param name="newOrderByFields"></param>
		/// <returns></returns>
		public bool Compare(OrderByFieldCollection newOrderByFields)
		{
			// Two collections are equal when their keys match, which depends on ID, direction and
			// OrderBy in list order.
			return _key == newOrderByFields.Key;
		}

		public void CopyTo(OrderByFieldCollection newOrderByFields)
		{
			// The target keeps references to the same OrderByField objects; the fields are not
			// copied.
			newOrderByFields.Clear();

			foreach (OrderByField order in this)
			{
				newOrderByFields.Add(order);
			}
			newOrderByFields.buildKey();
		}

		/// <summary>
		/// It builds the orderbyfields collection key.
		/// </summary>
		public void RebuildKey()
		{
			buildKey();
		}
		#endregion

		#region Searches
		/// <summary>
		/// Busca un OrderField en la lista según el nombre enviado.
		/// </summary>
		/// <param name="name">Nombre del campo (OrderField) que se desea encontrar</param>
		/// <param name="tableName">Nombre de la tabla que pertenece al campo</param>
		public OrderByField Find(string name, string tableName)
		{
			foreach (OrderByField order in this)
			{
				// Both name and table must match; a field with the same name on another table is
				// not returned.
				if (order.Field != null && order.Field.Name == name && order.Field.TableName == tableName)
				{
					return order;
				}
			}
			return null;
		}

		/// <summary>
		/// Busca un OrderField en la lista según la route enviada.
		/// </summary>
		/// <param name="route">Route del campo (OrderField) que se desea encontrar</param>
		public OrderByField Find(RouteString route)
		{
			foreach (OrderByField order in this)
			{
				// Entries without a Route are skipped instead of failing on null.
				if (order.Route != null && route.Value == order.Route.Value)
				{
					return order;
				}
			}
			return null;
		}
		#endregion

		#region Property to set new OrderbyField
		/// <summary>
		/// Parses text such as "Order=1;Route=A.B;IsAscending=True;"; each key must be followed by
		/// a semicolon, or Substring throws.
		/// </summary>
		public string NewField
		{
			set
			{
				OrderByField orderby = new OrderByField(true, -1, new RouteString());

				// IndexOf is case-sensitive and matches the first occurrence, so "Order" must not
				// appear earlier inside the route value.
				int IndexOfOrder		= value.IndexOf("Order");
				int IndexOfRoute		= value.IndexOf("Route");
				
				int IndexOfIsAscending	= value.IndexOf("IsAscending");
				int IndexOfSemi			= value.IndexOf(";", IndexOfIsAscending);
				string IsAscendingValue	= value.Substring(IndexOfIsAscending, IndexOfSemi - IndexOfIsAscending).Replace("IsAscending=", "");

				IndexOfSemi			= value.IndexOf(";", IndexOfRoute);
				string RouteValue	= value.Substring(IndexOfRoute, IndexOfSemi - IndexOfRoute).Replace("Route=", "");

				IndexOfSemi			= value.IndexOf(";", IndexOfOrder);
				string OrderValue	= value.Substring(IndexOfOrder, IndexOfSemi - IndexOfOrder).Replace("Order=", "");

				orderby.IsAscending			= Convert.ToBoolean(IsAscendingValue);
				orderby.Route.Value			= RouteValue;
				orderby.OrderBy				= Convert.ToInt32(OrderValue);

				// The new field is added only if no entry with the same ID exists.
				if(!this.Contains(orderby))
				{
					this.Add(orderby);
				}
			}
		}
		#endregion

		#region Static Helpers
		/// <summary>
		/// Reutrns a shallow clone of the current object.
		/// </summary>
		/// <returns></returns>
		public OrderByFieldCollection CloneValues()
		{
			// MemberwiseClone shares the same inner item list, so adding to or removing from the
			// clone also changes this collection.
			return this.MemberwiseClone() as OrderByFieldCollection;
		}

		/// <summary>
		/// Generates a key for the Order By clause based on the OrderByFields, IsAscending and OrderBy values.
		/// Each group of values is concatenated using "_" as a delimeter.  Each group is concatenated using "$"
		/// as a delimiter.  Format is as follows: {Field_IsAscending_OrderBy$Field_IsAscending_OrderBy$}
		/// </summary>
		protected void buildKey()
		{
			// Example: two fields with IDs 7 and 9 give "7_True_1$9_False_2$".
			_key = "";
			foreach (OrderByField order in this)
			{
				_key += order.ID + "_" + order.IsAscending.ToString() + "_" + order.OrderBy.ToString() + "$";
			}
		}
		#endregion
	}
}
