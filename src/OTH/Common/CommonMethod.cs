using System;

namespace OTH.Common
{
    public static class CommonMethod
    {
        /// <summary>True when value occurs in source, ignoring case (an empty value always occurs).</summary>
        public static bool ContainsIgnoreCase(string source, string value)
        {
            if (source == null || value == null)
                return false;
            return source.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
