/*
 * Pairs an integer Id with a Name describing a custom page type.
 */
namespace Ralsara.Shared.Domains.CustomPage.Dtos;

public class CustomPageTypeDto
{
    public int Id { get; set; }
    public string Name { get; set; }
}
