/*
 * Declares the two user types, each with a numeric Id and the same number as text, and adds both
 * to Items in the static constructor.
 */
using System.Collections.ObjectModel;

namespace Ralsara.Shared.Definitions;

public static class UserTypeDefinitions {
    static UserTypeDefinitions()
    {
        Items.Add(Client);
        Items.Add(Customer);
    }


    public static ObservableCollection<UserTypeDto> Items { get; } = [];

    public static UserTypeDto Client { get; } = new ()
    {
        Id = 10,
        IdText = "10",
        Name = "Client"
    };
    public static UserTypeDto Customer { get; } = new ()
    {
        Id = 20,
        IdText = "20",
        Name = "Customer"
    };
}



/// <summary>
/// Plain carrier for a user type; IdText holds Id as a string.
/// </summary>
public class UserTypeDto
{
    public int Id { get; set; }
    public string IdText { get; set; } = default!;
    public string Name { get; set; } = default!;
}
