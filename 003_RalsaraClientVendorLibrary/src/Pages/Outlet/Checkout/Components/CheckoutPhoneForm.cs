/*
 * Renders the checkout phone-number card as an EditForm over the Phone model. It holds a
 * country-code select filled from countryCodes and a text input for the number, each two-way bound
 * to Phone and each with its own validation message. DataAnnotationsValidator checks Phone against
 * its attributes, and the rendered EditForm instance is stored in Form.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;
using Ralsara.Client.Vendor.Library.Shared.Controls;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components
{
    public class CheckoutPhoneForm : CheckoutPhoneFormVM
	{
		protected override void BuildRenderTree(RenderTreeBuilder __builder)
		{
			__builder.OpenElement(0, "div");
			__builder.AddAttribute(1, "class", "card mb-4 rounded shadow text-start");
			__builder.AddMarkupContent(2, "<div class=\"card-header\"><h2 class=\"h5 mb-0\">Phone Number</h2></div>\r\n    ");
			__builder.OpenElement(3, "div");
			__builder.AddAttribute(4, "class", "card-body");
			__builder.OpenComponent<EditForm>(5);
			// Model gives the form its EditContext, and the bindings below write straight into
			// this same Phone object.
			__builder.AddComponentParameter(6, "Model", Phone);
			__builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>) ((EditContext context) => (__builder2) => {
				// Feeds Phone's data-annotation rules into the EditContext that the
				// ValidationMessage components below read from.
				__builder2.OpenComponent<DataAnnotationsValidator>(8);
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(9, "\r\n            \r\n            \r\n            ");
				__builder2.OpenElement(10, "div");
				__builder2.AddAttribute(11, "class", "input-group mt-3 mb-1");
				__builder2.OpenElement(12, "span");
				__builder2.AddAttribute(13, "class", "input-group-text");
				__builder2.AddAttribute(14, "id", "phone-countrycode-icon");
				__builder2.OpenComponent<BootstrapIcon>(15);
				__builder2.AddComponentParameter(16, "Icon", "telephone-fill");
				__builder2.CloseComponent();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(17, "\r\n                ");
				// A fixed + sits before the select, and each option's text also repeats the code.
				__builder2.AddMarkupContent(18, "<span id=\"phone-countrycode-prefix\" class=\"input-group-text bg-light\">+</span>\r\n\r\n                ");
				__builder2.OpenElement(19, "div");
				__builder2.AddAttribute(20, "class", "form-floating");
				// InputSelect<int> parses the chosen option's value back into an int for
				// PhoneCountryCode; a value that cannot be parsed becomes a validation message
				// instead.
				__builder2.OpenComponent<InputSelect<int>>(21);
				__builder2.AddComponentParameter(22, "id", "countrycode");
				__builder2.AddComponentParameter(23, "class", "form-select pt-3");
				__builder2.AddComponentParameter(24, "Value", Phone.PhoneCountryCode);
				__builder2.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<int>(this, __value => Phone.PhoneCountryCode = __value));
				// ValueExpression tells the input which model field it edits, so validation state
				// attaches to PhoneCountryCode; Value, ValueChanged and ValueExpression together
				// are what @bind-Value expands to.
				__builder2.AddComponentParameter(26, "ValueExpression", (Expression<Func<int>>) (() => Phone.PhoneCountryCode));
				__builder2.AddComponentParameter(27, "ChildContent", (RenderFragment) ((__builder3) => {
					// ToList copies countryCodes before the loop. Each option's value is q.Value
					// and its text reads Key +(Value), so Key X with Value 12 gives X +(12).
					foreach (var q in countryCodes.ToList())
					{
						__builder3.OpenElement(28, "option");
						__builder3.AddAttribute(29, "value", q.Value);
						__builder3.AddContent(30, q.Key);
						__builder3.AddContent(31, " +(");
						__builder3.AddContent(32, q.Value);
						__builder3.AddContent(33, ")");
						__builder3.CloseElement();
					}
				}));
				__builder2.CloseComponent();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(34, "\r\n                ");
				__builder2.OpenElement(35, "div");
				__builder2.AddAttribute(36, "class", "form-floating");
				__builder2.OpenComponent<InputText>(37);
				__builder2.AddComponentParameter(38, "id", "phone-number");
				__builder2.AddComponentParameter(39, "class", "form-control");
				__builder2.AddComponentParameter(40, "type", "text");
				__builder2.AddComponentParameter(41, "placeholder", "Phone Number");
				__builder2.AddComponentParameter(42, "aria-label", "Phone Number");
				__builder2.AddComponentParameter(43, "aria-describedby", "phone-number-icon");
				// Uses the same three-part binding as the select, here on the string PhoneNumber.
				__builder2.AddComponentParameter(44, "Value", Phone.PhoneNumber);
				__builder2.AddComponentParameter(45, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => Phone.PhoneNumber = __value));
				__builder2.AddComponentParameter(46, "ValueExpression", (Expression<Func<string>>) (() => Phone.PhoneNumber));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(47, "\r\n                    ");
				__builder2.AddMarkupContent(48, "<label for=\"phone-number\">Phone Number</label>");
				__builder2.CloseElement();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(49, "\r\n            ");
				__builder2.OpenElement(50, "div");
				__builder2.AddAttribute(51, "class", "text-danger mb-3");
				__builder2.OpenElement(52, "small");
				// Each For expression must name the same member as its bound input, because
				// ValidationMessage shows only the messages for that field.
				__builder2.OpenComponent<ValidationMessage<int>>(53);
				__builder2.AddComponentParameter(54, "For", (Expression<Func<int>>) (() => Phone.PhoneCountryCode));
				__builder2.CloseComponent();
				__builder2.CloseElement();
				__builder2.AddMarkupContent(55, "\r\n                ");
				__builder2.OpenElement(56, "small");
				__builder2.OpenComponent<ValidationMessage<string>>(57);
				__builder2.AddComponentParameter(58, "For", (Expression<Func<string>>) (() => Phone.PhoneNumber));
				__builder2.CloseComponent();
				__builder2.CloseElement();
				__builder2.CloseElement();
			}
			));
			// The reference capture sets Form after this component renders, so Form is null until
			// the first render completes.
			__builder.AddComponentReferenceCapture(59, __value => Form = (EditForm) __value);
			__builder.CloseComponent();
			__builder.CloseElement();
			__builder.CloseElement();
		}
	}
}
