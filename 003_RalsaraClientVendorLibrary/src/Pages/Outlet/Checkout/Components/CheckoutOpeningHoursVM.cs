/*
 * Builds the list of ten-minute pickup or delivery slots a customer can choose at checkout, and
 * turns the chosen slot into the page's expected time. On initialisation the slot list is created
 * and filled from the cascaded page's outlet and order type. Each branch of the fill then selects
 * the earliest slot. Selecting a slot looks it up by Id and writes P.ExpectedAt, or null when no
 * slot matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Ralsara.Client.Vendor.Library.Utils;
using Ralsara.Client.Vendor.Library.Utils.FormClasses;
using Ralsara.Shared.Definitions;
using Blazored.LocalStorage;
using Ralsara.Shared.Helpers;
using Ralsara.Shared.Helpers.Classes;
using CommunityToolkit.Mvvm.Messaging;
using Ralsara.Shared.Domains.Customer.Dtos;
using Ralsara.Shared.Domains;
using Ralsara.Shared.Domains.Outlet.Dtos;

namespace Ralsara.Client.Vendor.Library.Pages.Outlet.Checkout.Components
{
    public class CheckoutOpeningHoursVM : ComponentBase, IDisposable
    {
        [CascadingParameter]
        protected CheckoutPage P { get; set; }

        protected override void OnInitialized()
        {
            // The list must exist before InitOpeningHoursTimeList runs, because that method calls
            // Clear on it first.
            PossibleOpeningHours = new List<TimeSelection>();
            InitOpeningHoursTimeList();
            base.OnInitialized();
        }

        #region PRIVATE METHODS

        #endregion


        #region PUBLIC/INTERNAL METHODS


        #endregion

        #region EVENT HOOKS
        internal List<TimeSelection> PossibleOpeningHours { get; set; }
        internal Guid? SelectedOpeningHourSelectionId { get; set; }
        /// <summary>
        /// A null or unknown Id, including the one passed when the list is empty, clears
        /// P.ExpectedAt instead of throwing.
        /// </summary>
        internal void SelectedOpeningHourChanged(Guid? ohId)
        {
            SelectedOpeningHourSelectionId = ohId;
            var timeSelection = PossibleOpeningHours?.FirstOrDefault(q => q.Id == ohId);
            if (timeSelection == null)
            {
                P.ExpectedAt = null;
                return;
            }

            var now = DateTimeOffset.Now;
            // Slots hold only a weekday, hour and minute, so any slot not on today's weekday is
            // treated as tomorrow. For example, at Monday 23:55 a Tuesday 00:30 slot becomes
            // today's date at 00:30 plus one day.
            if (now.DayOfWeek == timeSelection.Day)
            {
                P.ExpectedAt = new DateTimeOffset(now.Year, now.Month, now.Day, timeSelection.Hour, timeSelection.Minute, 0, now.Offset);
            }
            else
            {
                P.ExpectedAt = new DateTimeOffset(now.Year, now.Month, now.Day, timeSelection.Hour, timeSelection.Minute, 0, now.Offset).AddDays(1);
            }
        }

        /// <summary>
        /// If the outlet is neither always open, open now, nor open later today, the list stays
        /// empty and P.ExpectedAt is left as it was, since no branch calls
        /// SelectedOpeningHourChanged.
        /// </summary>
        internal void InitOpeningHoursTimeList()
        {
            PossibleOpeningHours.Clear();

            var now = DateTimeOffset.Now;

            if (P.Outlet.IsAlwaysOpen)
            {
                var waitTime = TimeSpan.Zero;
                // Delivery orders wait for preparation plus delivery time; every other order type
                // waits for preparation only.
                if (P.OrderService.Order.OrderType == OrderTypeDefinitions.Delivery)
                {
                    waitTime += TimeSpan.FromMinutes(P.Outlet.PreparationTime + P.Outlet.DeliveryTime);
                }
                else
                {
                    waitTime += TimeSpan.FromMinutes(P.Outlet.PreparationTime);
                }
                // This scans six hours of minutes after the wait and keeps only those on a
                // ten-minute mark, giving at most 36 slots. At 12:03 with a 25 minute wait, the
                // first candidate is 12:28, so the first slot is 12:30.
                for (int i = 0; i < 360; i++)
                {
                    var o = now + waitTime + TimeSpan.FromMinutes(i);
                    if (o.Minute == 00 || o.Minute == 10 || o.Minute == 20 || o.Minute == 30 || o.Minute == 40 || o.Minute == 50)
                    {
                        PossibleOpeningHours.Add(new TimeSelection(o.DayOfWeek, o.Hour, o.Minute));
                    }
                }

                SelectedOpeningHourChanged(PossibleOpeningHours?.FirstOrDefault()?.Id);
            }
            else if (P.Outlet.IsOpenNow())
            {
                // Get active time
                OutletOpenTimeDto activeOpenTime = null;
                if (P.OrderService.Order.OrderType == OrderTypeDefinitions.Delivery)
                {
                    // Only open-time entries flagged for the current order type are searched. An
                    // order type that is neither delivery nor collection leaves activeOpenTime
                    // null, which ends with no selection.
                    activeOpenTime = OutletOpenTimeHelper.GetActive(P.Outlet.OpenTimes.Where(q => q.DeliveryHours), now.TimeOfDay, now.DayOfWeek);
                }
                else if (P.OrderService.Order.OrderType == OrderTypeDefinitions.Collection)
                {
                    activeOpenTime = OutletOpenTimeHelper.GetActive(P.Outlet.OpenTimes.Where(q => q.CollectionHours), now.TimeOfDay, now.DayOfWeek);
                }
                if (activeOpenTime == null)
                {
                    SelectedOpeningHourChanged(null);
                    return;
                }
                var waitTime = TimeSpan.Zero;
                if (P.OrderService.Order.OrderType == OrderTypeDefinitions.Delivery)
                {
                    waitTime += TimeSpan.FromMinutes(P.Outlet.PreparationTime + P.Outlet.DeliveryTime);
                }
                else
                {
                    waitTime += TimeSpan.FromMinutes(P.Outlet.PreparationTime);
                }
                // What are the remaining minutes today?
                var remainingMins = OutletOpenTimeHelper.GetRemainingMinutes(activeOpenTime, now);
                if (!remainingMins.HasValue || remainingMins < 0)
                {
                    SelectedOpeningHourChanged(null);
                    return;
                }
                // Slots must start after the wait and end before closing. With 60 minutes left and
                // a 25 minute wait, i runs from 0 to 35. If the wait exceeds the remaining time,
                // the loop never runs and the list stays empty.
                int remainingPossibles = remainingMins.Value - (int)waitTime.TotalMinutes;
                for (int i = 0; i <= remainingPossibles; i++)
                {
                    // Add slots 
                    var o = now + waitTime + TimeSpan.FromMinutes(i);
                    if (o.Minute == 00 || o.Minute == 10 || o.Minute == 20 || o.Minute == 30 || o.Minute == 40 || o.Minute == 50)
                    {
                        PossibleOpeningHours.Add(new TimeSelection(o.DayOfWeek, o.Hour, o.Minute));
                    }
                }

                SelectedOpeningHourChanged(PossibleOpeningHours?.FirstOrDefault()?.Id);

            }
            else if (P.Outlet.IsOpenSometimeToday())
            {
                // Sorting by the boolean puts entries that have not yet closed first, because
                // false orders before true. Among those, the earliest opening time wins.
                var todaysOpenTimes = P.Outlet.OpenTimes.Where(q => q.Day == now.DayOfWeek).OrderBy(q => q.ClosingTime < now.TimeOfDay).ThenBy(q => q.OpeningTime).FirstOrDefault();

                // The DateTime has an unspecified kind, so this DateTimeOffset constructor applies
                // the local offset.
                var nextOpenTime = new DateTimeOffset(new DateTime(now.Year, now.Month, now.Day, todaysOpenTimes.OpeningHour, todaysOpenTimes.OpeningMinute, 0));
                // If today's chosen opening window has already ended, nothing can be offered.
                if (nextOpenTime.AddMinutes(todaysOpenTimes.OpenForMinutes) < now)
                {
                    SelectedOpeningHourChanged(null);
                    return;
                }

                OutletOpenTimeDto activeOpenTime = null;
                if (P.OrderService.Order.OrderType == OrderTypeDefinitions.Delivery)
                {
                    // This mirrors the open-now branch but measures from the coming opening time,
                    // so the first slots fall after opening plus the wait, not after now.
                    activeOpenTime = OutletOpenTimeHelper.GetActive(P.Outlet.OpenTimes.Where(q => q.DeliveryHours), nextOpenTime.TimeOfDay, now.DayOfWeek);
                }
                else if (P.OrderService.Order.OrderType == OrderTypeDefinitions.Collection)
                {
                    activeOpenTime = OutletOpenTimeHelper.GetActive(P.Outlet.OpenTimes.Where(q => q.CollectionHours), nextOpenTime.TimeOfDay, now.DayOfWeek);
                }
                if (activeOpenTime == null)
                {
                    SelectedOpeningHourChanged(null);
                    return;
                }
                var waitTime = TimeSpan.Zero;
                if (P.OrderService.Order.OrderType == OrderTypeDefinitions.Delivery)
                {
                    waitTime += TimeSpan.FromMinutes(P.Outlet.PreparationTime + P.Outlet.DeliveryTime);
                }
                else
                {
                    waitTime += TimeSpan.FromMinutes(P.Outlet.PreparationTime);
                }
                // What are the remaining minutes today?
                var remainingMins = OutletOpenTimeHelper.GetRemainingMinutes(activeOpenTime, nextOpenTime);
                if (!remainingMins.HasValue || remainingMins < 0)
                {
                    SelectedOpeningHourChanged(null);
                    return;
                }
                int remainingPossibles = remainingMins.Value - (int)waitTime.TotalMinutes;
                for (int i = 0; i <= remainingPossibles; i++)
                {
                    // Add slots 
                    var o = nextOpenTime + waitTime + TimeSpan.FromMinutes(i);
                    if (o.Minute == 00 || o.Minute == 10 || o.Minute == 20 || o.Minute == 30 || o.Minute == 40 || o.Minute == 50)
                    {
                        PossibleOpeningHours.Add(new TimeSelection(o.DayOfWeek, o.Hour, o.Minute));
                    }
                }

                SelectedOpeningHourChanged(PossibleOpeningHours?.FirstOrDefault()?.Id);
            }
        }

        public void Dispose()
        {
            // Removes any messenger registrations held for this instance when the component is
            // torn down.
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        #endregion

    }
}
