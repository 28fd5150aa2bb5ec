using Ralsara.Shared.Domains.Menu.Dtos;
using Ralsara.Shared.Helpers.Classes;
using Ralsara.Shared.Utils;
using Ralsara.Shared.VendorApp.Domains.PageQueries;

namespace Ralsara.Shared.VendorApp.Utils.DtoConvertes;

public static class MenuConverter
{
  public static MenuDto? FromOrderPageGetResponse(OrderPageGetResponse r)
  {
    if (r?.Menu == null)
    {
      return null;
    }

    try
    {
      // options.ChildOptionGroups
      foreach (var gp in r.OptionGroups)
      {
        foreach (var option in gp.Options)
        {
          var oogIds = r.OptionOptionGroupMappings.Where(q => q.Left == option.Id).Select(q => q.Right).ToList();
          var el = Json.Clone<List<OptionGroupDto>>(
            r.OptionGroups.Where(q => oogIds.Contains(q.Id)).ToList()
          );
          if (el.IsSuccess())
            option.ChildOptionGroups = el.Data;
          else
            option.ChildOptionGroups = [];
        }
      }

      foreach (var mealOrSizeGroup in r.MealOrSizeGroups)
      {
        var optionGroupIds = r.MealOrSizeGroupOptionGroupMappings.Where(q => q.Left == mealOrSizeGroup.Id)
          .Select(q => q.Right).ToList();
        var ep = Json.Clone<List<OptionGroupDto>>(
          r.OptionGroups.Where(q => optionGroupIds.Contains(q.Id)).ToList()
        );
        if (ep.IsSuccess())
          mealOrSizeGroup.OptionGroups = ep.Data;
        else
          mealOrSizeGroup.OptionGroups = [];
      }

      // categories.product.optionGroup
      foreach (var category in r.Menu.Categories)
      {
        foreach (var product in category.Products)
        {
          // product.OptionGroups
          var optionGroupIds = r.ProductOptionGroupMappings.Where(q => q.Left == product.Id).Select(q => q.Right)
            .ToList();
          var eu = r.OptionGroups.Where(q => optionGroupIds.Contains(q.Id)).ToList();
          foreach (var optionGroup in eu)
          {
            var mapping = r.ProductOptionGroupMappings.FirstOrDefault(q =>
              q.Left == product.Id && q.Right == optionGroup.Id);
            if (mapping != null)
              optionGroup.Index = mapping.Index;
            else
              optionGroup.Index = 0;
          }

          var ev = Json.Clone<List<OptionGroupDto>>(eu);
          if (ev.IsSuccess())
            product.OptionGroups = ev.Data;
          else
            product.OptionGroups = [];

          // product.MealOrSizeGroups
          var mealOrSizeGroupIds = r.ProductMealOrSizeGroupMappings.Where(q => q.Left == product.Id).Select(q => q.Right)
            .ToList();
          var ew = Json.Clone<List<MealOrSizeGroupDto>>(
            r.MealOrSizeGroups.Where(q => mealOrSizeGroupIds.Contains(q.Id)).ToList()
          );
          if (ew.IsSuccess())
            product.MealOrSizeGroups = ew.Data;
          else
            product.MealOrSizeGroups = [];
        }
      }

      // order sorting
      r.Menu.Categories = r.Menu.Categories.OrderBy(q => q.DisplayOrder).ToList();
      foreach (var category in r.Menu.Categories)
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
              option.ChildOptionGroups = option.ChildOptionGroups.ToList();
            }
          }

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

      return r.Menu;
    }
    catch (Exception ex)
    {
      Console.WriteLine((object?)ex);
      return null;
    }
  }
}
