/*
 * Defines the two order types, Delivery and Collection, each with an Id, a display name and an
 * IconName string, and lists them in Items.
 */
using Ralsara.Shared.Domains.Order.Dtos;
using System.Collections.ObjectModel;

namespace Ralsara.Shared.Definitions;

public static class OrderTypeDefinitions
{
	static OrderTypeDefinitions()
	{
		Items = [Delivery, Collection];
	}

	public static ObservableCollection<OrderTypeDto> Items { get; }

	public static OrderTypeDto Delivery { get; } = new()
	{
		Id = 10,
		Name = "Delivery",
		IconName = "bicycle",
	};

	/// <summary>
	/// This Collection is a single order type and has nothing to do with
	/// OrderStatusDefinitions.Collection, which is a list.
	/// </summary>
	public static OrderTypeDto Collection { get; } = new()
	{
		Id = 20,
		Name = "Collection",
		IconName = "shop",
	};
}
