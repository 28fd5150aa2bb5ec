/*
 * Builds the contact page by hand with RenderTreeBuilder instead of Razor markup. The page title
 * carries the vendor name. The page holds an EditForm bound to FormClass with data-annotation
 * validation and four fields, all drawn by RenderField. The form calls SendContactMessage only
 * when validation passes.
 */
using System;
using System.Linq.Expressions;
using System.Net.Http;
using Ralsara.Client.Vendor.Library.Shared.Controls;
using Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutOutlet;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Contact;

[Route("/{outletfriendlyid}/contact"), Layout(typeof(OutletLayout))]
public class ContactPage : ContactPageVM
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<PageTitle>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
		{
			title.AddContent(2, "Contact Us | ");
			title.AddContent(3, this.VendorService.VendorInfo.VendorName);
		}));
		builder.CloseComponent();

		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "container-sm");
		builder.AddMarkupContent(6, "<h1>Contact Us</h1>");
		builder.AddMarkupContent(7, "<p>Fill out the form below to send us a message. We'll get in touch with you as soon as we can.</p>");

		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "text-start my-4");

		builder.OpenComponent<EditForm>(10);
		builder.AddAttribute(11, "Model", this.FormClass);
		builder.AddAttribute(12, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SendContactMessage));
		// The form content is a RenderFragment<EditContext>. The context is supplied by EditForm
		// and is not used here.
		builder.AddAttribute(13, "ChildContent", (RenderFragment<EditContext>)(context => form =>
		{
			// This makes the form check FormClass's data-annotation attributes before
			// OnValidSubmit fires.
			form.OpenComponent<DataAnnotationsValidator>(14);
			form.CloseComponent();

			// Each field sits in its own region because RenderField reuses sequence numbers 0 to
			// 24 on every call. Regions give each call a separate sequence scope, so the diff does
			// not mix the fields up.
			form.OpenRegion(15);
			RenderField(form, "name", "person-fill", "Your name", "Your name *", null, false,
				this.FormClass.Name, value => this.FormClass.Name = value, () => this.FormClass.Name);
			form.CloseRegion();

			form.OpenRegion(16);
			RenderField(form, "email", "envelope-at-fill", "Email address", "Email address *", "email", false,
				this.FormClass.Email, value => this.FormClass.Email = value, () => this.FormClass.Email);
			form.CloseRegion();

			form.OpenRegion(17);
			RenderField(form, "telephone", "telephone", "Telephone number", "Telephone number", "tel", false,
				this.FormClass.Telephone, value => this.FormClass.Telephone = value, () => this.FormClass.Telephone);
			form.CloseRegion();

			form.OpenRegion(18);
			RenderField(form, "message", "chat-left-text-fill", "Your message", "Your message *", null, true,
				this.FormClass.Message, value => this.FormClass.Message = value, () => this.FormClass.Message);
			form.CloseRegion();

			// The submit button triggers validation and then OnValidSubmit.
			form.AddMarkupContent(19, "<div class=\"d-grid gap-2 my-4 text-center\"><button class=\"btn btn-secondary btn-lg\" type=\"submit\">Send message</button></div>");
		}));
		builder.CloseComponent();

		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// Draws an icon input-group with a floating-label text input, or a textarea when multiline is
	/// true, plus a validation message. Value, setValue and valueExpression must all point to the
	/// same FormClass property.
	/// </summary>
	private void RenderField(RenderTreeBuilder builder, string id, string icon, string placeholder, string label,
		string inputType, bool multiline, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "my-3");

		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "input-group mb-1");

		builder.OpenElement(4, "span");
		builder.AddAttribute(5, "class", "input-group-text");
		builder.AddAttribute(6, "id", id + "-icon");
		builder.OpenComponent<BootstrapIcon>(7);
		builder.AddAttribute(8, "Icon", icon);
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenElement(9, "div");
		builder.AddAttribute(10, "class", "form-floating");

		// The two input components use distinct sequence numbers, 11 and 12, so the diff treats a
		// change of type as a different component.
		if (multiline)
		{
			builder.OpenComponent<InputTextArea>(11);
		}
		else
		{
			builder.OpenComponent<InputText>(12);
		}
		builder.AddAttribute(13, "class", "form-control");
		builder.AddAttribute(14, "id", id);
		builder.AddAttribute(15, "placeholder", placeholder);
		// A null inputType leaves out the type attribute, so the input keeps its default type.
		if (inputType != null)
		{
			builder.AddAttribute(16, "type", inputType);
		}
		builder.AddAttribute(17, "aria-label", placeholder);
		builder.AddAttribute(18, "aria-describedby", id + "-icon");
		// These three attributes are what @bind-Value expands to. ValueExpression also tells the
		// validation system which field this input edits.
		builder.AddAttribute(19, "Value", value);
		builder.AddAttribute(20, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
		builder.AddAttribute(21, "ValueExpression", valueExpression);
		builder.CloseComponent();

		// Bootstrap's form-floating needs the label after the control. Id and label are joined
		// into raw markup as given.
		builder.AddMarkupContent(22, "<label for=\"" + id + "\">" + label + "</label>");
		builder.CloseElement();

		builder.CloseElement();

		// The same expression is used here, so this shows only that field's validation errors.
		builder.OpenComponent<ValidationMessage<string>>(23);
		builder.AddAttribute(24, "For", valueExpression);
		builder.CloseComponent();

		builder.CloseElement();
	}
}
