/*
 * Defines five order statuses with Ids 10 to 50 in steps of ten, and gathers them in ascending Id
 * order into the Collection property.
 */
using Ralsara.Shared.Domains.Order.Dtos;
using System.Collections.ObjectModel;

namespace Ralsara.Shared.Definitions;

public static class OrderStatusDefinitions
{
	static OrderStatusDefinitions()
	{
		Collection = [Placed, AcceptedByRestaurant, BeingPrepared, OnItsWay, Completed];
	}

	/// <summary>
	/// Here the list is named Collection rather than Items; it is get-only, though its contents can
	/// still change through ObservableCollection methods.
	/// </summary>
	public static ObservableCollection<OrderStatusDto> Collection { get; }

	public static OrderStatusDto Placed { get; } = new()
	{
		Id = 10,
		Name = "Placed",
	};

	public static OrderStatusDto AcceptedByRestaurant { get; } = new()
	{
		Id = 20,
		Name = "Accepted By the Restaurant",
	};

	public static OrderStatusDto BeingPrepared { get; } = new()
	{
		Id = 30,
		Name = "Being Prepared",
	};

	public static OrderStatusDto OnItsWay { get; } = new()
	{
		Id = 40,
		Name = "On It's Way",
	};

	public static OrderStatusDto Completed { get; } = new()
	{
		Id = 50,
		Name = "Completed",
	};
}
