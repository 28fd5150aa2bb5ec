/*
 * Carries menus with a list of restaurant strings; without attributes, keys follow the
 * serializer's naming policy.
 */
using Ralsara.Shared.Services.ThreeSPOS.Models;

namespace Ralsara.Shared.Services.ThreeSPOS.Requests;
public class ThreeSposReceiveMenuRequest
{
  public List<ThreeSposMenu> Menus { get; set; }
  public List<string> Restaurants { get; set; }
}
