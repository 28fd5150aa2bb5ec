/*
 * Flat snapshot of a chosen option on an order line: id, name, price, quantity, code and option
 * group name.
 */
using Ralsara.Shared.Domains.Menu.Dtos;

namespace Ralsara.Shared.Domains.Order.Dtos
{
    public class SelectedOptionDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
        public int Quantity { get; set; }
        public string Plu { get; set; }
        public string OptionGroupName { get; set; }
    }
}
