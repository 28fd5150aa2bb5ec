/*
 * Models a selectable option whose child option groups nest further options, and keeps selection
 * state that is left out of JSON. Selecting marks only this option with quantity one. Deselecting
 * clears this option and walks down its child groups to clear descendants.
 */
using System.Text.Json.Serialization;

namespace Ralsara.Shared.Domains.Menu.Dtos;

public class OptionDto
{
    [JsonPropertyName("id")] public Guid Id { get; set; }
    [JsonPropertyName("nm")]  public string Name { get; set; }
    [JsonPropertyName("pr")]  public decimal Price { get; set; }
    [JsonPropertyName("plu")]  public string Plu { get; set; }
    [JsonPropertyName("ind")]  public int Index { get; set; }
    [JsonPropertyName("cogs")]  public List<OptionGroupDto> ChildOptionGroups { get; set; } = new();

    /// <summary>
    /// Both are JsonIgnore, so after deserialization they are always false and zero until set.
    /// </summary>
    [JsonIgnore]  public bool IsSelected { get; set; }
    [JsonIgnore]  public int Quantity { get; set; }

    internal void SetSelection(bool isSelected)
    {
        if (isSelected)
            Select();
        else
            Deselect();
    }

    internal void Select()
    {
        IsSelected = true;
        Quantity = 1;
    }

    internal void Deselect()
    {
        Deselect_Recursive(this);
    }

    private void Deselect_Recursive(OptionDto option, int level = 1)
    {
        if (option is null)
            return;

        option.IsSelected = false;
        option.Quantity = 0;

        // The root counts as level one, so options down to level six are cleared and anything
        // nested deeper keeps its selection.
        if (level > 5)
            return;
        
        if (option.ChildOptionGroups is null)
            return;
        
        if (option.ChildOptionGroups.Count == 0)
            return;
        
        foreach (var optionGroup in option.ChildOptionGroups)
            if (optionGroup.Options is not null)
                foreach (var childOption in optionGroup.Options)
                    Deselect_Recursive(childOption, level + 1);
    }
}
