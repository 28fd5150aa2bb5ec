/*
 * Empty view model that adds nothing to ComponentVMBase.
 */
using Ralsara.Client.Vendor.Library.Utils.Dev;

namespace Ralsara.Client.Vendor.Library.Shared.Components.Basket;

public class BasketDialogVM : ComponentVMBase
{

}
