namespace ImprovedStations.Logic
{
    public static class HoverText
    {
        /// <summary>
        /// Put <paramref name="line"/> under the name, the first line of a station's hover text,
        /// and keep the rest below.
        /// </summary>
        public static string InsertAfterFirstLine(string hover, string line)
        {
            // A null or empty line leaves the hover untouched, which lets callers pass a forecast
            // that may be null straight through.
            if (string.IsNullOrEmpty(hover) || string.IsNullOrEmpty(line)) return hover;
            var firstBreak = hover.IndexOf('\n');
            if (firstBreak < 0) return hover + "\n" + line;
            // The second substring keeps its leading newline, so "Name\nRest" becomes
            // "Name\nline\nRest".
            return hover.Substring(0, firstBreak) + "\n" + line + hover.Substring(firstBreak);
        }
    }
}
