/*
 * Builds a nested menu tree from the flat order-page response by matching Left/Right id mappings.
 * It attaches option groups to options, to meal-or-size groups and to products, passes each
 * selected list through Json.Clone, and then sorts every level. The steps run in a fixed order,
 * because groups picked later already carry the children set earlier. A missing menu or any thrown
 * exception yields null.
 */
using Ralsara.Shared.Domains.Menu.Dtos;
using Ralsara.Shared.Helpers.Classes;
using Ralsara.Shared.Utils;
using Ralsara.Shared.VendorApp.Domains.PageQueries;

namespace Ralsara.Shared.VendorApp.Utils.DtoConvertes;

public static class MenuConverter
{
  /// <summary>
  /// Works on the response's own objects in place and returns the same Menu instance rather than
  /// building a new one.
  /// </summary>
  public static MenuDto? FromOrderPageGetResponse(OrderPageGetResponse response)
  {
    if (response?.Menu == null)
    {
      return null;
    }

    try
    {
      // options.ChildOptionGroups
      foreach (var optionGroup in response.OptionGroups)
      {
        foreach (var option in optionGroup.Options)
        {
          // Each mapping's Left is the owning option's Id and its Right is a child group's Id; for
          // example, rows (O1,G2) and (O1,G5) give option O1 the groups G2 and G5.
          var childOptionGroupIds = response.OptionOptionGroupMappings.Where(q => q.Left == option.Id).Select(q => q.Right).ToList();
          var childOptionGroupsClone = Json.Clone<List<OptionGroupDto>>(
            response.OptionGroups.Where(q => childOptionGroupIds.Contains(q.Id)).ToList()
          );
          // A failed clone leaves an empty list, never null, so the sorting loops below can
          // enumerate it.
          if (childOptionGroupsClone.IsSuccess())
            option.ChildOptionGroups = childOptionGroupsClone.Data;
          else
            option.ChildOptionGroups = [];
        }
      }

      // Runs after the option pass, so the option groups selected here already hold their child
      // groups.
      foreach (var mealOrSizeGroup in response.MealOrSizeGroups)
      {
        var optionGroupIds = response.MealOrSizeGroupOptionGroupMappings.Where(q => q.Left == mealOrSizeGroup.Id)
          .Select(q => q.Right).ToList();
        var optionGroupsClone = Json.Clone<List<OptionGroupDto>>(
          response.OptionGroups.Where(q => optionGroupIds.Contains(q.Id)).ToList()
        );
        if (optionGroupsClone.IsSuccess())
          mealOrSizeGroup.OptionGroups = optionGroupsClone.Data;
        else
          mealOrSizeGroup.OptionGroups = [];
      }

      // categories.product.optionGroup
      foreach (var category in response.Menu.Categories)
      {
        foreach (var product in category.Products)
        {
          // product.OptionGroups
          var optionGroupIds = response.ProductOptionGroupMappings.Where(q => q.Left == product.Id).Select(q => q.Right)
            .ToList();
          var productOptionGroups = response.OptionGroups.Where(q => optionGroupIds.Contains(q.Id)).ToList();
          // Index is written onto the shared group before cloning, so the clone keeps this
          // product's position from its own mapping row while the next product overwrites the
          // original.
          foreach (var optionGroup in productOptionGroups)
          {
            var mapping = response.ProductOptionGroupMappings.FirstOrDefault(q =>
              q.Left == product.Id && q.Right == optionGroup.Id);
            if (mapping != null)
              optionGroup.Index = mapping.Index;
            else
              optionGroup.Index = 0;
          }

          var optionGroupsClone = Json.Clone<List<OptionGroupDto>>(productOptionGroups);
          if (optionGroupsClone.IsSuccess())
            product.OptionGroups = optionGroupsClone.Data;
          else
            product.OptionGroups = [];

          // product.MealOrSizeGroups
          var mealOrSizeGroupIds = response.ProductMealOrSizeGroupMappings.Where(q => q.Left == product.Id).Select(q => q.Right)
            .ToList();
          var mealOrSizeGroupsClone = Json.Clone<List<MealOrSizeGroupDto>>(
            response.MealOrSizeGroups.Where(q => mealOrSizeGroupIds.Contains(q.Id)).ToList()
          );
          if (mealOrSizeGroupsClone.IsSuccess())
            product.MealOrSizeGroups = mealOrSizeGroupsClone.Data;
          else
            product.MealOrSizeGroups = [];
        }
      }

      // order sorting
      response.Menu.Categories = response.Menu.Categories.OrderBy(q => q.DisplayOrder).ToList();
      foreach (var category in response.Menu.Categories)
      {
        category.Products = category.Products.OrderBy(q => q.ProductNumber).ToList();
        foreach (var product in category.Products)
        {
          product.OptionGroups = product.OptionGroups.OrderBy(q => q.Index).ToList();
          foreach (var optionGroup in product.OptionGroups)
          {
            optionGroup.Options = optionGroup.Options.OrderBy(q => q.Index).ToList();
            foreach (var option in optionGroup.Options)
            {
              // Child option groups are only copied into a new list, not reordered.
              option.ChildOptionGroups = option.ChildOptionGroups.ToList();
            }
          }

          // Meal-or-size groups and everything under them sort by Name, unlike product option
          // groups and their options, which sort by Index.
          product.MealOrSizeGroups = product.MealOrSizeGroups.OrderBy(q => q.Name).ToList();
          foreach (var mealOrSizeGroup in product.MealOrSizeGroups)
          {
            mealOrSizeGroup.OptionGroups = mealOrSizeGroup.OptionGroups.OrderBy(q => q.Name).ToList();
            foreach (var optionGroup in mealOrSizeGroup.OptionGroups)
            {
              optionGroup.Options = optionGroup.Options.OrderBy(q => q.Name).ToList();
            }
          }
        }
      }

      return response.Menu;
    }
    catch (Exception ex)
    {
      // Errors are written to the console and returned as null, the same result as a missing menu.
      Console.WriteLine(ex);
      return null;
    }
  }
}
