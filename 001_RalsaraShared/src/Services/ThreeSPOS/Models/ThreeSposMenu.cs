namespace Ralsara.Shared.Services.ThreeSPOS.Models;

// The 3S POS menu models that ThreeSposItem, ThreeSposAvailability and the push menu request name; nothing in this app reads their fields.
public class ThreeSposMenu { }
/// <summary>
/// Has no members, so serializing one yields an empty object.
/// </summary>
public class ThreeSposModifier { }
public class ThreeSposAvailableTime { }
