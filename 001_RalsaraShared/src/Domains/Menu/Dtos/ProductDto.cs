/*
 * Describes a menu product for JSON transfer: its prices, availability flags, fourteen allergen
 * flags, nested option groups, meal-or-size groups and discount texts. Most properties carry short
 * JsonPropertyName strings, so the wire format depends on those strings and not on the C# names.
 * HasProductDiscountText and GetProductAllergenText derive display values from the stored fields
 * and do not change them. ProductDtoCore keeps only Id and Name.
 */
using System.Text.Json.Serialization;

namespace Ralsara.Shared.Domains.Menu.Dtos;

public class ProductDto
{
    /// <summary>
    /// All three lists start empty, so code that reads them right after construction does not meet
    /// null.
    /// </summary>
    public ProductDto()
    {
        OptionGroups = new();
        MealOrSizeGroups = new();
        ProductDiscountTexts = new();
    }

    /// <summary>
    /// The JSON name strings are the wire contract. Renaming a C# property keeps the payload the
    /// same, but editing a string breaks matching on the other side.
    /// </summary>
    [JsonPropertyName("id")]
    public Guid Id { get; set; }
    [JsonPropertyName("nm")]
    public string Name { get; set; }
    [JsonPropertyName("dsc")]
    public string Description { get; set; }
    [JsonPropertyName("fdsc")]
    public string FrontDescription { get; set; }
    [JsonPropertyName("pr")]
    public decimal Price { get; set; }
    [JsonPropertyName("dpr")]
    public decimal DiscountPrice { get; set; }
    [JsonPropertyName("kcal")]
    public string Kcal { get; set; }
    [JsonPropertyName("pno")]
    public int ProductNumber { get; set; }
    [JsonPropertyName("cav")]
    public bool CurrentlyAvailable { get; set; }
    [JsonPropertyName("avc")]
    public bool AvailableForCollection { get; set; }
    [JsonPropertyName("avd")]
    public bool AvailableForDelivery { get; set; }

    [JsonPropertyName("imgid")]
    public Guid? ImageId { get; set; }
    /// <summary>
    /// This is the only property declared nullable, together with the nullable ImageId.
    /// </summary>
    [JsonPropertyName("imgur")]
    public string? ImageUrl { get; set; }

    [JsonPropertyName("cnut")]
    public bool ContainsNuts { get; set; }
    [JsonPropertyName("ccelery")]
    public bool ContainsCelery { get; set; }
    [JsonPropertyName("cgluten")]
    public bool ContainsGluten { get; set; }
    [JsonPropertyName("ccrustacean")]
    public bool ContainsCrustaceans { get; set; }
    [JsonPropertyName("cegg")]
    public bool ContainsEggs { get; set; }
    [JsonPropertyName("cfish")]
    public bool ContainsFish { get; set; }
    [JsonPropertyName("clupin")]
    public bool ContainsLupin { get; set; }
    [JsonPropertyName("cmilk")]
    public bool ContainsMilk { get; set; }
    [JsonPropertyName("cmollusc")]
    public bool ContainsMolluscs { get; set; }
    [JsonPropertyName("cmustard")]
    public bool ContainsMustard { get; set; }
    [JsonPropertyName("cpeanut")]
    public bool ContainsPeanuts { get; set; }
    [JsonPropertyName("csesame")]
    public bool ContainsSesame { get; set; }
    [JsonPropertyName("csoybean")]
    public bool ContainsSoybean { get; set; }
    [JsonPropertyName("csulphite")]
    public bool ContainsSulphites { get; set; }

    [JsonPropertyName("ia")]
    public bool IsAlcoholic { get; set; }

    [JsonPropertyName("bs")]
    public bool IsBestSeller { get; set; }
    [JsonPropertyName("ms")]
    public bool IsMealOrSize { get; set; }
    [JsonPropertyName("eoio")]
    public bool IsEnableOnItsOwn { get; set; }

    /// <summary>
    /// Each group keeps its own selection state, so the selection rules are applied per group.
    /// </summary>
    [JsonPropertyName("ogs")]
    public List<OptionGroupDto> OptionGroups { get; set; }
    [JsonPropertyName("mosgs")]
    public List<MealOrSizeGroupDto> MealOrSizeGroups { get; set; }

    [JsonPropertyName("plu")]
    public string Plu { get; set; }

    /// <summary>
    /// These two properties have no JsonPropertyName, so the serializer's naming settings decide
    /// their wire names.
    /// </summary>
    public bool IsBogof { get; set; }
    public List<string> ProductDiscountTexts { get; set; }

    /// <summary>
    /// Not set in the web api, instead checked for in the client application, and added as another property
    /// </summary>
    public bool HasProductDiscountText
    {
        // Returns false for either a null or an empty list. For example, a list holding one text
        // gives true.
        get
        {
            if (ProductDiscountTexts == null)
            {
                return false;
            }
            if (ProductDiscountTexts.Count == 0)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Builds the allergen sentence from the fourteen flags, always in this fixed order, which
    /// differs from the order of the properties. IsAlcoholic is not included.
    /// </summary>
    public string GetProductAllergenText()
    {
        string contains = "";

        if (ContainsCelery)
        {
            contains += "celery, ";
        }
        if (ContainsCrustaceans)
        {
            contains += "crustaceans, ";
        }
        if (ContainsEggs)
        {
            contains += "eggs, ";
        }
        if (ContainsFish)
        {
            contains += "fish, ";
        }
        if (ContainsGluten)
        {
            contains += "gluten, ";
        }
        if (ContainsLupin)
        {
            contains += "lupin, ";
        }
        if (ContainsMilk)
        {
            contains += "milk, ";
        }
        if (ContainsMolluscs)
        {
            contains += "molluscs, ";
        }
        if (ContainsMustard)
        {
            contains += "mustard, ";
        }
        if (ContainsNuts)
        {
            contains += "nuts, ";
        }
        if (ContainsPeanuts)
        {
            contains += "peanuts, ";
        }
        if (ContainsSesame)
        {
            contains += "sesame, ";
        }
        if (ContainsSoybean)
        {
            contains += "soy beans, ";
        }
        if (ContainsSulphites)
        {
            contains += "sulphites, ";
        }

        // When no flag is set, the method returns an empty string and never returns "Contains .".
        if (string.IsNullOrWhiteSpace(contains))
        {
            return string.Empty;
        }

        // Trims the trailing separator. For example, celery and milk build "celery, milk, ", which
        // then becomes "celery, milk" and finally "Contains celery, milk.".
        contains = contains.TrimEnd(' ', ',');
        contains = "Contains " + contains + ".";

        return contains;
    }
}

/// <summary>
/// Reduced form holding only Id and Name, with no JSON name mapping.
/// </summary>
public class ProductDtoCore
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
