/*
 * Drives the vendor app's account pages end to end through bUnit. Each test builds its own
 * VendorAppContext and disposes it with using, so no state carries between tests. A test either
 * fills forms and submits them, or logs in directly with LogInAsync. It then asserts on rendered
 * markup, the navigation URI, the browser's local storage, or the in-memory data that the fake API
 * exposes as app.Stub.Data.
 */
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Ralsara.Client.Vendor.Library.Services;
using Ralsara.Shared.Infrastructure;
using Ralsara.Shared.VendorApp.Domains.Order.Requests;
using static Ralsara.Tests.VendorAppContext;

namespace Ralsara.Tests;

/// <summary>Register, login, token refresh, logout, account, Facebook callback, password reset and contact.</summary>
public class AccountTests
{
    [Fact]
    public void Register_then_log_in_keeps_the_tokens_and_goes_home()
    {
        using var app = new VendorAppContext();
        var page = app.Open("/register");
        page.WaitForElement("#first-name").Change("Reg");
        page.Find("#last-name").Change("Tester");
        page.Find("#phone-number").Change("7700900111");
        page.Find("#email").Change("reg@example.com");
        page.Find("#password").Change("Secret12!");
        page.Find("#confirm-password").Change("Secret12!");

        page.Find("main form").Submit();
        page.WaitForAssertion(() => Assert.Contains("You have successfully registered", page.Markup));

        // The same rendered Routes component is reused after navigating, so page now shows the
        // login route.
        app.Nav.NavigateTo("/login");
        page.WaitForElement("#email").Change("reg@example.com");
        page.Find("#password").Change("Secret12!");
        page.Find("main form").Submit();

        // A successful login lands on the site root and leaves a jwtToken entry in local storage.
        page.WaitForAssertion(() => Assert.Equal("http://localhost/", app.Nav.Uri));
        Assert.True(app.Browser.LocalStorage.ContainsKey("jwtToken"));
    }

    [Fact]
    public void Wrong_password_shows_the_error_and_keeps_the_customer_logged_out()
    {
        using var app = new VendorAppContext();
        var page = app.Open("/login");
        page.WaitForElement("#email").Change("jane@example.com");
        page.Find("#password").Change("Wrong123!");

        page.Find("main form").Submit();

        page.WaitForAssertion(() => Assert.Contains("Invalid e-mail or password!", page.Markup));
        // A failed login must not write a jwtToken to local storage.
        Assert.False(app.Browser.LocalStorage.ContainsKey("jwtToken"));
    }

    [Fact]
    public async Task An_expiring_token_is_refreshed_on_the_next_authorised_request_and_a_refused_refresh_logs_out()
    {
        // A value of 0.05 minutes is 3 seconds, so the token issued at login is close to expiry by
        // the next authorised request. That is what forces a refresh here.
        using var app = new VendorAppContext(new() { ["Jwt:Minutes"] = "0.05" });
        await app.LogInAsync();
        var tokens = app.Services.GetRequiredService<ITokenStorage>();
        // The refresh token is captured before the request so that rotation can be detected
        // afterwards.
        var firstRefreshToken = await tokens.GetRefreshTokenAsync();

        var orders = await app.Api.PostAsync<OrderGetAllActiveForCustomerResponse>(new OrderGetAllActiveForCustomerRequest());

        Assert.True(orders.IsSuccess(), orders.Message);
        // A different refresh token after the request shows that a refresh happened on the way.
        Assert.NotEqual(firstRefreshToken, await tokens.GetRefreshTokenAsync());

        // Emptying the stored refresh tokens makes the next refresh fail. The client is then
        // expected to leave for the logout-and-login route.
        app.Stub.Data.RefreshTokens.Clear();
        var refused = await app.Api.PostAsync<OrderGetAllActiveForCustomerResponse>(new OrderGetAllActiveForCustomerRequest());
        Assert.False(refused.IsSuccess());
        Assert.EndsWith("/logoutandnavigatetologin", app.Nav.Uri);
    }

