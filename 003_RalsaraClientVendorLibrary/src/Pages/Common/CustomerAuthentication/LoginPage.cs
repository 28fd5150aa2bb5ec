/*
 * Renders the "/login" page inside CommonLayout as an email and password form bound to the
 * inherited User model. The form is validated by data annotations and submitted through the
 * inherited Login handler. Links and buttons around the form lead to registration, the
 * forgot-password route and Facebook sign-in; link targets come from NavS and click handlers from
 * the base view model. An inherited ErrorMessage appears above the submit button whenever it holds
 * non-whitespace text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutCommon;
using Microsoft.Extensions.Configuration;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Ralsara.Client.Vendor.Library.Shared.Controls;
using Microsoft.AspNetCore.Components.Forms;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.VendorApp.Domains.Authentication.Requests;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;

namespace Ralsara.Client.Vendor.Library.Pages.Common.CustomerAuthentication;

[Layout(typeof(CommonLayout))]
[Route("/login")]
public class LoginPage : LoginPageVM
{
	/// <summary>
	/// Sequence numbers are hand-written constants that Blazor's diff uses to match nodes between
	/// renders. Each position keeps its number whether or not the error block renders, so adding
	/// markup means choosing unused numbers, not shifting existing ones.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<PageTitle>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Login | Ralsara")));
		builder.CloseComponent();
		builder.AddMarkupContent(3, "\r\n\r\n");

		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "container-sm");
		builder.AddMarkupContent(6, "<h1>Login</h1>\r\n\t");

		builder.OpenElement(7, "p");
		builder.AddContent(8, "Enter your credentials to login to your account. If you do not have an account, please ");
		builder.OpenElement(9, "a");
		// The register link target is read from NavS on each render rather than written into the
		// markup.
		builder.AddAttribute(10, "href", NavS.Register);
		builder.AddAttribute(11, "title", "Register for an account");
		builder.AddContent(12, "register");
		builder.CloseElement();
		builder.AddContent(13, ".");
		builder.CloseElement();
		builder.AddMarkupContent(14, "\r\n\r\n\t");

		builder.OpenElement(15, "div");
		builder.AddAttribute(16, "class", "text-start my-4");
		builder.OpenComponent<EditForm>(17);
		builder.AddComponentParameter(18, "Model", User);
		// OnValidSubmit fires only when the DataAnnotationsValidator inside the form reports no
		// errors for User, so Login never runs on a model that fails its annotations.
		builder.AddComponentParameter(19, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Login));
		builder.AddAttribute(20, "ChildContent", (RenderFragment<EditContext>)(context => form =>
		{
			form.OpenComponent<DataAnnotationsValidator>(21);
			form.CloseComponent();
			form.AddMarkupContent(22, "\r\n\r\n\t\t\t");

			// Email field
			form.OpenElement(23, "div");
			form.AddAttribute(24, "class", "input-group mt-3 mb-1");
			form.OpenElement(25, "span");
			form.AddAttribute(26, "class", "input-group-text");
			form.AddAttribute(27, "id", "email-icon");
			form.OpenComponent<BootstrapIcon>(28);
			form.AddComponentParameter(29, "Icon", "envelope-fill");
			form.CloseComponent();
			form.CloseElement();
			form.AddMarkupContent(30, "\r\n\t\t\t\t");
			form.OpenElement(31, "div");
			form.AddAttribute(32, "class", "form-floating");
			form.OpenComponent<InputText>(33);
			form.AddComponentParameter(34, "class", "form-control");
			form.AddComponentParameter(35, "id", "email");
			form.AddComponentParameter(36, "placeholder", "Email address");
			form.AddComponentParameter(37, "type", "email");
			form.AddComponentParameter(38, "aria-label", "Email address");
			form.AddComponentParameter(39, "aria-describedby", "email-icon");
			form.AddComponentParameter(40, "Value", User.Email);
			// Value, ValueChanged and ValueExpression together are the hand-written form of a
			// bound input. The first two move text between InputText and User.Email, and the
			// expression identifies the field so validation results attach to it.
			form.AddComponentParameter(41, "ValueChanged", EventCallback.Factory.Create<string>(this, value => User.Email = value));
			form.AddComponentParameter(42, "ValueExpression", (Expression<Func<string>>)(() => User.Email));
			form.CloseComponent();
			form.AddMarkupContent(43, "\r\n\t\t\t\t\t");
			form.AddMarkupContent(44, "<label for=\"email\">Email address</label>");
			form.CloseElement();
			form.CloseElement();
			form.AddMarkupContent(45, "\r\n\t\t\t");

			form.OpenElement(46, "div");
			form.AddAttribute(47, "class", "text-danger mb-3");
			form.OpenElement(48, "small");
			form.OpenComponent<ValidationMessage<string>>(49);
			// This For expression must name the same property as the input's ValueExpression, or
			// the message would not show that field's errors.
			form.AddComponentParameter(50, "For", (Expression<Func<string>>)(() => User.Email));
			form.CloseComponent();
			form.CloseElement();
			form.CloseElement();
			form.AddMarkupContent(51, "\r\n\r\n\t\t\t");

			// Password field
			form.OpenElement(52, "div");
			form.AddAttribute(53, "class", "input-group mt-3 mb-1");
			form.OpenElement(54, "span");
			form.AddAttribute(55, "class", "input-group-text");
			form.AddAttribute(56, "id", "password-icon");
			form.OpenComponent<BootstrapIcon>(57);
			form.AddComponentParameter(58, "Icon", "key-fill");
			form.CloseComponent();
			form.CloseElement();
			form.AddMarkupContent(59, "\r\n\t\t\t\t");
			form.OpenElement(60, "div");
			form.AddAttribute(61, "class", "form-floating");
			form.OpenComponent<InputText>(62);
			form.AddComponentParameter(63, "class", "form-control");
			form.AddComponentParameter(64, "id", "password");
			form.AddComponentParameter(65, "placeholder", "Password");
			// InputText passes type through as an HTML attribute, so the browser masks the text
			// while binding still goes through User.Password.
			form.AddComponentParameter(66, "type", "password");
			form.AddComponentParameter(67, "aria-label", "Password");
			form.AddComponentParameter(68, "aria-describedby", "password-icon");
			form.AddComponentParameter(69, "Value", User.Password);
			form.AddComponentParameter(70, "ValueChanged", EventCallback.Factory.Create<string>(this, value => User.Password = value));
			form.AddComponentParameter(71, "ValueExpression", (Expression<Func<string>>)(() => User.Password));
			form.CloseComponent();
			form.AddMarkupContent(72, "\r\n\t\t\t\t\t");
			form.AddMarkupContent(73, "<label for=\"password\">Password</label>");
			form.CloseElement();
			form.CloseElement();
			form.AddMarkupContent(74, "\r\n\t\t\t");

			form.OpenElement(75, "div");
			form.AddAttribute(76, "class", "text-danger mb-3");
			form.OpenElement(77, "small");
			form.OpenComponent<ValidationMessage<string>>(78);
			form.AddComponentParameter(79, "For", (Expression<Func<string>>)(() => User.Password));
			form.CloseComponent();
			form.CloseElement();
			form.CloseElement();

			// Errors from a login attempt appear between the password field and the buttons; a
			// whitespace-only message is treated as no error.
			if (!string.IsNullOrWhiteSpace(ErrorMessage))
			{
				form.OpenElement(80, "div");
				form.AddAttribute(81, "class", "my-3");
				form.OpenElement(82, "p");
				form.AddAttribute(83, "class", "text-danger");
				form.AddContent(84, ErrorMessage);
				form.CloseElement();
				form.CloseElement();
			}

			form.OpenElement(85, "div");
			form.AddAttribute(86, "class", "d-grid gap-2 my-4 text-center");
			// This button has no type and sits inside the form, so it submits the form. The
			// forgot-password link beside it is a plain anchor that navigates without submitting.
			form.AddMarkupContent(87, "<button class=\"btn btn-secondary btn-lg\">Login</button>\r\n\t\t\t\t");
			form.OpenElement(88, "a");
			form.AddAttribute(89, "href", NavS.ForgotPassword);
			form.AddAttribute(90, "title", "Reset your password");
			form.AddMarkupContent(91, "<small>Forgot your password?</small>");
			form.CloseElement();
			form.CloseElement();
		}));
		builder.CloseComponent();
		builder.CloseElement();
		builder.AddMarkupContent(92, "\r\n\r\n\t<hr>\r\n\r\n\t");

		// Alternative actions
		builder.OpenElement(93, "div");
		builder.AddAttribute(94, "class", "d-grid gap-3 my-4 text-center");
		builder.AddMarkupContent(95, "<p class=\"h6\">Or</p>\r\n\t\t");
		builder.OpenElement(96, "button");
		builder.AddAttribute(97, "class", "btn btn-secondary");
		// Creating the callback with this as receiver makes Blazor re-render this component after
		// NavigateToRegister completes.
		builder.AddAttribute(98, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToRegister));
		builder.AddContent(99, "Register");
		builder.CloseElement();
		builder.AddMarkupContent(100, "\r\n\t\t");
		builder.OpenElement(101, "button");
		builder.AddAttribute(102, "class", "btn btn-secondary");
		builder.AddAttribute(103, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LoginWithFacebook));
		builder.OpenComponent<BootstrapIcon>(104);
		builder.AddComponentParameter(105, "Icon", "facebook");
		builder.CloseComponent();
		builder.AddMarkupContent(106, "\r\n\t\t\tContinue with Facebook\r\n\t\t");
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}
}
