/*
 * Supplies the route strings used to navigate the client. Fixed pages are exposed as static
 * properties, and per-outlet pages are built from an outlet's friendly id.
 */
namespace Ralsara.Client.Vendor.Library.Services.Navigation;


public class NavS
{
    public static string Index
    {
        get { return "/"; }
    }

    public static string AboutUs
    {
        get { return "/aboutus"; }
    }

    public static string Franchise
    {
        get { return "/franchise"; }
    }

    public static string Gallery
    {
        get { return "/gallery"; }
    }

    public static string Choice
    {
        get { return "/choice"; }
    }

    public static string Checkout
    {
        get { return "/checkout"; }
    }

    public static string CheckoutCard
    {
        get { return "/checkout/card"; }
    }

    public static string CheckoutCardPaymentSuccessCallback
    {
        get { return "/checkout/card/paymentsuccess"; }
    }

    /// <summary>
    /// Builds a path under the outlet's own segment. For example, id "kings-road" gives
    /// "/kings-road/contact". A null or empty id gives "//contact".
    /// </summary>
    public static string Contact(string outletFriendlyId)
    {
        return "/" + outletFriendlyId + "/contact";
    }

    /// <summary>
    /// Uses the same pattern as Contact, so id "kings-road" gives "/kings-road/order".
    /// </summary>
    public static string Order(string outletFriendlyId)
    {
        return "/" + outletFriendlyId + "/order";
    }

    public static string PrivacyPolicy
    {
        get { return "/privacy-policy"; }
    }

    public static string TermsAndConditions
    {
        get { return "/terms-and-conditions"; }
    }

    public static string OrderTrack
    {
        get { return "/order-track"; }
    }

    public static string Account
    {
        get { return "/account"; }
    }


    public static string Login
    {
        get { return "/login"; }
    }

    public static string LogoutAndNavigatetoLogin
    {
        get { return "/logoutandnavigatetologin"; }
    }

    public static string Register
    {
        get { return "/register"; }
    }

    public static string ForgotPassword
    {
        get { return "/forgot-password"; }
    }

    /// <summary>
    /// Unlike the other members, this returns an absolute web address rather than a path within the
    /// site.
    /// </summary>
    public static string Ralsara
    {
        get { return "https://www.orderingplatform.example"; }
    }
}
