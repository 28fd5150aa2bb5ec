/*
 * Downloads a vendor's branding images over HTTP and keeps each image's URL and Base64 content in
 * public properties on the instance, so callers await a fetch and then read those properties. The
 * batch methods create the named client and await each single-image fetch in turn. Each fetch
 * clears its own pair of properties, builds the URL from the client's BaseAddress and the system
 * id, and fills the Base64 value only if the download succeeds; otherwise it logs and returns a
 * failed Result. Product image URLs are built separately from a configuration value and need no
 * request.
 */
using Ralsara.Shared.Utils;
using Ralsara.Shared.Utils.Extensions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Net.Http;

namespace Ralsara.Shared.Services;

public class VendorImageService(
  ILogger<VendorImageService> logger,
  IHttpClientFactory httpClientFactory,
  IConfiguration config)
{
  /// <summary>
  /// Paths are joined straight onto the client's BaseAddress, so the client registered under this
  /// name needs a base ending in '/'; without it the host path would run into "vendor".
  /// </summary>
  public const string HttpClientName = "VendorImage";

  private readonly ILogger<VendorImageService> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
  private readonly IHttpClientFactory _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
  private readonly IConfiguration _config = config ?? throw new ArgumentNullException(nameof(config));

  #region Vendor Data

  /// <summary>
  /// The five Results are discarded, so one failed download does not stop the rest and shows only
  /// as an empty Base64 property and a log entry.
  /// </summary>
  public async Task GetAllImages(string systemId)
  {
    var httpClient = _httpClientFactory.CreateClient(HttpClientName);
    _ = await GetFaviconImageAsync(httpClient, systemId);
    _ = await GetHeaderLogoImageAsync(httpClient, systemId);
    _ = await GetFooterLogoImageAsync(httpClient, systemId);
    _ = await GetSplashBackgroundImageAsync(httpClient, systemId);
    _ = await GetSplashLogoImageAsync(httpClient, systemId);
  }

  public async Task GetFavicon(string systemId)
  {
    var httpClient = _httpClientFactory.CreateClient(HttpClientName);
    _ = await GetFaviconImageAsync(httpClient, systemId);
  }

  /// <summary>
  /// Same sequence as GetAllImages without the favicon.
  /// </summary>
  public async Task GetAppImagesAsync(string systemId)
  {
    var httpClient = _httpClientFactory.CreateClient(HttpClientName);
    _ = await GetHeaderLogoImageAsync(httpClient, systemId);
    _ = await GetFooterLogoImageAsync(httpClient, systemId);
    _ = await GetSplashBackgroundImageAsync(httpClient, systemId);
    _ = await GetSplashLogoImageAsync(httpClient, systemId);
  }

  /// <summary>
  /// Clearing both properties first means a failed download leaves empty strings instead of an
  /// earlier vendor's image, while the link, set before the request, is kept.
  /// </summary>
  public async Task<Result> GetFaviconImageAsync(HttpClient httpClient, string systemId)
  {
    FaviconLink = "";
    FaviconBase64 = "";

    try
    {
      // A null BaseAddress interpolates as empty, giving a relative path that GetByteArrayAsync
      // rejects, so the call ends in the catch block.
      FaviconLink = $"{httpClient.BaseAddress}vendor/{systemId}/img/favicon.png";
      var bytes = await httpClient.GetByteArrayAsync(FaviconLink);
      FaviconBase64 = Convert.ToBase64String(bytes);
      return Result.Ok();
    }
    catch (Exception ex)
    {
      _logger.LogError(ex);
      return Result.Fail();
    }
  }

  public string FaviconLink { get; set; }

  public string FaviconBase64 { get; set; }

  /// <summary>
  /// Same clear, build, download and encode steps as the favicon fetch, for the header logo.
  /// </summary>
  public async Task<Result> GetHeaderLogoImageAsync(HttpClient httpClient, string systemId)
  {
    HeaderLogoLink = "";
    HeaderLogoBase64 = "";

    try
    {
      HeaderLogoLink = $"{httpClient.BaseAddress}vendor/{systemId}/img/header/header-logo.png";
      var bytes = await httpClient.GetByteArrayAsync(HeaderLogoLink);
      HeaderLogoBase64 = Convert.ToBase64String(bytes);
      return Result.Ok();
    }
    catch (Exception ex)
    {
      _logger.LogError(ex);
      return Result.Fail();
    }
  }

  public string HeaderLogoLink { get; set; }

  public string HeaderLogoBase64 { get; set; }

  /// <summary>
  /// Same steps again, for the footer logo.
  /// </summary>
  public async Task<Result> GetFooterLogoImageAsync(HttpClient httpClient, string systemId)
  {
    FooterLogoLink = "";
    FooterLogoBase64 = "";

    try
    {
      FooterLogoLink = $"{httpClient.BaseAddress}vendor/{systemId}/img/footer/footer-logo.png";
      var bytes = await httpClient.GetByteArrayAsync(FooterLogoLink);
      FooterLogoBase64 = Convert.ToBase64String(bytes);
      return Result.Ok();
    }
    catch (Exception ex)
    {
      _logger.LogError(ex);
      return Result.Fail();
    }
  }

  public string FooterLogoLink { get; set; }

  public string FooterLogoBase64 { get; set; }

  public async Task<Result> GetSplashBackgroundImageAsync(HttpClient httpClient, string systemId)
  {
    SplashBackgroundLink = "";
    SplashBackgroundBase64 = "";

    try
    {
      // Unlike the other four images, the splash background is requested as a .jpg.
      SplashBackgroundLink = $"{httpClient.BaseAddress}vendor/{systemId}/img/splash/splash-bg.jpg";
      var bytes = await httpClient.GetByteArrayAsync(SplashBackgroundLink);
      SplashBackgroundBase64 = Convert.ToBase64String(bytes);
      return Result.Ok();
    }
    catch (Exception ex)
    {
      _logger.LogError(ex);
      return Result.Fail();
    }
  }

  public string SplashBackgroundLink { get; set; }

  public string SplashBackgroundBase64 { get; set; }

  public async Task<Result> GetSplashLogoImageAsync(HttpClient httpClient, string systemId)
  {
    SplashLogoLink = "";
    SplashLogoBase64 = "";

    try
    {
      SplashLogoLink = $"{httpClient.BaseAddress}vendor/{systemId}/img/splash/splash-logo.png";
      var bytes = await httpClient.GetByteArrayAsync(SplashLogoLink);
      SplashLogoBase64 = Convert.ToBase64String(bytes);
      return Result.Ok();
    }
    catch (Exception ex)
    {
      _logger.LogError(ex);
      return Result.Fail();
    }
  }

  public string SplashLogoLink { get; set; }

  public string SplashLogoBase64 { get; set; }

  /// <summary>
  /// Puts every property back to the empty state a fetch sets before its request; before any fetch
  /// or Reset they are null, as none is initialised.
  /// </summary>
  public void Reset()
  {
    FaviconLink = "";
    FaviconBase64 = "";
    HeaderLogoLink = "";
    HeaderLogoBase64 = "";
    FooterLogoLink = "";
    FooterLogoBase64 = "";
    SplashBackgroundLink = "";
    SplashBackgroundBase64 = "";
    SplashLogoLink = "";
    SplashLogoBase64 = "";
  }
  
  /// <summary>
  /// Any string that does not parse as a GUID, null and empty included, falls back to the default
  /// product image; a GUID written in uppercase is parsed and then written lowercase, so both
  /// spellings give the same file name.
  /// </summary>
  public string GetProductImageUrlJpg(string systemId, string imageId)
  {
    if (Guid.TryParse(imageId, out Guid id))
    {
      return GetProductImageUrlJpg(systemId, id);
    }
    return GetProductImageUrlJpg(systemId, (Guid?)null);
  }

  /// <summary>
  /// Builds the URL from the "VendorStorageRoute" setting, not from the HTTP client. The
  /// null-forgiving operator checks nothing, so a missing key concatenates as empty and yields a
  /// path starting with "vendor/".
  /// </summary>
  public string GetProductImageUrlJpg(string systemId, Guid? imageId)
  {
    try
    {
      var storageRoute = _config["VendorStorageRoute"]!;

      if (imageId.HasValue == false)
        return storageRoute + "vendor/" + systemId + "/products/" + "defaultproductimage.jpg";
      else
        return storageRoute + "vendor/" + systemId + "/products/" + imageId.Value.ToString().ToLower() + ".jpg";
    }
    catch (Exception)
    {
      // Any exception while building the URL yields an empty string instead.
      return "";
    }
  }
  #endregion
}
