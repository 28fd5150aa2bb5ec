/*
 * Holds one contact message tied to an outlet by OutletId, with sender name, email, optional
 * telephone and the message text.
 */
namespace Ralsara.Shared.Domains.Outlet.Dtos;

public class ContactMessageDto
{
    public Guid Id { get; set; }
    public DateTimeOffset CreatedAt { get; set; }
    public Guid OutletId { get; set; }
    public string Name { get; set; } = null!;
    public string Email { get; set; } = null!;
    public string? Telephone { get; set; }
    public string Message { get; set; } = null!;
}
