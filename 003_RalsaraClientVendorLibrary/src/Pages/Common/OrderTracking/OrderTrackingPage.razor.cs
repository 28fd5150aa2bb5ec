using Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutCommon;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Pages.Common.OrderTracking
{
    [Route("/order-track")]
    [Route("/order-track/{orderid:guid}")]
    [Layout(typeof(CommonLayout))]
    public partial class OrderTrackingPage : OrderTrackingPageVM
    {
    }
}
