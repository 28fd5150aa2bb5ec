/*
 * Backs a modal where the user picks options for one product before it is passed on. Open resets
 * state, takes copies of the product's option groups and any meal-or-size groups into two lists,
 * builds a new SelectedProductDto with its base price and name, and shows the modal. Each toggle
 * or quantity change updates option state in those lists, rebuilds the flat SelectedOptions list
 * and recomputes the total. Ok checks both group trees down to five levels and marks the groups
 * that fail. Only if every check passes does it give SelectedProduct to Submit, and then Cancel
 * hides and clears the dialog.
 */
using Ralsara.Shared.Domains.Menu.Dtos;
using Ralsara.Shared.Domains.Order.Dtos;
using Ralsara.Shared.Utils;
using Ralsara.Shared.Utils.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Ralsara.Client.Vendor.Library.Utils.Dev;


namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Order.Dialogs;

public class DlgProductOptionSelectorVM : ModalVMBase
{
    internal ErrorBoundary ErrorBoundary { get; set; }

    /// <summary>
    /// The reset runs before the base initialisation, so the lists and SelectedProduct are non-null
    /// on the first render, before Open has ever been called.
    /// </summary>
    protected override void OnInitialized()
    {
        ResetData();
        base.OnInitialized();
    }


    /// <summary>
    /// The fields from here to SelectedProduct are filled by Open and replaced by ResetData. The
    /// two group lists are the copies that the selection handlers change.
    /// </summary>
    internal string ProductDescription { get; set; }
    internal string ProductAllergenText { get; set; }
    internal List<OptionGroupDto> ProductOptionGroups { get; set; }
    internal List<OptionGroupDto> MosOptionGroups { get; set; }
    internal SelectedProductDto SelectedProduct { get; set; }

    /// <summary>
    /// SelectedProduct gets a new instance here instead of being cleared. An object already given
    /// to Submit is therefore left untouched by a later reset.
    /// </summary>
    private void ResetData()
    {
        ProductDescription = string.Empty;
        ProductAllergenText = string.Empty;
        ProductOptionGroups = new();
        MosOptionGroups = new();
        SelectedProduct = new();
        ErrorLabel = "";
    }

    public Result Open(
        CategoryDto category,
        ProductDto product,
        List<OptionGroupDto> productOptionGroups = null,
        MealOrSizeGroupDto mealOrSizeGroup = null
        )
    {
        // The reset runs first, so a failed Open leaves the dialog empty and does not show the
        // modal.
        this.ResetData();

        if (product == null)
        {
            return Result.Fail("Product is not initialized!");
        }

        // This clears any error the ErrorBoundary caught during an earlier use of the dialog, so
        // the new content can render.
        ErrorBoundary.Recover();

        this.ProductDescription = product.Description;
        this.ProductAllergenText = product.GetProductAllergenText();

        if (productOptionGroups != null)
        {
            // The dialog edits IsSelected, Quantity and OptionQuantityIssue only on the Data
            // returned here. If the clone fails, Open returns before the modal opens.
            var clone = Json.Clone(productOptionGroups);

            if (!clone.IsSuccess())
            {
                return Result.Fail("Option Groups couldn't be collected!");
            }

            this.ProductOptionGroups = clone.Data;
        }

        if (mealOrSizeGroup != null)
        {
            var clone = Json.Clone(mealOrSizeGroup.OptionGroups);

            if (!clone.IsSuccess())
            {
                return Result.Fail("Meal or Size Group couldn't be collected!");
            }

            this.MosOptionGroups = clone.Data;
        }

        // Selected Product 
        this.SelectedProduct = new();
        // Each Open creates a new Guid, so the same product added twice gives two distinct
        // selected entries.
        this.SelectedProduct.Id = Guid.NewGuid();
        this.SelectedProduct.ProductId = product.Id;
        this.SelectedProduct.ImageId = product.ImageId;
        this.SelectedProduct.Quantity = 1;
        // A meal or size adds its group price to the product price. For example, a 5.00 product
        // with a 2.50 meal group gives 7.50, and with no group it gives 5.00.
        this.SelectedProduct.BasePrice = product.Price + (mealOrSizeGroup != null ? mealOrSizeGroup.Price : 0);
        this.SelectedProduct.AvailableForCollection = product.AvailableForCollection;
        this.SelectedProduct.AvailableForDelivery = product.AvailableForDelivery;
        // The name gets the group name appended. For example, "Burger" with group "Meal" becomes
        // "Burger Meal".
        this.SelectedProduct.Name = mealOrSizeGroup == null ? product.Name : $"{product.Name} {mealOrSizeGroup.Name}";
        this.SelectedProduct.Plu = product.Plu;
        this.SelectedProduct.CategoryName = category.Name;
        this.SelectedProduct.CategoryOrderNumber = category.DisplayOrder;
        // The total is computed here with no options selected. OptionToggled and
        // OptionQuantityChanged compute it again after every change.
        this.SelectedProduct.SetTotalPrice();
        this.SelectedProduct.IsBogof = product.IsBogof;

        this.JS.ModalOpen(this.Id);
        this.StateHasChanged();

        return Result.Ok();
    }

