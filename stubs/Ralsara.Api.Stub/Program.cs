// STAND-IN: this is not the Ralsara API server. It is a small in-memory replacement of that server and of the vendor
// file storage, so that the vendor web app can run and be tested on this machine. It answers exactly the requests the
// web app sends (POST api/{domain}/{RequestTypeName} with Result<TResponse> replies), seeded from data.json; e-mails the
// real server would send are written to this program's log. It also serves the Stripe.js stand-in from ../stripe.
using System.Text.Json;
using Microsoft.Extensions.FileProviders;
using Ralsara.Api.Stub;
using Ralsara.Shared.Utils;

var builder = WebApplication.CreateBuilder(args);
var root = builder.Environment.ContentRootPath;
builder.Services.AddSingleton(_ =>
    JsonSerializer.Deserialize<StubData>(File.ReadAllText(Path.Combine(root, builder.Configuration["DataFile"]!)), Json.Options)!);
builder.Services.AddSingleton<StubApi>();

var app = builder.Build();

app.MapPost("/api/{domain}/{name}", (string domain, string name, HttpRequest request, StubApi api) => api.HandleAsync(domain, name, request));

// Vendor storage: the vendor CSS, and one blank placeholder image for every image path.
app.MapGet("/storage/vendor/{systemId}/{**path}", (string systemId, string path, StubData data) =>
{
    if (systemId != data.Vendor.SystemId) { return Results.NotFound(); }
    if (path == "css/app.min.css") { return Results.File(Path.Combine(root, "storage", "app.min.css"), "text/css"); }
    var extension = Path.GetExtension(path).ToLowerInvariant();
    return extension is ".png" or ".jpg" or ".jpeg"
        ? Results.File(Path.Combine(root, "storage", "placeholder.png"), "image/png")
        : Results.NotFound();
});

app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.GetFullPath(Path.Combine(root, "..", "stripe"))),
    RequestPath = "/stripe",
});

app.Run();
