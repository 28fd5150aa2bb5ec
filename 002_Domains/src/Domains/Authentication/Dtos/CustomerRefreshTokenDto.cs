/*
 * Holds a customer refresh token string together with its creation and expiry times.
 */
using System.Text.Json.Serialization;

namespace Ralsara.Shared.VendorApp.Domains.Authentication.Dtos;

public class CustomerRefreshTokenDto
{
	public Guid      Id        { get; set; }
	public DateTimeOffset CreatedAt { get; set; }
	public string    Token     { get; set; }
	public DateTimeOffset ExpiresAt { get; set; }
	
	/// <summary>
	/// Not serialized; turns true once UtcNow reaches ExpiresAt.
	/// </summary>
	[JsonIgnore]
	public bool IsExpired => DateTimeOffset.UtcNow >= ExpiresAt;
}
