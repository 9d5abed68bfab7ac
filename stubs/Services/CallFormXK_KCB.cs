// Stand-in for the outpatient dispensing screen ("xuất khám chữa bệnh") of another module of the host
// program, which callForm.showXK_KCB builds into a tab page. That module is not part of this one, so the
// page is left as it is.
namespace OTH.XForms.HosPrinter
{
    public static partial class callForm
    {
        public static void showXK_KCB(ref DevExpress.XtraTab.XtraTabPage page)
        {
        }
    }
}
