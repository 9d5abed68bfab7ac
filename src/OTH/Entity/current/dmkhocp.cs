namespace OTH.Entity.current
{
    /// <summary>Row of current.dmkhocp (store); khoaduoc 1 = pharmacy department, 2 = drugstore.</summary>
    public class dmkhocp
    {
        public string khocp { get; set; }
        public int? khoaduoc { get; set; }
    }
}
