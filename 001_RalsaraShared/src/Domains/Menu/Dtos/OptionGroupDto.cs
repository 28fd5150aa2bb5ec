using System.Text.Json.Serialization;

namespace Ralsara.Shared.Domains.Menu.Dtos;

public class OptionGroupDto
{
    public OptionGroupDto()
    {
        Options = new();
    }

    [JsonPropertyName("id")]
    public Guid Id { get; set; }
    [JsonPropertyName("nm")]
    public string Name { get; set; }
    [JsonPropertyName("noos")]
    public int NumberOfOptionsToSelect { get; set; }
    [JsonPropertyName("am")]
    public bool AllowMultiple { get; set; }
    [JsonPropertyName("osr")]
    public bool OptionSelectionRequired { get; set; }

    /// <summary>
    /// This property indicates that the selection of options is not valid
    /// </summary>
    [JsonIgnore]
    public bool OptionQuantityIssue { get; set; }
    [JsonPropertyName("os")]
    public List<OptionDto> Options { get; set; }


    /// <summary>
    /// Used purely for sorting in products
    /// </summary>
    public int Index { get; set; }

    public void SetSelection(OptionDto option, bool isSelected)
    {
        option.SetSelection(isSelected);
        // Any change to the selection clears the quantity warning; validation must set it again if
        // the selection is still invalid.
        OptionQuantityIssue = false;
    }

    /// <summary>
    /// Returns true if the MAX number of options has been reached.
    /// </summary>
    /// <returns></returns>
    public bool MaxSelectedOptionsReached(OptionDto targetOption)
    {
        //if target option is already selected then we are deselecting
        if (targetOption.IsSelected)
        {
            return false;
        }

        // Groups with a limit of 0 or 1 never report the max as reached here; e.g. limit 3 with
        // quantities 2 and 1 does.
        if (NumberOfOptionsToSelect > 1)
        {
            //if qty selected and reached max then show that the MAX has been reached
            if (GetSelectedOptionQuantityCount() >= NumberOfOptionsToSelect)
            {
                return true;
            }
        }

        return false;
    }

    public bool CanAddOption()
    {
        // Zero means no limit on selections.
        if (NumberOfOptionsToSelect == 0)
        {
            return true;
        }

        var selectedCount = GetSelectedOptionQuantityCount();

        // Counts quantities, not options: one option with Quantity 2 uses two of the slots.
        if (selectedCount >= NumberOfOptionsToSelect)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the total quantity of all selected options.
    /// </summary>
    /// <returns></returns>
    public int GetSelectedOptionQuantityCount()
    {
        var count = 0;
        foreach (var option in Options)
        {
            // Unselected options are ignored even if their Quantity is non-zero.
            if (option.IsSelected)
            {
                count += option.Quantity;
            }
        }

        return count;
    }
}

public class OptionGroupDtoCore
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
