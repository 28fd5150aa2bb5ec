/*
 * Base for the shared header layout, combining the injected navigation manager with the cascaded
 * vendor service. From the current URI it decides whether the basket is shown.
 */
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Microsoft.AspNetCore.Components;

namespace Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutCommon;

public class CommonLayoutHeaderVM
    : LayoutComponentBase
{
    #region Properties (Injected Services)

    [Inject]
    protected NavigationManager NavM { get; set; }

    #endregion

    #region Properties (Cascading)

    [CascadingParameter]
    protected VendorService VendorService { get; set; }

    #endregion

    #region Properties (Internal)

    /// <summary>
    /// Recomputed on each read. It is false when the lowercased current URI ends with any of the
    /// three checkout routes in NavS, so those pages hide the basket.
    /// </summary>
    internal bool DisplayBasket
        => !NavM.Uri.ToLower()
                    .EndsWith(NavS.Checkout)
            &&
                !NavM.Uri.ToLower()
                    .EndsWith(NavS.CheckoutCard)
            &&
               !NavM.Uri.ToLower()
                   .EndsWith(NavS.CheckoutCardPaymentSuccessCallback)

            ;

    #endregion
}
