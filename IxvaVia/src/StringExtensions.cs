namespace FENLATIA_Logging
{
    public static class StringExtensions
    {
        /// <summary>Drops underscores and case, so "Eye_Diagram" and "eyediagram" compare equal. Null stays null.</summary>
        public static string IgnoreCase_Underscores(this string s)
        {
            return s?.Replace("_", "").ToLowerInvariant();
        }
    }
}
