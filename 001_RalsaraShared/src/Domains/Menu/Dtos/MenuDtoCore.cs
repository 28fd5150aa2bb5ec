/*
 * Menu id, name and active flag, without categories or JSON mapping.
 */
namespace Ralsara.Shared.Domains.Menu.Dtos;

public class MenuDtoCore
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public bool IsActive { get; set; }
}
