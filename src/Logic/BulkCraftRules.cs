namespace ImprovedStations.Logic
{
    public static class BulkCraftRules
    {
        /// <summary>
        /// Seconds a bulk craft should take: the configured value when the feature is on and sane,
        /// otherwise vanilla's own.
        /// </summary>
        public static float Duration(bool enabled, float configured, float vanilla)
        {
            // A configured zero or less counts as off, so the bar never gets a non-positive
            // length.
            return enabled && configured > 0f ? configured : vanilla;
        }
    }
}
