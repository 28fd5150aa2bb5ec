namespace Ralsara.Shared.Domains.Common.Dtos;
public class FontDto
{
    public Guid Id { get; set; } //not html id, the internal id
    public string Name { get; set; }
    /// <summary>
    /// Name and UrlName are stored separately and not derived from each other.
    /// </summary>
    public string UrlName { get; set; }
}
