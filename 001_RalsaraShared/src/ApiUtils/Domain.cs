/*
 * Maps a request object to the short domain name that WebApiService.PostAsync puts in front of the
 * request's class name to build the POST path. GetDomain tests the request against each marker
 * interface in a fixed order and returns the constant for the first interface it implements.
 */
using Ralsara.Shared.Domains.AuthenticationClient;
using Ralsara.Shared.Domains.AuthenticationCustomer;
using Ralsara.Shared.Domains.BillingItem;
using Ralsara.Shared.Domains.Client;
using Ralsara.Shared.Domains.Common;
using Ralsara.Shared.Domains.Customer;
using Ralsara.Shared.Domains.Menu;
using Ralsara.Shared.Domains.Order;
using Ralsara.Shared.Domains.Outlet;
using Ralsara.Shared.Domains.Services;
using Ralsara.Shared.Domains.Vendor;

namespace Ralsara.Shared.ApiUtils;

public class Domain
{
    /// <summary>
    /// Each value returned by GetDomain becomes the first URL segment of a posted request, for
    /// example "order/" followed by the request class name.
    /// </summary>
    public const string Infrastructure = "infrastructure";
    public const string AuthenticationClient = "authclient";
    public const string AuthenticationCustomer = "authcustomer";
    
    public const string Client = "client";
    public const string Customer = "customer";
    public const string Vendor = "vendor";
    public const string Outlet = "outlet";
    public const string Menu = "menu";
    public const string Order = "order";
    
    public const string CloudPrinter = "cloudprinter";
    public const string Payment = "payment";
    public const string Service = "services";
    public const string Common = "common";
    public const string BillingItem = "billingitem";



    /// <summary>
    /// Checks run top to bottom and the first match wins, so a request implementing both
    /// IClientRequest and ICommon maps to "client". A request matching none throws, which PostAsync
    /// catches and turns into a failed result carrying "Domain not found".
    /// </summary>
    internal static string GetDomain(object request)
    {
        if(request is IAuthenticateClientRequest) {
            return  AuthenticationClient;
        }
        if(request is IAuthenticateCustomerRequest) {
            return  AuthenticationCustomer;
        }
        
        if (request is IClientRequest) {
            return Client;
        }
        if (request is ICustomerRequest) {
            return Customer;
        }
        if (request is IVendorRequest) {
            return Vendor;
        }
        if (request is IOutletRequest) {
            return Outlet;
        }
        if (request is IMenuRequest) {
            return Menu;
        }
        if (request is IOrderRequest) {
            return Order;
        }
        
        if (request is ICommon) {
            return Common;
        }
        if (request is IServiceRequest) {
            return Service;
        }

        if (request is IBillingItemRequest) {
            return BillingItem;
        }
        throw new Exception("Domain not found");
    }
}
