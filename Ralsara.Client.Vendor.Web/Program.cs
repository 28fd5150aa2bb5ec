using Microsoft.Extensions.FileProviders;
using Ralsara.Client.Vendor.Web;
using Ralsara.Client.Vendor.Web.Components;

var builder = WebApplication.CreateBuilder(args);
// Serve the framework's and the library's static assets straight from the build output, in any environment.
builder.WebHost.UseStaticWebAssets();

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddRalsaraVendorApp(builder.Configuration);

var app = builder.Build();

// An unknown address loads the app too, whose router hands it to the library's NotFoundNavigation.
app.UseStatusCodePagesWithReExecute("/");
app.UseAntiforgery();
app.MapStaticAssets();

// Bootstrap, Bootstrap Icons and Flickity, installed from npm by `npm ci` in this folder.
var nodeModules = Path.Combine(builder.Environment.ContentRootPath, "node_modules");
if (Directory.Exists(nodeModules))
{
    app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(nodeModules), RequestPath = "/lib" });
}

app.MapRazorComponents<App>()
    .AddInteractiveServerRenderMode()
    .AddAdditionalAssemblies(typeof(Ralsara.Client.Vendor.Library.Shared.VendorService).Assembly);

app.Run();
