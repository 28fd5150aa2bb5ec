namespace Ralsara.Shared.Definitions;
/// <summary>
/// Keys must be unique: the collection initializer calls Add, so a repeated country name throws
/// when the object is built. Values are not unique, because Canada and USA both map to 1. A code
/// therefore cannot be turned back into a single country. Each instance builds its own dictionary,
/// and key lookups are case-sensitive.
/// </summary>
public class CountryCodesDefinitions
{
    /// <summary>
    /// The dictionary holds the name of the country as its key, so they can be found uniquely, and their value holds the country code in the form of a number which can later be combined with a leading '+'.
    /// </summary>
    public Dictionary<string, int> countryCodes = new()
    {
        //Europe
        { "UK", 44 },
        { "Germany", 49 },
        { "France", 33 },
        { "Italy", 39 },
        { "Spain", 34 },
        { "Netherlands", 31 },
        { "Belgium", 32 },
        { "Switzerland", 41 },
        { "Austria", 43 },
        { "Sweden", 46 },
        { "Norway", 47 },
        { "Denmark", 45 },
        { "Finland", 358 },
        { "Ireland", 353 },
        { "Portugal", 351 },
        { "Greece", 30 },
        { "Poland", 48 },
        { "Czech Republic", 420 },
        { "Hungary", 36 },
        { "Romania", 40 },
        { "Bulgaria", 359 },
        { "Croatia", 385 },
        { "Slovakia", 421 },
        { "Slovenia", 386 },
        { "Serbia", 381 },
        { "Bosnia", 387 },
        { "Albania", 355 },
        { "Macedonia", 389 },
        { "Turkey", 90 },
        { "Russia", 7 },
        { "Ukraine", 380 },
        { "Belarus", 375 },
        { "Lithuania", 370 },
        { "Latvia", 371 },
        { "Estonia", 372 },
        
        //Middle East
        { "Israel", 972 },
        { "UAE", 971 },
        { "Saudi Arabia", 966 },
        { "Qatar", 974 },
        { "Egypt", 20 },
        
        //Asia
        { "India", 91 },
        { "Pakistan", 92 },
        { "China", 86 },
        
        //Other
        { "South Africa", 27 },
        { "Australia", 61 },
        { "Canada", 1 },
        { "USA", 1 }
    };
}
