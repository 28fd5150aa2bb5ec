/*
 * Describes one index page section: an Order value, an optional outer class, and four parallel
 * blocks, each with its own class, image, image description and content string, all of them
 * nullable.
 */
namespace Ralsara.Shared.Domains.Vendor.Dtos;

public class IndexContentDto
{
    public Guid Id { get; set; }
    public int Order { get; set; }
    public string? OuterClass { get; set; }

    public string? Block1Class { get; set; }
    public string? Block1Image { get; set; }
    public string? Block1ImageDescription { get; set; }
    public string? Block1Content { get; set; }

    public string? Block2Class { get; set; }
    public string? Block2Image { get; set; }
    public string? Block2ImageDescription { get; set; }
    public string? Block2Content { get; set; }

    public string? Block3Class { get; set; }
    public string? Block3Image { get; set; }
    public string? Block3ImageDescription { get; set; }
    public string? Block3Content { get; set; }

    public string? Block4Class { get; set; }
    public string? Block4Image { get; set; }
    public string? Block4ImageDescription { get; set; }
    public string? Block4Content { get; set; }

    /// <summary>
    /// Enabled and ContentType apply to the whole section, not to single blocks.
    /// </summary>
    public bool Enabled { get; set; }

    /// <summary>
    /// May be null, so readers must check it before using the type's name or flag.
    /// </summary>
    public ContentTypeDto? ContentType { get; set; }
}
