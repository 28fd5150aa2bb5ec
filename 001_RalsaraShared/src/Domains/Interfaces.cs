/*
 * Declares empty marker interfaces across the shared domain namespaces: request and response tags,
 * two authorization tags, and one request tag per area, such as client, customer, vendor, outlet,
 * menu, order, services and billing item. A type opts in just by implementing one.
 */
namespace Ralsara.Shared.Domains
{
    /// <summary>
    /// None of these interfaces has members, so code can only detect them through type tests or
    /// generic constraints.
    /// </summary>
    public interface IRequest { }
    public interface IResponse { }
    /// <summary>The request needs the logged-in user's JWT.</summary>
    public interface IAuthorize { }
    /// <summary>The request sends the JWT when there is one.</summary>
    public interface IAuthorizeOptional { }
}
namespace Ralsara.Shared.Domains.AuthenticationClient { public interface IAuthenticateClientRequest { } }
namespace Ralsara.Shared.Domains.AuthenticationCustomer { public interface IAuthenticateCustomerRequest { } }
namespace Ralsara.Shared.Domains.Client { public interface IClientRequest { } }
namespace Ralsara.Shared.Domains.Customer { public interface ICustomerRequest { } }
namespace Ralsara.Shared.Domains.Vendor { public interface IVendorRequest { } }
namespace Ralsara.Shared.Domains.Outlet { public interface IOutletRequest { } }
namespace Ralsara.Shared.Domains.Menu { public interface IMenuRequest { } }
namespace Ralsara.Shared.Domains.Order { public interface IOrderRequest { } }
namespace Ralsara.Shared.Domains.Common { public interface ICommon { } }
namespace Ralsara.Shared.Domains.Services { public interface IServiceRequest { } }
namespace Ralsara.Shared.Domains.BillingItem { public interface IBillingItemRequest { } }
