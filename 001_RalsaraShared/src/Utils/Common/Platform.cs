namespace Ralsara.Shared.Utils.Common;

/// <summary>The platform an app runs on; its Id is sent with VendorInfoGetRequest.</summary>
public class Platform
{
    private Platform(int id, string name)
    {
        Id = id;
        Name = name;
    }

    public int Id { get; }
    public string Name { get; }

    public static readonly Platform Web = new(1, "Web");
    public static readonly Platform Windows = new(2, "Windows");
    public static readonly Platform Android = new(3, "Android");
    public static readonly Platform iOS = new(4, "iOS");
    public static readonly Platform macOS = new(5, "macOS");
}
