/*
 * Renders the "/signin-facebook" route as a heading, plus the inherited ErrorMessage in red when
 * it holds text; the page only displays what its base view model exposes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Ralsara.Client.Vendor.Library.Shared.Layouts.LayoutCommon;
using Microsoft.Extensions.Configuration;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Utils.Dev;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ralsara.Client.Vendor.Library.Pages.Common.CustomerAuthentication;

[Layout(typeof(CommonLayout))]
[Route("/signin-facebook")]
public class LoginFacebookCallback : LoginFacebookCallbackVM
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<h3>LoginFacebookCallback</h3>");

		// A null, empty or whitespace-only message renders nothing beyond the heading.
		if (!string.IsNullOrWhiteSpace(ErrorMessage))
		{
			builder.OpenElement(1, "span");
			builder.AddAttribute(2, "style", "color: red;");
			builder.AddContent(3, ErrorMessage);
			builder.CloseElement();
		}
	}
}
