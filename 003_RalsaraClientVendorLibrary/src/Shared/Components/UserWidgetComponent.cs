/*
 * Renders an account link to NavS.Account inside a user-widget div, showing a person-circle icon.
 * The caller can add classes to the link through LinkClass.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Ralsara.Client.Vendor.Library.Services.Navigation;
using Ralsara.Client.Vendor.Library.Shared.Controls;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Authorization;

namespace Ralsara.Client.Vendor.Library.Shared.Components;

public class UserWidgetComponent : ComponentBase
{
	[Parameter] public string LinkClass { get; set; } = null!;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "user-widget");
		builder.OpenElement(2, "a");
		// Concatenating a null LinkClass yields "user-widget-link " with a trailing space, so
		// leaving the parameter unset still renders the base class.
		builder.AddAttribute(3, "class", "user-widget-link " + LinkClass);
		builder.AddAttribute(4, "href", NavS.Account);
		builder.AddAttribute(5, "title", "Account");
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "user-widget-icon");
		builder.OpenComponent<BootstrapIcon>(8);
		builder.AddComponentParameter(9, "Icon", "person-circle");
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}
}
