using System;
using System.Linq;

namespace OTH.Common
{
    /// <summary>Field-name helpers for OTH.SQLPg.GenerateSelect.</summary>
    public static class O2
    {
        /// <summary>
        /// The names of the fields picked by the projection, e.g. x => new { khocp = x.khocp }
        /// gives { "khocp" }.
        /// </summary>
        public static object OfParaName<T>(T entity, Func<T, object> selector)
        {
            object picked = selector(entity);
            return picked.GetType().GetProperties().Select(p => p.Name).ToArray();
        }
    }
}
