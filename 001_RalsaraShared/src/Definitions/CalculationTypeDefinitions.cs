/*
 * Supplies two fixed calculation types, Fixed (Id 1, symbol F) and Percentage (Id 2, symbol %), as
 * shared static instances. GetFromId searches them by Id.
 */
using Ralsara.Shared.Domains.Outlet.Dtos;
using System.Collections.ObjectModel;
namespace Ralsara.Shared.Definitions;
public static class CalculationTypeDefinitions
{
    static CalculationTypeDefinitions()
    {
        Fixed = new()
        {
            Id = 1,
            Name = "Fixed",
            Symbol = "F",
        };
        Percentage = new()
        {
            Id = 2,
            Name = "Percentage",
            Symbol = "%",
        };
        // Built after both instances exist; otherwise the collection would hold unset entries.
        Collection = new() { Fixed, Percentage };
    }

    public static ObservableCollection<CalculationTypeDto> Collection { get; }
    public static CalculationTypeDto Fixed { get; }
    public static CalculationTypeDto Percentage { get; }

    /// <summary>
    /// For example, 2 returns Percentage, while 3 returns the default value.
    /// </summary>
    public static CalculationTypeDto GetFromId(int id)
    {
        return Collection.FirstOrDefault(q => q.Id == id);
    }

}
