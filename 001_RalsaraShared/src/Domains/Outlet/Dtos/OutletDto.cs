/*
 * Carries an outlet's settings, address, opening times and deals, and answers questions about when
 * it is open using the local clock. The open-now checks share one order: disabled ordering wins,
 * then the always-open flag, then OutletOpenTimeHelper against the current local time of day and
 * weekday. The display helpers read the OpenTimes entries for today's weekday and build hour
 * strings in which a closing time of 00:00 reads as Midnight. Most of these helpers expect
 * OpenTimes to be set, and GetFormattedOpenTimes also re-sorts the stored list.
 */
using System.Text.Json.Serialization;
using Ralsara.Shared.Helpers;

namespace Ralsara.Shared.Domains.Outlet.Dtos;

public class OutletDto
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
    public string? FriendlyId { get; set; }
    public string? IanaTimeZoneName { get; set; }
    public string? Email { get; set; }
    public string? Phone { get; set; }
    public string? OwnerName { get; set; }
    public bool IsAlwaysOpen { get; set; }
    public int PreparationTime { get; set; }
    public int DeliveryTime { get; set; }
    public string? OrderCCEmail { get; set; }
    public bool OrderingEnabled { get; set; }
    public bool DeliveryEnabled { get; set; }
    public bool CollectionEnabled { get; set; }
    public bool AcceptsCash { get; set; }
    public bool AcceptsCard { get; set; }
    public bool EnableGuestCheckout { get; set; }
    public bool EnableCashPaymentsForGuestCheckout { get; set; }
    public decimal ServiceChargeToCustomer { get; set; }
    public int ServiceChargeToCustomerTypeId { get; set; }
    public string? StripeConnectedAccountId { get; set; }
    public OutletAddressDto? Address { get; set; }
    public List<OutletOpenTimeDto>? OpenTimes { get; set; }
    public List<DealDto>? Deals { get; set; }

    /// <summary>
    /// Not serialized, so it only holds a value set on this instance after loading.
    /// </summary>
    [JsonIgnore]
    public double? Distance { get; set; }
    public bool IsOpenNow()
    {
        if (!OrderingEnabled)
            return false;
        
        if (IsAlwaysOpen)
            return true;
        
        return OutletOpenTimeHelper.IsOpen(OpenTimes, DateTimeOffset.Now.ToLocalTime().TimeOfDay, DateTimeOffset.Now.ToLocalTime().DayOfWeek);
    }

    public bool IsOpenForDeliveryNow()
    {
        if (!OrderingEnabled)
            return false;
        
        if (IsAlwaysOpen)
            return true;
        
        return OutletOpenTimeHelper.IsOpenForDelivery(OpenTimes, DateTimeOffset.Now.ToLocalTime().TimeOfDay, DateTimeOffset.Now.ToLocalTime().DayOfWeek);
    }

    public bool IsOpenForCollectionNow()
    {
        if (!OrderingEnabled)
            return false;
        
        if (IsAlwaysOpen)
            return true;
        
        return OutletOpenTimeHelper.IsOpenForCollection(OpenTimes, DateTimeOffset.Now.ToLocalTime().TimeOfDay, DateTimeOffset.Now.ToLocalTime().DayOfWeek);
    }

    /// <summary>
    /// True if the outlet is open now or has any OpenTimes entry for today's weekday, even one
    /// whose hours have already passed.
    /// </summary>
    public bool IsOpenSometimeToday()
    {
        if (IsOpenNow())
            return true;

        if (!OrderingEnabled)
            return false;
        
        if (IsAlwaysOpen)
            return true;

        // OpenTimes must not be null here, as the null-forgiving operator only silences the
        // compiler warning.
        if (OpenTimes!.Count(q => q.Day == DateTimeOffset.Now.ToLocalTime().DayOfWeek) == 0)
            return false;
        
        return true;
    }

    public List<(string title, string value)> GetFormattedOpenTimes()
    {
        List<(string title, string value)> times = new();
        if(OpenTimes == null)
            return times;

        // Replaces the stored list with one sorted by weekday, Sunday first since DayOfWeek starts
        // at Sunday, so both the result and later reads of OpenTimes follow that order.
        OpenTimes = OpenTimes.OrderBy(day => day.Day).ToList();
        
        foreach (var day in OpenTimes)
        {
            times.Add(new (day.Day.ToString(), $"{day.OpeningTime.Hours:00}:{day.OpeningTime.Minutes:00}  -  {day.ClosingTime.Hours:00}:{day.ClosingTime.Minutes:00}" ));
        }
        
        return times;
    }

    /// <summary>
    /// Uses only the first entry for today; a missing entry gives Closed Today before the ordering
    /// flag is checked.
    /// </summary>
    public string GetClosingTime()
    {
        OutletOpenTimeDto? open = OpenTimes!.FirstOrDefault(q=>q.Day==DateTimeOffset.Now.DayOfWeek);
        if(open==null){
            return "Closed Today";        
        }

        if(!OrderingEnabled){
            return "Ordering is currently disabled by the restaurant";
        }

        var closingTime = $"{open.ClosingTime.Hours:00}:{open.ClosingTime.Minutes:00}";
        var openingTime = $"{open.OpeningTime.Hours:00}:{open.OpeningTime.Minutes:00}";
        
        // For example opening at 18:00 for 360 minutes gives a ClosingTime of exactly one day,
        // whose Hours is 0, so this reads Open from 18:00 to Midnight.
        if (closingTime == "00:00" || closingTime == "12:00AM" || closingTime == "12:00 AM")
            return $"Open from {openingTime} to Midnight";
        else
            return $"Open from {openingTime} to {closingTime}";
    }
    
    /// <summary>
    /// Unlike GetClosingTime, returns one line per entry for today, so split shifts each get their
    /// own line.
    /// </summary>
    public List<string> GetTodaysHoursStrings()
    {
        List<OutletOpenTimeDto> openToday = OpenTimes!.Where(q=>q.Day==DateTimeOffset.Now.DayOfWeek).ToList();

        var hourStrings = new List<string>();

        if(openToday.Count==0){
            hourStrings.Add("Closed Today");   
            return hourStrings;     
        }

        if(!OrderingEnabled){
            hourStrings.Add("Ordering is currently disabled by the restaurant");   
            return hourStrings;     
        }
        foreach (var open in openToday)
        {
            string hours = "";
            var closingTime = $"{open.ClosingTime.Hours:00}:{open.ClosingTime.Minutes:00}";
            var openingTime = $"{open.OpeningTime.Hours:00}:{open.OpeningTime.Minutes:00}";
            
            if (closingTime == "00:00" || closingTime == "12:00AM" || closingTime == "12:00 AM")
                hours += $"{openingTime} to Midnight";
            else
                hours += $"{openingTime} to {closingTime}";
            
            hourStrings.Add(hours);
        }

        return hourStrings;
    }
}
