/*
 * Computes stay dates where both arrival and departure count as days, so every duration is
 * inclusive. GetValidPeriod fills in or clamps an arrival and departure to fit a season window and
 * a duration range. It uses GetSecondPeriodDate to step a signed day count and GetValidSecondDate
 * to re-fit the other date after one date moves.
 */
namespace Selrerix.Hunt.Domain.Hunts;

public static class HuntUtils
{
    public static (DateTime Min, DateTime Max) GetValidPeriod(DateTime? arrivalDate, 
        DateTime? departureDate, int durationMin, int durationMax, DateTime periodMin, DateTime periodMax)
    {
        DateTime today = Clock.UtcToday;
        // These are the latest arrival that still fits a minimum stay and the earliest departure
        // that does. For example, periodMax Jan 31, periodMin Jan 1 and durationMin 3 give Jan 29
        // and Jan 3.
        DateTime maxAllowedArrivalDate = GetSecondPeriodDate(periodMax, -durationMin);
        DateTime minAllowedDepartureDate = GetSecondPeriodDate(periodMin, durationMin);

        // When no dates are given, arrival defaults to today clamped into the allowed arrival
        // range, and the stay gets the minimum duration.
        if (!arrivalDate.HasValue && !departureDate.HasValue)
        {
            arrivalDate = GetValidPeriodDate(today, periodMin, maxAllowedArrivalDate);
            departureDate = GetSecondPeriodDate(arrivalDate.Value, durationMin);
        }
        else if (!arrivalDate.HasValue)
        {
            departureDate = GetValidPeriodDate(departureDate.Value, minAllowedDepartureDate, periodMax);
            arrivalDate = GetSecondPeriodDate(departureDate.Value, -durationMin);
        }
        else if (!departureDate.HasValue)
        {
            arrivalDate = GetValidPeriodDate(arrivalDate.Value, periodMin, maxAllowedArrivalDate);
            departureDate = GetSecondPeriodDate(arrivalDate.Value, durationMin);
        }
        else
        {
            // Arrival is fixed first, then departure, and the departure step may move arrival
            // again. Example with a Jan 1–31 window and durations 3–7: Dec 28–Jan 2 becomes
            // arrival Jan 1, then departure Jan 3. Duration limits are applied only when a date is
            // moved.
            if (arrivalDate < periodMin)
            {
                arrivalDate = periodMin;
                departureDate = GetValidSecondDate(arrivalDate.Value, departureDate.Value,
                    1, durationMin, durationMax);
            }
            else if (arrivalDate > maxAllowedArrivalDate)
            {
                arrivalDate = maxAllowedArrivalDate;
                departureDate = GetValidSecondDate(arrivalDate.Value, departureDate.Value,
                    1, durationMin, durationMax);
            }

            if (departureDate < minAllowedDepartureDate)
            {
                departureDate = minAllowedDepartureDate;
                arrivalDate = GetValidSecondDate(departureDate.Value, arrivalDate.Value,
                    -1, durationMin, durationMax);
            }
            else if (departureDate > periodMax)
            {
                departureDate = periodMax;
                arrivalDate = GetValidSecondDate(departureDate.Value, arrivalDate.Value,
                    -1, durationMin, durationMax);
            }
        }

        return (arrivalDate.Value, departureDate.Value);
    }

    public static DateTime GetSecondPeriodDate(DateTime date, int period)
    {
        // The period counts days inclusively: Jan 10 with 3 gives Jan 12, and Jan 12 with -3 gives
        // Jan 10. A period of 0, 1 or -1 returns the date itself.
        if (period < 0)
            return date.AddDays(period + 1);
        if (period > 0)
            return date.AddDays(period - 1);

        return date;
    }

    public static int GetDuration(DateTime arrivalDate, DateTime departureDate)
    {
        // Time of day is dropped and one is added so that both ends count: Jan 10 to Jan 12 gives
        // 3.
        return Convert.ToInt32(departureDate.Date.Subtract(arrivalDate.Date).TotalDays) + 1;
    }

    public static DateTime GetNewDepartureDate(DateTime newArrivalDate, DateTime oldArrivalDate, DateTime oldDepartureDate)
    {
        var oldDuration = GetDuration(oldArrivalDate, oldDepartureDate);
        return newArrivalDate.AddDays(oldDuration - 1);
    }

    private static DateTime GetValidPeriodDate(DateTime currentValue, DateTime min, DateTime max)
    {
        if (currentValue < min) return min;
        if (currentValue > max) return max;
        return currentValue;
    }

    private static DateTime GetValidSecondDate(DateTime firstDate, DateTime secondDate,
        int sign, int minDuration, int maxDuration)
    {
        // A negative sign means secondDate lies before firstDate. For example, departure Jan 20
        // and arrival Jan 10 span 11 days, and with maxDuration 7 the arrival becomes Jan 14.
        int duration = sign > 0 ? GetDuration(firstDate, secondDate) 
            : GetDuration(secondDate, firstDate);

        if (duration < minDuration) return GetSecondPeriodDate(firstDate, minDuration * sign);
        if (duration > maxDuration) return GetSecondPeriodDate(firstDate, maxDuration * sign);
        return secondDate;
    }
}
