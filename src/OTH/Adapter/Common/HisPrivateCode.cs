using OTH.Common;
using OTH.Model;

namespace OTH.Adapter.Common
{
    /// <summary>
    /// Per-hospital feature switches, each read from the current.system row of the same name
    /// ("1"/"true" = on; missing = off) when it is read.
    /// </summary>
    public static class HisPrivateCode
    {
        /// <summary>The store separates convenience goods (hàng tiện ích).</summary>
        public static bool MabvIsKhoTienIch
        {
            get { return HOSSytem.GetThamSo("MabvIsKhoTienIch").toBool(); }
        }

        /// <summary>The hospital may use QR payment.</summary>
        public static bool MabvIsUseQRCode
        {
            get { return HOSSytem.GetThamSo("MabvIsUseQRCode").toBool(); }
        }

        /// <summary>The hospital creates fee receipts from the printer module.</summary>
        public static bool MabvUsePrinterCreateThuchi
        {
            get { return HOSSytem.GetThamSo("MabvUsePrinterCreateThuchi").toBool(); }
        }
    }
}
