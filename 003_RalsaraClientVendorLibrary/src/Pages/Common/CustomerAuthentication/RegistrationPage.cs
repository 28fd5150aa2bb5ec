/*
 * Registration page for the /register route, with the render tree written by hand against a base
 * view model that supplies FormClass, the message state, Register and LoginWithFacebook.
 * BuildRenderTree lays out the page and an EditForm bound to FormClass. The form's child content
 * is BuildFormContent, which adds a data-annotations validator, one input row per field, one
 * status block and a submit button. Each input row is built by a helper that opens its own
 * render-tree region and uses AddIconSpan and AddValidationMessage for the icon and the error
 * line. Because of these regions, each helper can number its frames from 0 while the caller passes
 * a single sequence number.
 */
using Ralsara.Client.Vendor.Library.Shared.Controls;
using Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutCommon;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Linq.Expressions;

namespace Ralsara.Client.Vendor.Library.Pages.Common.CustomerAuthentication
{
    [Route("/register")]
    [Layout(typeof(CommonLayout))]
    public class RegistrationPage : RegistrationPageVM
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            // PageTitle renders its child content as the browser document title. The fragment here
            // writes a fixed string.
            builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(2, "Register | Ralsara")));
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "container-sm");
            builder.AddMarkupContent(5, "<h1>Register</h1>");
            builder.AddMarkupContent(6, "<p>Fill out the form, below, to register for an account with us.</p>");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "text-start my-4");
            builder.OpenComponent<EditForm>(9);
            builder.AddComponentParameter(10, "Model", FormClass);
            // EditForm invokes Register only after validation succeeds, that is, after the
            // DataAnnotationsValidator rules on FormClass all pass.
            builder.AddComponentParameter(11, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Register));
            // The EditContext argument is ignored. The method group BuildFormContent is converted
            // to a RenderFragment, so the form body is rebuilt from the current FormClass and
            // message state each time the EditForm renders.
            builder.AddComponentParameter(12, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(13, "<hr>");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "d-grid gap-3 my-4 text-center");
            builder.AddMarkupContent(16, "<p class=\"h6\">Or</p>");
            builder.OpenElement(17, "button");
            builder.AddAttribute(18, "class", "btn btn-secondary");
            // This button sits outside the EditForm, so clicking it calls LoginWithFacebook
            // without submitting or validating the form.
            builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LoginWithFacebook));
            builder.OpenComponent<BootstrapIcon>(20);
            builder.AddComponentParameter(21, "Icon", "facebook");
            builder.CloseComponent();
            builder.AddMarkupContent(22, "\r\n\t\t\tContinue with Facebook\r\n\t\t");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The sequence numbers restart at 0 because this fragment is built separately from
        /// BuildRenderTree. Each field helper takes one number and opens a region under it.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // The validator attaches data-annotation rules on FormClass to the EditContext. The
            // ValidationMessage components added by the helpers read from it.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            AddTextField(builder, 1, "first-name", "person-fill", "First name", "text", "First name", "First Name",
                FormClass.FirstName, value => FormClass.FirstName = value, () => FormClass.FirstName);
            AddTextField(builder, 2, "last-name", "person-fill", "Last name", "text", "Last name", "Last Name",
                FormClass.LastName, value => FormClass.LastName = value, () => FormClass.LastName);
            AddPhoneField(builder, 3);
            AddTextField(builder, 4, "email", "envelope-fill", "Email address", "email", "Email address", "Email address",
                FormClass.Email, value => FormClass.Email = value, () => FormClass.Email);
            AddTextField(builder, 5, "password", "key-fill", "Password", "password", "Password", "Password",
                FormClass.Password, value => FormClass.Password = value, () => FormClass.Password);
            AddTextField(builder, 6, "confirm-password", "key-fill", "Confirm password", "password", "Password", "Confirm password",
                FormClass.ConfirmPassword, value => FormClass.ConfirmPassword = value, () => FormClass.ConfirmPassword);

            // At most one status block renders. A non-blank ErrorMessage wins, then a non-blank
            // SuccessMessage, and the thank-you text appears only when both are blank and Success
            // is true. Each branch uses its own sequence numbers so the diff can tell which block
            // is present.
            if (!string.IsNullOrWhiteSpace(ErrorMessage))
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "my-3");
                builder.OpenElement(9, "p");
                builder.AddAttribute(10, "class", "text-danger");
                builder.AddContent(11, ErrorMessage);
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (!string.IsNullOrWhiteSpace(SuccessMessage))
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "my-3");
                builder.OpenElement(14, "p");
                builder.AddAttribute(15, "class");
                builder.AddContent(16, SuccessMessage);
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (Success)
            {
                builder.AddMarkupContent(17, "<h1>Thank You</h1>");
                builder.AddMarkupContent(18, "<p class=\"lead\">You have successfully registered for an account.</p>");
                builder.AddMarkupContent(19, "<p>Please check your email inbox for a confirmation. Happy eating!</p>");
            }

            // The button has no type attribute. Inside the form element it acts as a submit button
            // and triggers EditForm's validation and OnValidSubmit.
            builder.AddMarkupContent(20, "<div class=\"d-grid gap-2 my-4 text-center\"><button class=\"btn btn-secondary btn-lg\">Register</button></div>");
        }

        /// <summary>
        /// The helper builds one floating-label text input with a leading icon and a validation
        /// line. value, setValue and valueExpression must all refer to the same FormClass property,
        /// so that edits are written back and errors are matched to that field.
        /// </summary>
        private void AddTextField(RenderTreeBuilder builder, int sequence, string id, string icon, string placeholder, string type,
            string ariaLabel, string label, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            // The region scopes the numbers 0 to 16 below, so the same helper can be called
            // several times under different outer sequence numbers without clashing in the diff.
            builder.OpenRegion(sequence);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "input-group mt-3 mb-1");
            AddIconSpan(builder, 2, id + "-icon", icon);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "form-floating");
            builder.OpenComponent<InputText>(5);
            builder.AddComponentParameter(6, "class", "form-control");
            builder.AddComponentParameter(7, "id", id);
            builder.AddComponentParameter(8, "placeholder", placeholder);
            builder.AddComponentParameter(9, "type", type);
            builder.AddComponentParameter(10, "aria-label", ariaLabel);
            // This id is built with the same "-icon" suffix passed to AddIconSpan, so the input is
            // described by its icon span. For example, id "email" links the input to the span
            // "email-icon".
            builder.AddComponentParameter(11, "aria-describedby", id + "-icon");
            builder.AddComponentParameter(12, "Value", value);
            builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            // InputText needs ValueExpression to identify the field in the EditContext. Without
            // it, the component throws instead of rendering.
            builder.AddComponentParameter(14, "ValueExpression", valueExpression);
            builder.CloseComponent();
            // The for attribute repeats the input id so that clicking the label focuses the input.
            builder.AddMarkupContent(15, $"<label for=\"{id}\">{label}</label>");
            builder.CloseElement();
            builder.CloseElement();

            AddValidationMessage(builder, 16, valueExpression);

            builder.CloseRegion();
        }

        /// <summary>
        /// The phone row shows the icon, a fixed "+" prefix, a numeric country-code input and a
        /// text number input, all in one input group.
        /// </summary>
        private void AddPhoneField(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "input-group mt-3 mb-1");
            AddIconSpan(builder, 2, "phone-countrycode-icon", "telephone-fill");
            builder.AddMarkupContent(3, "<span id=\"phone-countrycode-prefix\" class=\"input-group-text bg-light\">+</span>");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "form-floating");
            // The country code is a non-nullable int. Text that does not parse as a number is
            // reported by InputNumber through the EditContext rather than being stored.
            builder.OpenComponent<InputNumber<int>>(6);
            builder.AddComponentParameter(7, "class", "form-control");
            builder.AddComponentParameter(8, "id", "phone-countrycode");
            builder.AddComponentParameter(9, "placeholder", "Country Code");
            builder.AddComponentParameter(10, "type", "number");
            builder.AddComponentParameter(11, "aria-label", "Country Code");
            builder.AddComponentParameter(12, "aria-describedby", "phone-countrycode-icon");
            // min and max are passed through as HTML attributes, so the browser constrains the
            // country code to 1 to 99999.
            builder.AddComponentParameter(13, "min", "1");
            builder.AddComponentParameter(14, "max", "99999");
            builder.AddComponentParameter(15, "Value", FormClass.PhoneCountryCode);
            builder.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<int>(this, value => FormClass.PhoneCountryCode = value));
            builder.AddComponentParameter(17, "ValueExpression", (Expression<Func<int>>)(() => FormClass.PhoneCountryCode));
            builder.CloseComponent();
            builder.AddMarkupContent(18, "<label for=\"phone-countrycode\">Country Code</label>");
            builder.CloseElement();

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "form-floating");
            builder.OpenComponent<InputText>(21);
            builder.AddComponentParameter(22, "class", "form-control");
            builder.AddComponentParameter(23, "id", "phone-number");
            builder.AddComponentParameter(24, "placeholder", "Phone Number");
            builder.AddComponentParameter(25, "type", "text");
            builder.AddComponentParameter(26, "aria-label", "Phone Number");
            builder.AddComponentParameter(27, "aria-describedby", "phone-number-icon");
            builder.AddComponentParameter(28, "Value", FormClass.PhoneNumber);
            builder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FormClass.PhoneNumber = value));
            builder.AddComponentParameter(30, "ValueExpression", (Expression<Func<string>>)(() => FormClass.PhoneNumber));
            builder.CloseComponent();
            builder.AddMarkupContent(31, "<label for=\"phone-number\">Phone Number</label>");
            builder.CloseElement();

            builder.CloseElement();

            // Only PhoneNumber gets a message line under the row.
            AddValidationMessage(builder, 32, (Expression<Func<string>>)(() => FormClass.PhoneNumber));

            builder.CloseRegion();
        }

        /// <summary>
        /// The helper is static and opens its own region, so its numbers 0 to 4 never collide with
        /// those of the row that calls it. The span id is what the input's aria-describedby refers
        /// to.
        /// </summary>
        private static void AddIconSpan(RenderTreeBuilder builder, int sequence, string id, string icon)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "input-group-text");
            builder.AddAttribute(2, "id", id);
            builder.OpenComponent<BootstrapIcon>(3);
            builder.AddComponentParameter(4, "Icon", icon);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// TValue is inferred from the expression. ValidationMessage&lt;TValue&gt; shows the
        /// EditContext's messages for the field that the expression identifies, so the expression
        /// must name the same property as the input's ValueExpression.
        /// </summary>
        private static void AddValidationMessage<TValue>(RenderTreeBuilder builder, int sequence, Expression<Func<TValue>> forExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "text-danger mb-3");
            builder.OpenElement(2, "small");
            builder.OpenComponent<ValidationMessage<TValue>>(3);
            builder.AddComponentParameter(4, "For", forExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
