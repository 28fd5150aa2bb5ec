/*
 * Renders the "/forgot-password" page inside CommonLayout as a single-field email form. The form
 * is bound to the inherited FormClass, validated by data annotations, and submits through the
 * inherited Send handler. Error and success texts from the base view model appear below the field
 * whenever they hold non-whitespace text, so the page shows whatever Send has set once the
 * component renders again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutCommon;
using Microsoft.Extensions.Configuration;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.AspNetCore.Components.Forms;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.VendorApp.Domains.Authentication.Requests;
using Ralsara.Shared.Utils;
using Ralsara.Client.Vendor.Library.Shared.Controls;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;

namespace Ralsara.Client.Vendor.Library.Pages.Common.CustomerAuthentication;

[Layout(typeof(CommonLayout))]
[Route("/forgot-password")]
public class ForgotPasswordPage : ForgotPasswordPageVM
{
	/// <summary>
	/// Sequence numbers are hand-written constants that Blazor's diff uses to match nodes between
	/// renders. Each source position keeps its number whether or not a conditional block renders,
	/// so new markup needs unused numbers rather than a renumbering of existing ones.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<PageTitle>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Reset Your Password | Ralsara")));
		builder.CloseComponent();
		builder.AddMarkupContent(3, "\r\n\r\n");

		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "container-sm");
		builder.AddMarkupContent(6, "<h1>Reset Your Password</h1>\r\n\t");
		builder.AddMarkupContent(7, "<p>Enter your email address to reset your password.</p>\r\n\r\n\t");

		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "text-start my-4");
		builder.OpenComponent<EditForm>(10);
		builder.AddComponentParameter(11, "Model", FormClass);
		// EditForm calls Send only after DataAnnotationsValidator finds no errors on FormClass; an
		// invalid email shows validation messages instead of calling it.
		builder.AddComponentParameter(12, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Send));
		builder.AddAttribute(13, "ChildContent", (RenderFragment<EditContext>)(context => form =>
		{
			form.OpenComponent<DataAnnotationsValidator>(14);
			form.CloseComponent();
			form.AddMarkupContent(15, "\r\n\r\n\t\t\t");

			// Email field
			form.OpenElement(16, "div");
			form.AddAttribute(17, "class", "input-group mt-3 mb-1");
			form.OpenElement(18, "span");
			form.AddAttribute(19, "class", "input-group-text");
			form.AddAttribute(20, "id", "email-icon");
			form.OpenComponent<BootstrapIcon>(21);
			form.AddComponentParameter(22, "Icon", "envelope-fill");
			form.CloseComponent();
			form.CloseElement();
			form.AddMarkupContent(23, "\r\n\t\t\t\t");
			form.OpenElement(24, "div");
			form.AddAttribute(25, "class", "form-floating");
			form.OpenComponent<InputText>(26);
			form.AddComponentParameter(27, "class", "form-control");
			form.AddComponentParameter(28, "id", "email");
			form.AddComponentParameter(29, "placeholder", "Email address");
			form.AddComponentParameter(30, "type", "email");
			form.AddComponentParameter(31, "aria-label", "Email address");
			form.AddComponentParameter(32, "aria-describedby", "email-icon");
			form.AddComponentParameter(33, "Value", FormClass.Email);
			// Value and ValueChanged form a hand-written two-way binding: the current email flows
			// into InputText, and each edit is written back into FormClass.Email.
			form.AddComponentParameter(34, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FormClass.Email = value));
			// ValueExpression tells InputText which model field it edits, so the EditContext can
			// attach validation state to FormClass.Email. It must name the same field as the
			// ValidationMessage below.
			form.AddComponentParameter(35, "ValueExpression", (Expression<Func<string>>)(() => FormClass.Email));
			form.CloseComponent();
			form.AddMarkupContent(36, "\r\n\t\t\t\t\t");
			form.AddMarkupContent(37, "<label for=\"email\">Email address</label>");
			form.CloseElement();
			form.CloseElement();
			form.AddMarkupContent(38, "\r\n\t\t\t");

			form.OpenElement(39, "div");
			form.AddAttribute(40, "class", "text-danger mb-3");
			form.OpenElement(41, "small");
			form.OpenComponent<ValidationMessage<string>>(42);
			form.AddComponentParameter(43, "For", (Expression<Func<string>>)(() => FormClass.Email));
			form.CloseComponent();
			form.CloseElement();
			form.CloseElement();

			// A null, empty or whitespace-only message counts as none, so the whole error block is
			// left out rather than rendered empty.
			if (!string.IsNullOrWhiteSpace(ErrorMessage))
			{
				form.OpenElement(44, "div");
				form.AddAttribute(45, "class", "my-3");
				form.OpenElement(46, "p");
				form.AddAttribute(47, "class", "text-danger");
				form.AddContent(48, ErrorMessage);
				form.CloseElement();
				form.CloseElement();
			}

			if (!string.IsNullOrWhiteSpace(SuccessMessage))
			{
				form.OpenElement(49, "div");
				form.AddAttribute(50, "class", "my-3");
				form.OpenElement(51, "p");
				form.AddAttribute(52, "class", "text-success");
				form.AddContent(53, SuccessMessage);
				form.CloseElement();
				form.CloseElement();
			}

			// The button has no type attribute and sits inside the form, so it acts as a submit
			// button and triggers validation and OnValidSubmit.
			form.AddMarkupContent(54, "<div class=\"d-grid gap-2 my-4 text-center\"><button class=\"btn btn-secondary btn-lg\">Reset password</button></div>");
		}));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
	}
}
