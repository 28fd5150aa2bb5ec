/*
 * Defines three custom page types with fixed Ids 1 to 3; the static constructor gathers them into
 * one shared collection.
 */
using Ralsara.Shared.Domains.CustomPage.Dtos;
using System.Collections.ObjectModel;

namespace Ralsara.Shared.Definitions;

public static class CustomPageTypeDefinitions
{
	static CustomPageTypeDefinitions()
	{
		Items = [AboutUs, Franchise, Gallery];
	}

	/// <summary>
	/// This property has a public setter, so callers may replace the whole list, and AboutUs,
	/// Franchise and Gallery keep their own values when they do.
	/// </summary>
	public static ObservableCollection<CustomPageTypeDto> Items { get; set; }

	public static CustomPageTypeDto AboutUs { get; } = new()
	{
		Id = 1,
		Name = "About Us",
	};

	public static CustomPageTypeDto Franchise { get; } = new()
	{
		Id = 2,
		Name = "Franchise",
	};

	public static CustomPageTypeDto Gallery { get; } = new()
	{
		Id = 3,
		Name = "Gallery",
	};
}
