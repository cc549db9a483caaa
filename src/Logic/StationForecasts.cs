using System;
using System.Collections.Generic;
using System.Linq;

namespace ImprovedStations.Logic
{
    /// <summary>
    /// What a smelter, kiln or charcoal kiln is doing right now, read from its ZDO.
    /// </summary>
    public sealed class SmelterState
    {
        /// <summary>Seconds a unit needs at full power.</summary>
        public double SecPerProduct;
        /// <summary>Seconds banked towards the unit being made.</summary>
        public double BakeTimer;
        /// <summary>Units not yet made.</summary>
        public int Queued;
        public bool NoInputNeeded;
        public bool UsesFuel;
        /// <summary>Fuel loaded.</summary>
        public double Fuel;
        public int FuelPerProduct;
        /// <summary>Multiplier from full speed, 0 to 1 for the big windmill, 1 when there is none.</summary>
        public double Power;
        public bool Approximate;
    }

    /// <summary>One CookingStation slot, in the terms StationForecasts needs.</summary>
    public sealed class CookSlot
    {
        /// <summary>
        /// These values are compared with the slot status ints stored in the station's ZDO, so they
        /// must stay in step with them.
        /// </summary>
        public const int NotDone = 0;
        public const int Done = 1;
        public const int Burnt = 2;

        public int Status;
        public double Cooked;
        public double CookTime;
    }

    public static class StationForecasts
    {
        /// <summary>
        /// The time left on a running cooking station: when the next thing finishes, and, when
        /// everything on it is already cooked but can keep cooking until it burns, when that is.
        /// </summary>
        public static string CookingLine(IEnumerable<CookSlot> slots, bool canOvercook)
        {
            var haveNextCook = false;
            var haveBurn = false;
            var nextCook = 0d;
            var lastCook = 0d;
            var nextBurn = 0d;
            foreach (var slot in slots)
            {
                if (slot.Status == CookSlot.NotDone)
                {
                    var remaining = slot.CookTime - slot.Cooked;
                    // The first slot seeds both the minimum and the maximum, which is why the have
                    // flag is tested before the comparisons.
                    if (!haveNextCook || remaining < nextCook) nextCook = remaining;
                    if (!haveNextCook || remaining > lastCook) lastCook = remaining;
                    haveNextCook = true;
                }
                else if (slot.Status == CookSlot.Done && canOvercook)
                {
                    // A done item is taken to burn once it has cooked twice its cook time: with a
                    // cook time of 20 and 25 cooked, 15 seconds are left.
                    var remaining = slot.CookTime * 2d - slot.Cooked;
                    if (!haveBurn || remaining < nextBurn) nextBurn = remaining;
                    haveBurn = true;
                }
            }

            string cookLine = null;
            if (haveNextCook)
            {
                // Durations are compared as formatted text, so 30.2 and 30.9 seconds both show as
                // "31s" and give a single "Done in".
                cookLine = TimerFormat.Duration(nextCook) == TimerFormat.Duration(lastCook)
                    ? "Done in " + TimerFormat.Duration(nextCook)
                    : "Next in " + TimerFormat.Duration(nextCook) + ", all in " + TimerFormat.Duration(lastCook);
            }
            string burnLine = haveBurn
                ? "<color=orange>Burns in " + TimerFormat.Duration(nextBurn) + "</color>"
                : null;

            if (cookLine != null && burnLine != null) return cookLine + "\n" + burnLine;
            return cookLine ?? burnLine;
        }

