/*
 * Holds one custom page with its enabled flag, full HTML content and the CustomPageTypeDto it
 * belongs to.
 */
using Ralsara.Shared.Domains.CustomPage.Dtos;

namespace Ralsara.Shared.Domains.Vendor.Dtos.CustomPage;

public class CustomPageDto
{
    public Guid Id { get; set; }
    public bool IsEnabled { get; set; }
    public string FullHtmlContent { get; set; } = null!;
    public CustomPageTypeDto CustomPageType { get; set; }
}
