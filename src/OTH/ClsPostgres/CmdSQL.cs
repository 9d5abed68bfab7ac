using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace OTH.ClsPostgres
{
    /// <summary>SQL text built from entity objects (for scripts, so values are literals).</summary>
    public static class CmdSQL
    {
        /// <summary>
        /// INSERT INTO current.&lt;class name&gt; of the entity's non-null properties, without a
        /// trailing ';'.
        /// </summary>
        public static string getCMDInsert(object entity)
        {
            List<string> columns = new List<string>();
            List<string> values = new List<string>();
            foreach (PropertyInfo property in entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;
                object value = property.GetValue(entity, null);
                if (value == null)
                    continue;
                columns.Add(property.Name);
                values.Add(Literal(value));
            }
            return "INSERT INTO current." + entity.GetType().Name
                 + " (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", values) + ")";
        }

        /// <summary>
        /// A value as an SQL literal: NULL, numbers in the invariant culture, dates as
        /// 'yyyy-MM-dd HH:mm:ss', booleans TRUE/FALSE, anything else quoted with ' doubled.
        /// </summary>
        internal static string Literal(object value)
        {
            if (value == null || value == DBNull.Value)
                return "NULL";
            if (value is DateTime)
                return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            if (value is bool)
                return (bool)value ? "TRUE" : "FALSE";
            if (value is Enum)
                return Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            if (value is decimal || value is double || value is float || value is int || value is long
                || value is short || value is byte || value is uint || value is ulong || value is ushort || value is sbyte)
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            return Quote(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>Text as a quoted literal, ' doubled.</summary>
        internal static string Quote(string text)
        {
            return "'" + text.Replace("'", "''") + "'";
        }
    }
}
