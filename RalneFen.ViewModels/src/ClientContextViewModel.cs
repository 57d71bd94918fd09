/*
 * Extends the context with the client's products.
 */
namespace RalneFen.ViewModels
{
	using System.Collections.Generic;

	using Core;

	public class ClientContextViewModel : ContextViewModel
	{
		public IEnumerable<ClientProductViewModel> Products { get; set; }

		public override string ToString()
		{
			// Appends Products after the ten fields the base builder lists.
			return GetStringBuilder()
				.AppendProperty(nameof(Products), Products)
				.ToString();
		}
	}
}
