/*
 * Pairs a discount type's numeric id with its display name.
 */
namespace Ralsara.Shared.Domains.Outlet.Dtos
{
    public class DiscountTypeDto
    {
        public int Id { get; set; }
        public string? Name { get; set; }
    }
}