        /// <summary>
        /// The time left on a smelter's batch: when the next ore is out, when the last one is, and
        /// when the fuel runs out if it will be before all of them are.
        /// </summary>
        public static string SmelterLine(SmelterState s)
        {
            // A zero power would divide by zero below.
            if (s.SecPerProduct <= 0d || s.Power <= 0d) return null;
            if (!s.NoInputNeeded && s.Queued <= 0) return null;

            // Clamped because the banked timer can run past the unit time before the station hands
            // the product out.
            var toNext = Math.Max(0d, s.SecPerProduct - s.BakeTimer);
            var units = s.NoInputNeeded ? 1 : s.Queued;
            // Example: 30 s per unit, 10 banked, 3 queued gives 20 to the next unit and 20 + 2 ×
            // 30 = 80 in all.
            var all = toNext + (units - 1) * s.SecPerProduct;

            var prefix = s.Approximate ? "~" : "";
            // Times are worked in full power seconds and divided by power only for display, so
            // half wind doubles every shown time.
            Func<double, string> real = progress => prefix + TimerFormat.Duration(progress / s.Power);

            // A station that needs no input has no batch end, so only the next unit is shown.
            if (s.NoInputNeeded) return "Next in " + real(toNext);

            if (s.UsesFuel && s.FuelPerProduct > 0)
            {
                // Fuel as seconds of production: 4 fuel, 30 s per unit and 2 fuel per unit gives
                // 60 s.
                var fuelBurn = s.Fuel * s.SecPerProduct / s.FuelPerProduct;
                if (fuelBurn < all)
                {
                    // Counts the units finished before the fuel is gone: with 60 s of fuel, 20 to
                    // the next unit and 30 per unit, 1 + floor(40 / 30) = 2.
                    var finished = fuelBurn < toNext ? 0 : 1 + (int)Math.Floor((fuelBurn - toNext) / s.SecPerProduct);
                    var fuelPart = " lasts " + real(fuelBurn) + " (" + finished + " of " + units + " finish)";
                    if (finished == 0) return "Fuel" + fuelPart;
                    return "Next in " + real(toNext) + ", fuel" + fuelPart;
                }
            }

            if (units == 1) return "Done in " + real(toNext);
            return "Next in " + real(toNext) + ", all in " + real(all);
        }

        /// <summary>
        /// Time until a planted crop is ripe: the part of its grow time it has not had yet.
        /// Null once it is due, so nothing is shown for a crop already waiting to be picked.
        /// </summary>
        public static string ReadyLine(double elapsed, double duration)
        {
            // A negative elapsed time means no start has been recorded, and past the duration the
            // thing is already due; neither shows a line.
            if (elapsed < 0d || elapsed > duration) return null;
            return "Ready in " + TimerFormat.Duration(duration - elapsed);
        }

        /// <summary>How long the fuel on a fireplace, torch or brazier still lasts, at its own rate per fuel item.</summary>
        public static string FuelLine(double fuel, double secPerFuel)
        {
            if (fuel <= 0d || secPerFuel <= 0d) return null;
            return "Fuel lasts " + TimerFormat.Duration(fuel * secPerFuel);
        }

        /// <summary>
        /// A beehive or sap collector: how long its own bar has to go when one unit is next due,
        /// and how long until it is full when more than one is waiting. Null once it is full, so
        /// nothing is shown for a station holding nothing more it could make.
        /// </summary>
        public static string ProducerLine(double secPerUnit, double product, int level, int maxLevel)
        {
            // maxLevel of zero or less also lands here, so no line is shown.
            if (level >= maxLevel) return null;
            var next = Math.Max(0d, secPerUnit - product);
            // Units still to come after the one in progress: level 2 of 4 leaves one more, full
            // after next + 1 × secPerUnit.
            var waiting = maxLevel - level - 1;
            if (waiting <= 0) return "Next in " + TimerFormat.Duration(next);
            var all = next + waiting * secPerUnit;
            return "Next in " + TimerFormat.Duration(next) + ", full in " + TimerFormat.Duration(all);
        }

        /// <summary>
        /// A station that makes no progress whatever its bar says, with the reason why.
        /// </summary>
        public static string PausedLine(string reason)
        {
            return "<color=orange>Paused: " + reason + "</color>";
        }
    }

    /// <summary>Seconds as the mod writes a time left.</summary>
    public static class TimerFormat
    {
        public static string Duration(double seconds)
        {
            // Rounded up so a time left never reads zero until it is over: 59.1 s shows as "1m
            // 00s".
            var s = (long)Math.Ceiling(Math.Max(0d, seconds));
            if (s < 60L) return s + "s";
            if (s < 3600L) return (s / 60L) + "m " + (s % 60L).ToString("00") + "s";
            // From an hour up the seconds are dropped: 3725 s shows as "1h 02m".
            return (s / 3600L) + "h " + ((s % 3600L) / 60L).ToString("00") + "m";
        }
    }
}
