using System;

namespace ImprovedStations
{
    internal static class ProducerProgress
    {
        /// <summary>
        /// How far the current unit has come: the progress banked when the producer last changed state,
        /// plus the time spent producing since.
        /// </summary>
        public static float Current(ZDO zdo)
        {
            // Both reads default to zero, so a producer with nothing stored yet reads as no
            // progress.
            var product = zdo.GetFloat(ZDOVars.s_product, 0f);
            var lastTime = zdo.GetLong(ZDOVars.s_lastTime, 0L);
            if (lastTime > 0L && ZNet.instance != null)
            {
                // A clock that reads earlier than the stored tick count is clamped to zero rather
                // than taking progress back.
                product += (float)Math.Max(0d, (ZNet.instance.GetTime() - new DateTime(lastTime)).TotalSeconds);
            }
            return product;
        }
    }
}
