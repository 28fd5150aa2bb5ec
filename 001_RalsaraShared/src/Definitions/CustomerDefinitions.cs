/*
 * Holds two fixed customer records, Guest and Deleted, whose Ids are parsed from constant Guid
 * strings.
 */
using Ralsara.Shared.Domains.Customer.Dtos;
using System;

namespace Ralsara.Shared.Definitions;

public static class CustomerDefinitions
{
	/// <summary>
	/// Guid.Parse throws on a malformed string, and that error would surface as a
	/// TypeInitializationException on the first use of this class.
	/// </summary>
	public static CustomerDto Guest { get; } = new()
	{
		Id = Guid.Parse("839354d6-8460-430b-b9f1-4bc73360b2b0"),
		FirstName = "_",
		LastName = "Guest",
		Email = "guestcustomer@ralsara.example",
	};

	public static CustomerDto Deleted { get; } = new()
	{
		Id = Guid.Parse("d821a9d6-9758-4ece-bbc1-188d987747c2"),
		FirstName = "_",
		LastName = "Deleted",
		Email = "deletedcustomer@ralsara.example",
	};
}
