using OTH.Model;

namespace OTH.Adapter.Common
{
    /// <summary>System settings of the hospital (table current.system).</summary>
    public static class HisSystemObj
    {
        /// <summary>Hospital insurance code (setting "mabvbh").</summary>
        public static string mabvbh
        {
            get { return HOSSytem.GetThamSo("mabvbh"); }
        }

        /// <summary>(sic) Value of a setting, "" when missing.</summary>
        public static string FindGiaTriSYSSring(string tenThamSo)
        {
            return HOSSytem.GetThamSo(tenThamSo);
        }
    }
}
