/*
 * Renders the guest customer card of checkout as a Blazor form bound to the inherited Guest
 * object. It collects first name, last name, email, and a phone number split into a country code
 * select and a number field. Each input writes back into Guest through its ValueChanged callback.
 * Each input's ValueExpression and the matching ValidationMessage tie that property to the
 * EditForm's validation state, which DataAnnotationsValidator fills from the model's data
 * annotations. The select's options come from the inherited countryCodes collection, and after
 * rendering the EditForm instance is stored in the inherited Form member.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Ralsara.Client.Vendor.Library.Shared.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components;

/// <summary>
/// The bound model, the country code source and the Form slot are all inherited, so this class
/// declares no state of its own.
/// </summary>
public class CheckoutGuestForm : CheckoutGuestFormVM
{
    /// <summary>
    /// The tree is built by hand with fixed sequence numbers. Blazor's diffing matches frames by
    /// these numbers, so each call site must keep its own constant number; reordering them or
    /// reusing one across call sites can make updates patch the wrong elements.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The outer card holds a static header and a card-body div that hosts the EditForm.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "card mb-4 rounded shadow text-start");
        // The header never changes, so it is emitted as one markup frame rather than element by
        // element.
        builder.AddMarkupContent(2, "<div class=\"card-header\"><h2 class=\"h5 mb-0\">Customer Info</h2></div>");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "card-body");
        builder.OpenComponent<EditForm>(5);
        // EditForm builds its EditContext from this model, so the validator and every field below
        // validate against Guest. Guest must be non-null, since the field lambdas dereference it
        // directly.
        builder.AddComponentParameter(6, "Model", Guest);
        // ChildContent is a RenderFragment<EditContext>, so the outer lambda receives the form's
        // context and returns a fragment that writes into the builder named form. The context
        // argument goes unused because each field binds to Guest directly.
        builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            // Registers data-annotation validation on the cascaded EditContext; without it the
            // ValidationMessage components below would have no messages to show.
            form.OpenComponent<DataAnnotationsValidator>(8);
            form.CloseComponent();

            // First name
            form.OpenElement(10, "div");
            // Each field repeats one layout: an input-group with an icon span, a form-floating
            // wrapper holding the input and its label, then a separate div for that field's
            // validation messages.
            form.AddAttribute(11, "class", "input-group mt-3 mb-1");
            form.OpenElement(12, "span");
            form.AddAttribute(13, "class", "input-group-text");
            form.AddAttribute(14, "id", "first-name-icon");
            form.OpenComponent<BootstrapIcon>(15);
            form.AddComponentParameter(16, "Icon", "person-fill");
            form.CloseComponent();
            form.CloseElement();
            form.OpenElement(18, "div");
            form.AddAttribute(19, "class", "form-floating");
            form.OpenComponent<InputText>(20);
            // Parameters such as id, type, class and placeholder are not declared by InputText, so
            // they pass through as extra HTML attributes on the rendered input.
            form.AddComponentParameter(21, "id", "first-name");
            form.AddComponentParameter(22, "type", "text");
            form.AddComponentParameter(23, "class", "form-control");
            // Bootstrap floating labels need a placeholder on the input and the label placed after
            // it, which is why the label markup follows the closed component.
            form.AddComponentParameter(24, "placeholder", "First name");
            form.AddComponentParameter(25, "aria-label", "First Name");
            form.AddComponentParameter(26, "aria-describedby", "first-name-icon");
            // Value, ValueChanged and ValueExpression form two-way binding. ValueChanged assigns
            // the edited text to Guest with this component as receiver, which re-renders it.
            // ValueExpression gives the input the field identifier it uses for validation state.
            form.AddComponentParameter(27, "Value", Guest.FirstName);
            form.AddComponentParameter(28, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Guest.FirstName = value));
            form.AddComponentParameter(29, "ValueExpression", (Expression<Func<string>>)(() => Guest.FirstName));
            form.CloseComponent();
            form.AddMarkupContent(31, "<label for=\"first-name\">First name</label>");
            form.CloseElement();
            form.CloseElement();
            form.OpenElement(33, "div");
            form.AddAttribute(34, "class", "text-danger mb-3");
            form.OpenElement(35, "small");
            form.OpenComponent<ValidationMessage<string>>(36);
            // Shows only the EditContext messages for Guest.FirstName, matched through the same
            // property expression used as ValueExpression.
            form.AddComponentParameter(37, "For", (Expression<Func<string>>)(() => Guest.FirstName));
            form.CloseComponent();
            form.CloseElement();
            form.CloseElement();

            // Last name
            form.OpenElement(39, "div");
            form.AddAttribute(40, "class", "input-group mt-3 mb-1");
            form.OpenElement(41, "span");
            form.AddAttribute(42, "class", "input-group-text");
            form.AddAttribute(43, "id", "last-name-icon");
            form.OpenComponent<BootstrapIcon>(44);
            form.AddComponentParameter(45, "Icon", "person-fill");
            form.CloseComponent();
            form.CloseElement();
            form.OpenElement(47, "div");
            form.AddAttribute(48, "class", "form-floating");
            form.OpenComponent<InputText>(49);
            form.AddComponentParameter(50, "id", "last-name");
            form.AddComponentParameter(51, "type", "text");
            form.AddComponentParameter(52, "class", "form-control");
            form.AddComponentParameter(53, "placeholder", "Last Name");
            form.AddComponentParameter(54, "aria-label", "Last name");
            form.AddComponentParameter(55, "aria-describedby", "last-name-icon");
            // Same binding pattern as the first name, pointed at Guest.LastName.
            form.AddComponentParameter(56, "Value", Guest.LastName);
            form.AddComponentParameter(57, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Guest.LastName = value));
            form.AddComponentParameter(58, "ValueExpression", (Expression<Func<string>>)(() => Guest.LastName));
            form.CloseComponent();
            form.AddMarkupContent(60, "<label for=\"last-name\">Last Name</label>");
            form.CloseElement();
            form.CloseElement();
            form.OpenElement(62, "div");
            form.AddAttribute(63, "class", "text-danger mb-3");
            form.OpenElement(64, "small");
            form.OpenComponent<ValidationMessage<string>>(65);
            form.AddComponentParameter(66, "For", (Expression<Func<string>>)(() => Guest.LastName));
            form.CloseComponent();
            form.CloseElement();
            form.CloseElement();

            // Email
            form.OpenElement(68, "div");
            form.AddAttribute(69, "class", "input-group mt-3 mb-1");
            form.OpenElement(70, "span");
            form.AddAttribute(71, "class", "input-group-text");
            form.AddAttribute(72, "id", "email-icon");
            form.OpenComponent<BootstrapIcon>(73);
            form.AddComponentParameter(74, "Icon", "envelope-fill");
            form.CloseComponent();
            form.CloseElement();
            form.OpenElement(76, "div");
            form.AddAttribute(77, "class", "form-floating");
            form.OpenComponent<InputText>(78);
            form.AddComponentParameter(79, "id", "email");
            // The email type changes only the browser input type; the bound value is still a plain
            // string.
            form.AddComponentParameter(80, "type", "email");
            form.AddComponentParameter(81, "class", "form-control");
            form.AddComponentParameter(82, "placeholder", "Email address");
            form.AddComponentParameter(83, "aria-label", "Email address");
            form.AddComponentParameter(84, "aria-describedby", "email-icon");
            form.AddComponentParameter(85, "Value", Guest.Email);
            form.AddComponentParameter(86, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Guest.Email = value));
            form.AddComponentParameter(87, "ValueExpression", (Expression<Func<string>>)(() => Guest.Email));
            form.CloseComponent();
            form.AddMarkupContent(89, "<label for=\"email\">Email address</label>");
            form.CloseElement();
            form.CloseElement();
            form.OpenElement(91, "div");
            form.AddAttribute(92, "class", "text-danger mb-3");
            form.OpenElement(93, "small");
            form.OpenComponent<ValidationMessage<string>>(94);
            form.AddComponentParameter(95, "For", (Expression<Func<string>>)(() => Guest.Email));
            form.CloseComponent();
            form.CloseElement();
            form.CloseElement();

            // Phone
            form.OpenElement(97, "div");
            form.AddAttribute(98, "class", "input-group mt-3 mb-1");
            form.OpenElement(99, "span");
            form.AddAttribute(100, "class", "input-group-text");
            form.AddAttribute(101, "id", "phone-countrycode-icon");
            form.OpenComponent<BootstrapIcon>(102);
            form.AddComponentParameter(103, "Icon", "telephone-fill");
            form.CloseComponent();
            form.CloseElement();
            // A static "+" prefix span sits between the phone icon and the country code select.
            form.AddMarkupContent(105, "<span id=\"phone-countrycode-prefix\" class=\"input-group-text bg-light\">+</span>");
            form.OpenElement(106, "div");
            form.AddAttribute(107, "class", "form-floating");
            // InputSelect<int> parses the selected option's value text back into an int for
            // Guest.PhoneCountryCode. A value that does not parse as an int adds a parse error to
            // the validation messages instead of updating the property.
            form.OpenComponent<InputSelect<int>>(108);
            form.AddComponentParameter(109, "id", "countrycode");
            form.AddComponentParameter(110, "class", "form-select pt-3");
            form.AddComponentParameter(111, "Value", Guest.PhoneCountryCode);
            form.AddComponentParameter(112, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Guest.PhoneCountryCode = value));
            form.AddComponentParameter(113, "ValueExpression", (Expression<Func<int>>)(() => Guest.PhoneCountryCode));
            form.AddComponentParameter(114, "ChildContent", (RenderFragment)(options =>
            {
                // The option list is rebuilt on every render from a list copy of countryCodes.
                foreach (var e in countryCodes.ToList())
                {
                    // Sequence numbers repeat on each loop pass, which Blazor expects for frames
                    // from one source position. For an entry with Key "K" and Value 7, the
                    // option's value is 7 and its text reads "K +(7)".
                    options.OpenElement(115, "option");
                    options.AddAttribute(116, "value", e.Value);
                    options.AddContent(117, e.Key);
                    options.AddContent(118, " +(");
                    options.AddContent(119, e.Value);
                    options.AddContent(120, ")");
                    options.CloseElement();
                }
            }));
            form.CloseComponent();
            form.CloseElement();
            form.OpenElement(122, "div");
            form.AddAttribute(123, "class", "form-floating");
            // The number itself is a separate free-text field, so the country code and the number
            // land in two Guest properties.
            form.OpenComponent<InputText>(124);
            form.AddComponentParameter(125, "id", "phone-number");
            form.AddComponentParameter(126, "class", "form-control");
            form.AddComponentParameter(127, "type", "text");
            form.AddComponentParameter(128, "placeholder", "Phone Number");
            form.AddComponentParameter(129, "aria-label", "Phone Number");
            form.AddComponentParameter(130, "aria-describedby", "phone-number-icon");
            form.AddComponentParameter(131, "Value", Guest.PhoneNumber);
            form.AddComponentParameter(132, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Guest.PhoneNumber = value));
            form.AddComponentParameter(133, "ValueExpression", (Expression<Func<string>>)(() => Guest.PhoneNumber));
            form.CloseComponent();
            form.AddMarkupContent(135, "<label for=\"phone-number\">Phone Number</label>");
            form.CloseElement();
            form.CloseElement();
            // One message div serves both phone fields, with country code messages first and
            // number messages second, each in its own small element.
            form.OpenElement(137, "div");
            form.AddAttribute(138, "class", "text-danger mb-3");
            form.OpenElement(139, "small");
            form.OpenComponent<ValidationMessage<int>>(140);
            form.AddComponentParameter(141, "For", (Expression<Func<int>>)(() => Guest.PhoneCountryCode));
            form.CloseComponent();
            form.CloseElement();
            form.OpenElement(143, "small");
            form.OpenComponent<ValidationMessage<string>>(144);
            form.AddComponentParameter(145, "For", (Expression<Func<string>>)(() => Guest.PhoneNumber));
            form.CloseComponent();
            form.CloseElement();
            form.CloseElement();
        }));
        // After rendering, this capture assigns the EditForm instance to the inherited Form
        // member. Blazor requires the capture to follow the component's parameters and come before
        // CloseComponent.
        builder.AddComponentReferenceCapture(146, value => Form = (EditForm)value);
        // Closes the EditForm, then the card-body div and the outer card div, in reverse order of
        // opening.
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }
}
