/*
 * Plain data holder pairing an integer Id with Name and TextId.
 */
namespace Ralsara.Shared.Domains.Common.Dtos;
public class ThemeDto
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string TextId { get; set; }
}
