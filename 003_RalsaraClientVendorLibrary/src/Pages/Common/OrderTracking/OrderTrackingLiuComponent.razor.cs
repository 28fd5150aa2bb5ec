namespace Ralsara.Client.Vendor.Library.Pages.Common.OrderTracking
{
    public partial class OrderTrackingLiuComponent : OrderTrackingLiuComponentVM
    {
    }
}
