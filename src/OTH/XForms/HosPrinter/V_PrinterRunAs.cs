namespace OTH.XForms.HosPrinter
{
    /// <summary>How the application runs: as the pharmacy department or as the drugstore.</summary>
    public enum V_PrinterRunAs
    {
        Khoaduoc = 0,
        Nhathuoc = 1
    }
}
