/*
 * Defines three discount types with Ids spaced by ten, and gathers them in ascending Id order into
 * Items when the type is first used.
 */
using Ralsara.Shared.Domains.Outlet.Dtos;
using System.Collections.ObjectModel;

namespace Ralsara.Shared.Definitions;

/// <summary>
/// Unlike the other definition classes this one is not marked static, though every member it
/// declares is static.
/// </summary>
public class DiscountTypeDefinitions
{
	static DiscountTypeDefinitions()
	{
		Items = [OutletVoucher, ProductVoucher, BOGOF];
	}

	public static ObservableCollection<DiscountTypeDto> Items { get; }

	public static DiscountTypeDto OutletVoucher { get; } = new()
	{
		Id = 10,
		Name = "Outlet Voucher",
	};

	public static DiscountTypeDto ProductVoucher { get; } = new()
	{
		Id = 20,
		Name = "Product Voucher",
	};

	public static DiscountTypeDto BOGOF { get; } = new()
	{
		Id = 30,
		Name = "Buy One Get One Free",
	};
}
