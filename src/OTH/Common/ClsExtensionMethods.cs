using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace OTH.Common
{
    /// <summary>Extension methods used throughout the module (conversions, SQL literals, tables).</summary>
    public static class ClsExtensionMethods
    {
        private static readonly Regex FormatItem = new Regex(@"\{\d+(,\s*-?\d+)?(:[^{}]*)?\}");

        private static readonly string[] Digits = { "không", "một", "hai", "ba", "bốn", "năm", "sáu", "bảy", "tám", "chín" };

        #region Text

        /// <summary>The prefix followed by the string.</summary>
        public static string addPrefixString(this string value, string prefix)
        {
            return prefix + value;
        }

        /// <summary>
        /// string.Format in the invariant culture, with whichever side holds the format items: the
        /// receiver is the template, unless it has no {0}-style item and the only argument has one;
        /// then that argument is the template and the receiver its value.
        /// </summary>
        public static string toVFormat(this string format, params object[] args)
        {
            if (format != null && FormatItem.IsMatch(format))
                return string.Format(CultureInfo.InvariantCulture, format, args ?? new object[0]);
            if (args != null && args.Length == 1 && args[0] is string && FormatItem.IsMatch((string)args[0]))
                return string.Format(CultureInfo.InvariantCulture, (string)args[0], format);
            return format;
        }

        /// <summary>Text of the value, "" for null or DBNull; numbers in the invariant culture.</summary>
        public static string toVString(this object value)
        {
            if (value == null || value == DBNull.Value)
                return "";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Same as toVString: text of the value, "" for null or DBNull.</summary>
        public static string toStringDef(this object value)
        {
            return value.toVString();
        }

        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNotEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>Null-tolerant equality: null and "" are equal.</summary>
        public static bool forceEqual(this string a, string b)
        {
            return (a ?? "") == (b ?? "");
        }

        /// <summary>The text in bold markup.</summary>
        public static string ToHTMLBold(this string value)
        {
            return "<b>" + value + "</b>";
        }

        #endregion

        #region Null and type checks

        public static bool IsNull(this object value)
        {
            return value == null;
        }

        public static bool IsNotNull(this object value)
        {
            return value != null;
        }

        /// <summary>(sic) The negation of the value.</summary>
        public static bool IsFasle(this bool value)
        {
            return !value;
        }

        public static bool IsNotNullAndAny<T>(this IEnumerable<T> items)
        {
            return items != null && items.Any();
        }

        public static bool IsNullOrNotAny<T>(this IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }

        public static bool IsRowCountGreater0(this DataTable table)
        {
            return table != null && table.Rows.Count > 0;
        }

        public static bool IsTypeOf2<T>(this object value)
        {
            return value is T;
        }

        /// <summary>The value as T: a cast, or a conversion when it is not a T.</summary>
        public static T CastToModel<T>(this object value)
        {
            if (value == null || value is T)
                return (T)value;
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        #endregion

        #region Numbers and booleans

        /// <summary>
        /// The value as decimal: null, DBNull and "" give 0; text is read in the invariant culture.
        /// </summary>
        public static decimal toDecimal(this object value)
        {
            if (value == null || value == DBNull.Value)
                return 0;
            string text = value as string;
            if (text != null)
            {
                text = text.Trim();
                return text.Length == 0 ? 0 : decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        /// <summary>The value as decimal, 0 when it cannot be converted.</summary>
        public static decimal toDecimalForce0(this object value)
        {
            try
            {
                return value.toDecimal();
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// The value as bool: null and DBNull give false, "True"/"False" as written, numbers (or
        /// numeric text) true when not 0.
        /// </summary>
        public static bool toBool(this object value)
        {
            if (value == null || value == DBNull.Value)
                return false;
            if (value is bool)
                return (bool)value;
            string text = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            bool result;
            if (bool.TryParse(text, out result))
                return result;
            decimal number;
            if (decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return number != 0;
            return false;
        }

        /// <summary>
        /// The amount in Vietnamese words, e.g. 1250000 gives "Một triệu hai trăm năm mươi nghìn đồng"
        /// (rounded to a whole amount).
        /// </summary>
        public static string ToStringNumberVN(this decimal value)
        {
            decimal rounded = Math.Round(value, 0, MidpointRounding.AwayFromZero);
            long number = (long)Math.Abs(rounded);
            string words = number == 0 ? Digits[0] : ReadNumber(number, true);
            if (rounded < 0)
                words = "âm " + words;
            return char.ToUpper(words[0]) + words.Substring(1) + " đồng";
        }

        private static string ReadNumber(long number, bool leading)
        {
            const long Billion = 1000000000L;
            if (number >= Billion)
            {
                string text = ReadNumber(number / Billion, leading) + " tỷ";
                long rest = number % Billion;
                return rest == 0 ? text : text + " " + ReadNumber(rest, false);
            }
            string[] units = { "", " nghìn", " triệu" };
            int[] groups = { (int)(number % 1000), (int)(number / 1000 % 1000), (int)(number / 1000000) };
            List<string> parts = new List<string>();
            for (int i = 2; i >= 0; i--)
            {
                if (groups[i] == 0)
                    continue;
                parts.Add(ReadGroup(groups[i], leading) + units[i]);
                leading = false;
            }
            return string.Join(" ", parts);
        }

        private static string ReadGroup(int group, bool leading)
        {
            int hundreds = group / 100;
            int tens = group / 10 % 10;
            int ones = group % 10;
            List<string> words = new List<string>();
            bool full = hundreds > 0 || !leading;
            if (full)
                words.Add(Digits[hundreds] + " trăm");
            if (tens == 0)
            {
                if (ones != 0 && full)
                    words.Add("linh");
            }
            else if (tens == 1)
                words.Add("mười");
            else
                words.Add(Digits[tens] + " mươi");
            if (ones == 1 && tens > 1)
                words.Add("mốt");
            else if (ones == 5 && tens > 0)
                words.Add("lăm");
            else if (ones != 0)
                words.Add(Digits[ones]);
            return string.Join(" ", words);
        }

        #endregion

        #region Dates

        /// <summary>The date as the number yyyyMMdd.</summary>
        public static int toLibraryAppNgay2Number(this DateTime value)
        {
            return value.Year * 10000 + value.Month * 100 + value.Day;
        }

        /// <summary>The date as the number yyyyMMdd, 0 for null.</summary>
        public static decimal toDecimalDate(this DateTime? value)
        {
            return value.HasValue ? value.Value.toLibraryAppNgay2Number() : 0;
        }

        /// <summary>"Ngày dd tháng MM năm yyyy".</summary>
        public static string toLibraryAppTextNgay(this DateTime value)
        {
            return "Ngày " + value.ToString("dd", CultureInfo.InvariantCulture)
                 + " tháng " + value.ToString("MM", CultureInfo.InvariantCulture)
                 + " năm " + value.ToString("yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>The date as dd/MM/yyyy.</summary>
        public static string toStringVNDate(this DateTime value)
        {
            return value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>The date as dd/MM/yyyy.</summary>
        public static string toStringChuan(this DateTime value)
        {
            return value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        #endregion

        #region SQL literals

        /// <summary>A PostgreSQL literal of the value: quoted with ' doubled; NULL for null or DBNull.</summary>
        public static string toPgVAR(this object value)
        {
            if (value == null || value == DBNull.Value)
                return "NULL";
            string text = value is DateTime
                ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                : Convert.ToString(value, CultureInfo.InvariantCulture);
            return "'" + text.Replace("'", "''") + "'";
        }

        /// <summary>'yyyy-MM-dd'::date</summary>
        public static string toPgCompareDate(this DateTime value)
        {
            return "'" + value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "'::date";
        }

        /// <summary>'yyyy-MM-dd HH:mm:ss'::timestamp</summary>
        public static string toPgCompareTimeStamp(this DateTime value)
        {
            return "'" + value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'::timestamp";
        }

        /// <summary>
        /// The distinct non-null values of the column (all rows, whatever the view's filter) as
        /// quoted literals joined by commas, e.g. 'A','B'; "" when there is none.
        /// </summary>
        public static string toSQLJoin(this DataTable table, string columnName)
        {
            List<string> values = new List<string>();
            if (table == null)
                return "";
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted || row[columnName] == DBNull.Value)
                    continue;
                string literal = row[columnName].toPgVAR();
                if (!values.Contains(literal))
                    values.Add(literal);
            }
            return string.Join(",", values);
        }

        #endregion

        #region Objects and tables

        /// <summary>A new T whose properties are copied from the same-named properties of the value.</summary>
        public static T CloneObject<T>(this object value)
        {
            if (value == null)
                return default(T);
            T copy = (T)Activator.CreateInstance(typeof(T));
            foreach (PropertyInfo property in WritableProperties(typeof(T)))
            {
                PropertyInfo source = value.GetType().GetProperty(property.Name);
                if (source != null && source.CanRead && source.GetIndexParameters().Length == 0)
                    property.SetValue(copy, source.GetValue(value, null), null);
            }
            return copy;
        }

        /// <summary>A new T filled from the row's same-named columns; null for a null row.</summary>
        public static T createEntityFromRow<T>(this DataRow row)
        {
            if (row == null)
                return default(T);
            T item = (T)Activator.CreateInstance(typeof(T));
            foreach (PropertyInfo property in WritableProperties(typeof(T)))
            {
                if (!row.Table.Columns.Contains(property.Name))
                    continue;
                object value = ConvertTo(row[property.Name], property.PropertyType);
                if (value != null)
                    property.SetValue(item, value, null);
            }
            return item;
        }

        /// <summary>One T per row, properties filled from the same-named columns.</summary>
        public static List<T> ToList<T>(this DataTable table)
        {
            List<T> items = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                    items.Add(row.createEntityFromRow<T>());
            }
            return items;
        }

        /// <summary>A table with one column per property of T and one row per item.</summary>
        public static DataTable ToDataTable<T>(this List<T> list)
        {
            return BuildTable<T>(list);
        }

        /// <summary>A table with one column per property of T (anonymous types too) and one row per item.</summary>
        public static DataTable LINQToDataTable<T>(this IEnumerable<T> items)
        {
            return BuildTable<T>(items);
        }

        private static DataTable BuildTable<T>(IEnumerable<T> items)
        {
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
            DataTable table = new DataTable();
            foreach (PropertyInfo property in properties)
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            if (items == null)
                return table;
            foreach (T item in items)
            {
                DataRow row = table.NewRow();
                foreach (PropertyInfo property in properties)
                    row[property.Name] = property.GetValue(item, null) ?? DBNull.Value;
                table.Rows.Add(row);
            }
            return table;
        }

        private static IEnumerable<PropertyInfo> WritableProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0);
        }

        /// <summary>A cell value converted to the property type; null for null/DBNull.</summary>
        private static object ConvertTo(object value, Type type)
        {
            if (value == null || value == DBNull.Value)
                return null;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
                return value;
            if (target.IsEnum)
                return value is string ? Enum.Parse(target, (string)value, true) : Enum.ToObject(target, value);
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
