/*
 * Declares the single built-in theme and adds it to the observable Items collection in the static
 * constructor.
 */
using Ralsara.Shared.Domains.Common.Dtos;
using System.Collections.ObjectModel;

namespace Ralsara.Shared.Definitions;

public static class ThemeDefinitions
{
    static ThemeDefinitions()
    {
        
        Items.Add(Sabden);
    }


    public static ObservableCollection<ThemeDto> Items { get; } = [];

    public static ThemeDto Sabden { get; } = new ()
    {
        Id = 1,
        Name = "Sabden",
        TextId = "sabden"
    };
}
