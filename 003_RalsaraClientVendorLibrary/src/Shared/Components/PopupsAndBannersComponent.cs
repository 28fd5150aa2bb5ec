/*
 * Renders the optional popup message and rotating banners from the PopupsAndBanners model. It
 * emits a Bootstrap modal when PopUpMessage is non-empty, and a carousel whose slides are the
 * non-blank banner messages. Nothing at all renders while the model is null.
 */
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Shared.Utils;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.JSInterop;
using System.Text.Json;

namespace Ralsara.Client.Vendor.Library.Shared.Components;

public class PopupsAndBannersComponent : PopupsAndBannersComponentVM
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if (PopupsAndBanners is null)
			return;

		if (!string.IsNullOrEmpty(PopupsAndBanners.PopUpMessage))
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "id", ModalId);
			builder.AddAttribute(2, "class", "modal");
			builder.AddAttribute(3, "tabindex", "-1");
			// CloseModal is bound to the outermost modal element, so it receives any click that
			// lands inside the modal, not only clicks on the header's dismiss button.
			builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseModal));
			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "modal-dialog modal-dialog-centered modal-dialog-scrollable");
			builder.OpenElement(7, "div");
			builder.AddAttribute(8, "class", "modal-content text-bg-primary");
			builder.AddMarkupContent(9, "<div class=\"modal-header\"><button type=\"button\" class=\"btn-close\" data-bs-dismiss=\"modal\" aria-label=\"Close\"></button></div>");
			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "modal-body");
			// MarkupString inserts PopUpMessage as raw HTML rather than encoded text, so any tags
			// in it are rendered.
			builder.AddContent(12, new MarkupString(PopupsAndBanners.PopUpMessage));
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		builder.OpenElement(13, "div");
		builder.AddAttribute(14, "id", CarouselId);
		builder.AddAttribute(15, "class", "carousel slide text-bg-secondary py-1 px-3");

		var banners = new[] { PopupsAndBanners.BannerMessage1, PopupsAndBanners.BannerMessage2, PopupsAndBanners.BannerMessage3 };
		// string.Concat treats null as empty, so this test passes only if at least one banner has
		// non-whitespace text. Otherwise the carousel div is still emitted, but left empty.
		if (!string.IsNullOrWhiteSpace(string.Concat(banners)))
		{
			builder.OpenElement(16, "div");
			builder.AddAttribute(17, "class", "carousel-inner");

			var isFirst = true;
			foreach (var banner in banners)
			{
				if (string.IsNullOrWhiteSpace(banner))
					continue;

				builder.OpenElement(18, "div");
				// Bootstrap's carousel displays only the item marked active, so exactly the first
				// non-blank banner gets that class. For example, with null, "Sale" and "Free
				// delivery", "Sale" is active and "Free delivery" follows it.
				builder.AddAttribute(19, "class", isFirst ? "carousel-item active" : "carousel-item");
				builder.OpenElement(20, "span");
				builder.AddContent(21, banner);
				builder.CloseElement();
				builder.CloseElement();
				isFirst = false;
			}

			builder.CloseElement();
		}

		builder.CloseElement();
	}
}
