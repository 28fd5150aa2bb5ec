/*
 * Renders each entry in Toasts as a Bootstrap toast inside a container fixed to the bottom-right
 * corner. Each toast's animation, autohide and delay settings go into data attributes that
 * Bootstrap's toast script reads. The markup only describes the toasts; showing, timing and
 * dismissing them happen through that script.
 */
using Blazored.LocalStorage;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Shared.Controls;
using Ralsara.Shared.Utils;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Text.Json;

namespace Ralsara.Client.Vendor.Library.Shared.Components
{
	public class ToastsComponent : ToastsComponentBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "toast-container position-fixed bottom-0 end-0 p-3");

			foreach (var toast in Toasts)
			{
				builder.OpenElement(2, "div");
				// Type chooses both the Bootstrap text-bg colour class here and the icon below.
				builder.AddAttribute(3, "class", $"toast text-bg-{toast.Type}");
				builder.AddAttribute(4, "id", toast.Id);
				builder.AddAttribute(5, "role", "alert");
				builder.AddAttribute(6, "data-bs-animation", toast.Animation);
				builder.AddAttribute(7, "data-bs-autohide", toast.Autohide);
				builder.AddAttribute(8, "data-bs-delay", toast.Delay);
				builder.AddAttribute(9, "aria-live", "assertive");
				builder.AddAttribute(10, "aria-atomic", "true");

				builder.OpenElement(11, "div");
				builder.AddAttribute(12, "class", "toast-body d-flex align-items-center justify-content-between");
				builder.OpenElement(13, "div");
				builder.AddAttribute(14, "class", "d-flex align-items-center");

				// Only the four listed types get an icon; for example, a "primary" toast is still
				// coloured but shows no icon.
				var icon = toast.Type switch
				{
					"danger" => "x-circle",
					"info" => "info-circle",
					"success" => "check-circle",
					"warning" => "exclamation-circle",
					_ => null
				};

				if (icon != null)
				{
					builder.OpenComponent<BootstrapIcon>(15);
					builder.AddComponentParameter(16, "CssI", "fs-5 me-2");
					builder.AddComponentParameter(17, "Icon", icon);
					builder.CloseComponent();
				}

				// Message is added as encoded text, while HtmlContent is inserted as raw markup.
				// When both are set, the message comes first.
				if (!string.IsNullOrWhiteSpace(toast.Message))
				{
					builder.OpenElement(27, "span");
					builder.AddContent(28, toast.Message);
					builder.CloseElement();
				}

				if (!string.IsNullOrWhiteSpace(toast.HtmlContent))
					builder.AddContent(29, new MarkupString(toast.HtmlContent));

				builder.CloseElement();
				builder.AddMarkupContent(30, "<button type=\"button\" class=\"btn-close\" data-bs-dismiss=\"toast\" aria-label=\"Close\"></button>");
				builder.CloseElement();
				builder.CloseElement();
			}

			builder.CloseElement();
		}
	}
}
