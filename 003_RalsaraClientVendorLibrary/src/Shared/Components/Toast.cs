namespace Ralsara.Client.Vendor.Library.Shared.Components;

/// <summary>One Bootstrap toast shown by ToastsComponent.</summary>
public class Toast
{
    /// <summary>
    /// Fixed when the toast is created and used as its DOM id for ToastShow.
    /// </summary>
    public string Id { get; } = "toast_" + Guid.NewGuid();
    /// <summary>
    /// Kept as the strings "true"/"false" rather than bools.
    /// </summary>
    public string Animation { get; set; } = "true";
    public string Autohide { get; set; } = "true";
    public int Delay { get; set; }
    public string Type { get; set; } = "";
    public string Message { get; set; } = "";
    public string? HtmlContent { get; set; }
}
