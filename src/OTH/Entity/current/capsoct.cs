/*
 * Plain row shape with no logic. stt is the only number and is nullable, while namkt and thangkt
 * are strings.
 */
namespace OTH.Entity.current
{
    /// <summary>Row of current.capsoct (per-machine document-number counter).</summary>
    public class capsoct
    {
        public string loaixn { get; set; }
        public string maloai { get; set; }
        public string namkt { get; set; }
        public decimal? stt { get; set; }
        public string tenmay { get; set; }
        public string thangkt { get; set; }
    }
}
