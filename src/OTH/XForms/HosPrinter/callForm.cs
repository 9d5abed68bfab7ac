using OTH.Adapter.Common;
using OTH.Adapter.HosMed;
using OTH.Entity.Common;
using OTH.Entity.HosPrinter;

namespace OTH.XForms.HosPrinter
{
    /// <summary>Global state of the application: the login, the run mode and the stock helper.</summary>
    public static partial class callForm
    {
        private static ACheckTonKho checkTonKhoSet;

        /// <summary>The current login (set by the start).</summary>
        public static ELogin login { get; set; }

        /// <summary>How the application runs (set by the start); default Khoaduoc.</summary>
        public static V_PrinterRunAs PrinterRunAs { get; set; }

        /// <summary>
        /// The stock helper: the one set, or else one for the login's store and accounting month
        /// with the lot-tracking option of the run mode.
        /// </summary>
        public static ACheckTonKho checkTonKho
        {
            get
            {
                if (checkTonKhoSet != null)
                    return checkTonKhoSet;
                OptionPrinterRunMode options = PrinterRunAs == V_PrinterRunAs.Nhathuoc
                    ? HisObj.OptionPrinter.Nhathuoc
                    : HisObj.OptionPrinter.Khoaduoc;
                return new ACheckTonKho(login,
                    login == null ? null : login.khocp,
                    login == null ? null : login.namkt,
                    login == null ? null : login.thangkt,
                    options.V_QuanlyKhoTheoLoHangHoa);
            }
            set { checkTonKhoSet = value; }
        }
    }
}
