/*
 * Defines three payment statuses with Ids 10, 50 and 80, and gathers them in ascending Id order
 * into Items.
 */
using Ralsara.Shared.Domains.Order.Dtos;
using System.Collections.ObjectModel;

namespace Ralsara.Shared.Definitions;

public static class PaymentStatusDefinitions
{
	static PaymentStatusDefinitions()
	{
		Items = [Initiated, Failed, Paid];
	}

	public static ObservableCollection<PaymentStatusDto> Items { get; }

	public static PaymentStatusDto Initiated { get; } = new()
	{
		Id = 10,
		Name = "Initiated",
	};

	/// <summary>
	/// The Ids are not evenly spaced (gaps of 40 and 30), and Failed sits between Initiated and
	/// Paid both by Id and in Items order.
	/// </summary>
	public static PaymentStatusDto Failed { get; } = new()
	{
		Id = 50,
		Name = "Failed",
	};

	public static PaymentStatusDto Paid { get; } = new()
	{
		Id = 80,
		Name = "Paid",
	};
}