    /// <summary>
    /// Hide is requested first, and the data is cleared only after a 200 ms delay. The dialog
    /// content stays populated during that time.
    /// </summary>
    internal async void Cancel()
    {
        this.JS.ModalHide(this.Id);

        await Task.Delay(200);
        this.ResetData();

        this.StateHasChanged();
    }


    internal void Ok()
    {
        // The check also sets OptionQuantityIssue on every group, so the view can mark the groups
        // that failed next to this label.
        if (!this.CheckRequiredOptionsHaveBeenSelected())
        {
            this.ErrorLabel = "Please select all required options";
            return;
        }

        // Submit gets the current SelectedProduct instance. The Cancel that follows swaps in a new
        // instance and does not clear the one handed over.
        this.Submit?.Invoke(this.SelectedProduct);
        this.Cancel();
    }

    public Action<SelectedProductDto> Submit { get; set; }

    /// <summary>
    /// Both lists are always verified and highlighted, with no short-circuit, so issues in both
    /// trees get flagged. An empty or null list counts as valid.
    /// </summary>
    private bool CheckRequiredOptionsHaveBeenSelected()
    {
        bool productOptionGroupsValid = true;
        bool mealOrSizeOptionGroupsValid = true;

        if (this.ProductOptionGroups?.Count > 0)
        {
            productOptionGroupsValid = this.VerifyOptionGroup(this.ProductOptionGroups);
            HighlightOptionGroupOptionQuantityIssues(this.ProductOptionGroups);  
        }

        if (this.MosOptionGroups?.Count > 0)
        {
            mealOrSizeOptionGroupsValid = this.VerifyOptionGroup(this.MosOptionGroups);
            HighlightOptionGroupOptionQuantityIssues(this.MosOptionGroups);
        }

        return productOptionGroupsValid && mealOrSizeOptionGroupsValid;
    }


