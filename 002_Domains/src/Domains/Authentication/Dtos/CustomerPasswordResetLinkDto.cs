/*
 * Describes a customer password reset link: its identity, lifetime and the vendor it belongs to.
 */
using System.Text.Json.Serialization;

namespace Ralsara.Shared.VendorApp.Domains.Authentication.Dtos;

public class CustomerPasswordResetLinkDto
{
	public Guid      Id        { get; set; }
	public DateTimeOffset CreatedAt { get; set; }
	public DateTimeOffset ExpiresAt { get; set; }
	
	public Guid VendorId { get; set; }
	public string VendorUrl { get; set; }
	
	/// <summary>
	/// Computed from UtcNow on each read and left out of JSON; at exactly ExpiresAt the link
	/// already counts as expired.
	/// </summary>
	[JsonIgnore]
	public bool IsExpired => DateTimeOffset.UtcNow >= ExpiresAt;
}
