/*
 * Defines eight named form states as an enum, with no behavior.
 */
namespace HosPrinter.BangKe.Forms
{
    public enum FormStatus
    {
        /// <summary>
        /// Xem is the default value (zero), since it comes first.
        /// </summary>
        Xem,
        Them,
        Sua,
        XemCT,
        XemForm,
        ThemCT,
        SuaCT,
        XoaCT
    }
}
