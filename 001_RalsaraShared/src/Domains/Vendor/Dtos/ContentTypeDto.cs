/*
 * Names a content type by Guid and flags whether it is enabled.
 */
namespace Ralsara.Shared.Domains.Vendor.Dtos;

public class ContentTypeDto
{
    public Guid Id { get; set; }
    public string Name { get; set; } = null!;
    public bool Enabled { get; set; }
}
