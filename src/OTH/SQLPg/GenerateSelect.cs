using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using OTH.ClsPostgres;

namespace OTH.SQLPg
{
    /// <summary>SELECT statements built from entity objects.</summary>
    public static class GenerateSelect
    {
        /// <summary>
        /// SELECT of every property of the entity's class FROM current.&lt;class name&gt;, filtered on
        /// the listed fields equal to the entity's values (a field whose value is null must be NULL).
        /// fieldNames is a list of names (as O2.OfParaName gives) or one comma-separated string.
        /// </summary>
        public static string CreateSQLSelectAllFieldsByFields(object entity, object fieldNames)
        {
            PropertyInfo[] properties = entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
            string sql = "SELECT " + string.Join(", ", properties.Select(p => p.Name))
                       + " FROM current." + entity.GetType().Name;

            IEnumerable<string> names = fieldNames is string
                ? ((string)fieldNames).Split(',')
                : fieldNames as IEnumerable<string> ?? new string[0];
            List<string> conditions = new List<string>();
            foreach (string name in names.Select(n => n.Trim()).Where(n => n.Length > 0))
            {
                PropertyInfo property = properties.First(p => p.Name == name);
                object value = property.GetValue(entity, null);
                conditions.Add(value == null ? name + " IS NULL" : name + " = " + CmdSQL.Literal(value));
            }
            if (conditions.Count > 0)
                sql += " WHERE " + string.Join(" AND ", conditions);
            return sql;
        }
    }
}
