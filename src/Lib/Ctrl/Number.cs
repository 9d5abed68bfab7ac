using OTH.Common;

namespace Ctrl
{
    public static class Number
    {
        /// <summary>The value as decimal; null, DBNull and "" give 0.</summary>
        public static decimal ToDecimal(object value)
        {
            return value.toDecimal();
        }
    }
}