    /// <summary>
    /// The rules work like this. A required group must have exactly NumberOfOptionsToSelect as its
    /// selected quantity count: if it must have 2 and has 1, it fails. An optional group with a
    /// limit above zero may not go over that limit, and a limit of 0 means no cap. Only the
    /// children of selected options are checked. A null list, including a selected option's null
    /// ChildOptionGroups, fails, as does any level deeper than five. The first failure returns
    /// false.
    /// </summary>
    private bool VerifyOptionGroup(List<OptionGroupDto> optionGroups, int level = 1)
    {
        if (level > 5)
        {
            return false;
        }

        if (optionGroups == null)
        {
            return false;
        }

        foreach (var optionGroup in optionGroups)
        {
            // OptionsRequired = OptionQty = selQty
            if (optionGroup.OptionSelectionRequired)
            {
                int numberOfOptionsToSelect = optionGroup.NumberOfOptionsToSelect;
                int selectedOptionQuantityCount = optionGroup.GetSelectedOptionQuantityCount();

                if (numberOfOptionsToSelect != selectedOptionQuantityCount)
                {
                    return false;
                }
            }
            else
            {
                if (optionGroup.NumberOfOptionsToSelect > 0)
                {
                    if (optionGroup.GetSelectedOptionQuantityCount() > optionGroup.NumberOfOptionsToSelect)
                    {
                        return false;
                    }
                }
            }

            foreach (var option in optionGroup.Options)
            {
                if (option.IsSelected)
                {
                    bool valid = this.VerifyOptionGroup(option.ChildOptionGroups, level + 1);

                    if (!valid)
                    {
                        return false;
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// These rules match VerifyOptionGroup, but each group's flag is reset and then set on its own,
    /// and every group is visited instead of stopping at the first failure. Levels deeper than five
    /// are skipped without a flag.
    /// </summary>
    private void HighlightOptionGroupOptionQuantityIssues(List<OptionGroupDto> optionGroups, int level = 1)
    {
        if (level > 5)
        {
            return;
        }

        if (optionGroups == null)
        {
            return;
        }

        foreach (var optionGroup in optionGroups)
        {
            optionGroup.OptionQuantityIssue = false;

            // OptionsRequired = OptionQty = selQty
            if (optionGroup.OptionSelectionRequired)
            {
                int numberOfOptionsToSelect = optionGroup.NumberOfOptionsToSelect;
                int selectedOptionQuantityCount = optionGroup.GetSelectedOptionQuantityCount();

                if (numberOfOptionsToSelect != selectedOptionQuantityCount)
                {
                    optionGroup.OptionQuantityIssue = true;
                }
            }
            else
            {
                if (optionGroup.NumberOfOptionsToSelect > 0)
                {
                    if (optionGroup.GetSelectedOptionQuantityCount() > optionGroup.NumberOfOptionsToSelect)
                    {
                        optionGroup.OptionQuantityIssue = true;
                    }
                }
            }

            foreach (var option in optionGroup.Options)
            {
                if (option.IsSelected)
                {
                    this.HighlightOptionGroupOptionQuantityIssues(option.ChildOptionGroups, level + 1);
                }
            }
        }
    }

    /// <summary>
    /// The mode depends on NumberOfOptionsToSelect. With 0, an option toggles freely. With 1, it
    /// acts like a radio group: everything is cleared, and the clicked option is selected again
    /// only when isSelected is true, so unticking leaves nothing selected. Above 1, an option
    /// toggles freely, and going over the limit is caught later by Ok. A negative value changes
    /// nothing, but the selections and price are still rebuilt.
    /// </summary>
    internal void OptionToggled(OptionGroupDto optionGroup, OptionDto option, bool isSelected)
    {
        if (optionGroup.NumberOfOptionsToSelect == 0)
        {
            optionGroup.SetSelection(option, isSelected);
        }
        else if (optionGroup.NumberOfOptionsToSelect == 1)
        {
            // UNselect all
            foreach (var opt in optionGroup.Options)
            {
                optionGroup.SetSelection(opt, false);
            }

            if (isSelected)
            {
                optionGroup.SetSelection(option, true);
            }
        }
        else if (optionGroup.NumberOfOptionsToSelect > 1)
        {
            optionGroup.SetSelection(option, isSelected);
        }

        this.UpdateSelectedOptions();
        this.SelectedProduct.SetTotalPrice();
        this.StateHasChanged();
    }

    internal void OptionQuantityChanged(OptionGroupDto optionGroup, OptionDto option, int quantity)
    {
        // Only increases are checked against CanAddOption. For example, going from 1 to 2 in a
        // full group is ignored, while going from 2 to 1 is always accepted.
        if (quantity < 0)
        {
            return; // Optionn Qty cannot be negative!
        }

        // Quantity Rules - Selected Qty cannot exceed the max number of Options
        if (quantity > option.Quantity && !optionGroup.CanAddOption())
        {
            return; // current qty is more than the limit, i.e. we cannot add any more!
        }

        option.Quantity = quantity;

        this.UpdateSelectedOptions();
        this.SelectedProduct.SetTotalPrice();
        this.StateHasChanged();
    }


    /// <summary>
    /// The flat list is rebuilt from scratch after every change, so it always mirrors the current
    /// tree state. Each rebuild also gives every entry a new Id.
    /// </summary>
    private void UpdateSelectedOptions()
    {
        this.SelectedProduct.SelectedOptions.Clear();

        if (this.ProductOptionGroups != null)
        {
            this.GetSelectedOptions(this.ProductOptionGroups);
        }

        if (this.MosOptionGroups != null)
        {
            this.GetSelectedOptions(this.MosOptionGroups);
        }
    }


    /// <summary>
    /// The tree is flattened depth-first, with each parent entry added before its children. An
    /// option counts only if it is both selected and has a quantity of at least 1, and only such
    /// options have their child groups walked. Levels deeper than five are dropped.
    /// </summary>
    private void GetSelectedOptions(List<OptionGroupDto> optionGroups, int level = 1)
    {
        if (level > 5)
        {
            return;
        }

        if (optionGroups == null)
        {
            return;
        }

        foreach (var optionGroup in optionGroups)
        {
            foreach (var option in optionGroup.Options)
            {
                if (option.IsSelected && option.Quantity >= 1)
                {
                    var selectedOption = new SelectedOptionDto()
                    {
                        Id = Guid.NewGuid(),
                        Name = option.Name,
                        Price = option.Price,
                        Plu = option.Plu,
                        OptionGroupName = optionGroup.Name,
                        Quantity = option.Quantity,
                    };

                    // The option's price and quantity are copied separately here. The pricing
                    // method on SelectedProduct combines them.
                    this.SelectedProduct.SelectedOptions.Add(selectedOption);

                    // check child options if any are selected...
                    this.GetSelectedOptions(option.ChildOptionGroups, level + 1);
                }
            }
        }
    }

    /// <summary>
    /// Ok sets this when validation fails. ResetData clears it, so it empties on every Open and
    /// Cancel.
    /// </summary>
    internal string ErrorLabel { get; set; }
}