    [Fact]
    public async Task Account_shows_the_logged_in_customer_and_logout_clears_the_tokens()
    {
        using var app = new VendorAppContext();
        await app.LogInAsync();

        var page = app.Open("/account");
        page.WaitForAssertion(() => Assert.Contains("jane@example.com", page.Markup));
        Assert.Contains("+44 7700900123", page.Markup);

        app.Nav.NavigateTo("/logoutandnavigatetologin");
        // After logging out, the URI carries a reasonmessage parameter and the jwtToken is gone.
        page.WaitForAssertion(() => Assert.Contains("reasonmessage", app.Nav.Uri));
        Assert.False(app.Browser.LocalStorage.ContainsKey("jwtToken"));
        app.Nav.NavigateTo("/account");
        // With no token, the account page redirects to /login.
        page.WaitForAssertion(() => Assert.EndsWith("/login", app.Nav.Uri));
    }

    [Fact]
    public async Task Facebook_callback_logs_in_with_a_known_token_and_refuses_any_other()
    {
        // A separate context is used for the unknown token, so the refused attempt cannot affect
        // the successful one below.
        using var unknown = new VendorAppContext();
        var refused = unknown.Open("/signin-facebook#access_token=someone-else");
        refused.WaitForAssertion(() => Assert.Contains("Facebook login failed", refused.Markup));

        using var app = new VendorAppContext();
        var page = app.Open("/signin-facebook#access_token=fb-demo-access-token");
        page.WaitForAssertion(() => Assert.Equal("http://localhost/", app.Nav.Uri));
        var user = await app.Services.GetRequiredService<CustomAuthenticationStateProvider>().GetLoggedInUser();
        Assert.Equal("sam@example.com", user.Data.Email);
    }

    [Fact]
    public async Task Reset_link_flow_changes_the_password()
    {
        using var app = new VendorAppContext();
        var page = app.Open("/forgot-password");
        page.WaitForElement("#email").Change("jane@example.com");
        page.Find("main form").Submit();
        page.WaitForAssertion(() => Assert.Contains("The password reset link is sent", page.Markup));
        // Exactly one reset link must have been stored. Its Id forms the reset route used next.
        var link = Assert.Single(app.Stub.Data.PasswordResetLinks).Link;

        app.Nav.NavigateTo($"/reset-password/{link.Id}");
        page.WaitForAssertion(() => Assert.Contains("Enter a new password for", page.Markup));
        page.Find("#password").Change("NewPass12!");
        page.Find("#confirm-password").Change("NewPass12!");
        page.Find("main form").Submit();

        page.WaitForAssertion(() => Assert.Contains("Your password is changed", page.Markup));
        // Logging in with the new password is the final check that the change took effect.
        await app.LogInAsync("jane@example.com", "NewPass12!");
    }

    [Fact]
    public async Task Contact_message_is_prefilled_for_the_customer_and_reaches_the_stand_in()
    {
        using var app = new VendorAppContext();
        await app.LogInAsync();
        var page = app.Open("/high-street/contact");
        // The name field is prefilled from the logged-in customer, Jane Doe.
        page.WaitForAssertion(() => Assert.Equal("Jane Doe", page.Find("#name").GetAttribute("value")));

        page.Find("main form").Submit();
        // Submitting with an empty message only shows the validation error. The later
        // Assert.Single confirms that this first submit stored nothing.
        page.WaitForAssertion(() => Assert.Contains("The Message field is required.", page.Markup));
        page.Find("#message").Change("Do you do gluten free bases?");
        page.Find("main form").Submit();

        page.WaitForAssertion(() => Assert.Contains("Contact message is sent successfully!", page.Markup));
        var message = Assert.Single(app.Stub.Data.ContactMessages);
        // All three stored fields are compared in one tuple assertion.
        Assert.Equal(("Jane Doe", "jane@example.com", "Do you do gluten free bases?"), (message.Name, message.Email, message.Message));
    }
}
