/*
 * Supplies four free-format content types as shared static instances and gathers them into one
 * observable collection. Every member is static, so all callers see the same objects. Each Id is a
 * fixed Guid literal, so it stays the same on every run.
 */
using Ralsara.Shared.Domains.Vendor.Dtos;
using System.Collections.ObjectModel;
namespace Ralsara.Shared.Definitions;
public class ContentTypeDefinitions
{
    static ContentTypeDefinitions()
    {
        // All four instances start with Enabled set to true.
        FreeFormatFullWidth = new()
        {
            Id = new Guid("9029d7a3-16b2-4d28-ba85-3810147e62a8"),
            Name = "Free-format (full-width)",
            Enabled = true,
        };
        FreeFormatTwoBox = new()
        {
            Id = new Guid("e492ee56-664a-4c38-9e6f-b1eda640efe2"),
            Name = "Free format (two boxes)",
            Enabled = true,
        };
        FreeFormatThreeBox = new()
        {
            Id = new Guid("62daea89-e9f4-4304-bdcf-c31bb96753f7"),
            Name = "Free format (three boxes)",
            Enabled = true,
        };
        FreeFormatFourBox = new()
        {
            Id = new Guid("2c25937c-5bd3-47b4-a221-692706ef1e07"),
            Name = "Free format (four boxes)",
            Enabled = true,
        };

        // Built last so that it holds the four instances created above, in full-width, two, three
        // and four box order.
        Collection = new() { FreeFormatFullWidth, FreeFormatTwoBox, FreeFormatThreeBox, FreeFormatFourBox };
    }
    public static ObservableCollection<ContentTypeDto> Collection { get; }

    public static ContentTypeDto FreeFormatFullWidth { get; }
    public static ContentTypeDto FreeFormatTwoBox { get; }
    public static ContentTypeDto FreeFormatThreeBox { get; }
    public static ContentTypeDto FreeFormatFourBox { get; }
}
