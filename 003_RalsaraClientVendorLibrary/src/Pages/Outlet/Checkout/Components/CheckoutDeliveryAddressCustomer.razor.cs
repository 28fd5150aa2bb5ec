using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Components;
using Ralsara.Shared.Domains.Customer.Dtos;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components;

public partial class CheckoutDeliveryAddressCustomer : CheckoutDeliveryAddressCustomerVM
{
}
