/*
 * Three radio buttons built in code share this control as their container, so checking one
 * unchecks the others. TienIchChon maps the checked button to 0, 1 or 2 and back. rdTatCa starts
 * checked, so a new control reads 0.
 */
using System.Drawing;
using System.Windows.Forms;

namespace OTH.XForms.UserControl.v1._1
{
    /// <summary>
    /// Goods filter: all goods (0), regular goods (1) or convenience goods, hàng tiện ích (2).
    /// </summary>
    public class TienIchHangHoa : System.Windows.Forms.UserControl
    {
        private readonly RadioButton rdTatCa;
        private readonly RadioButton rdHangThuong;
        private readonly RadioButton rdTienIch;

        public TienIchHangHoa()
        {
            rdTatCa = NewRadio("rdTatCa", "Tất cả", 3, 80);
            rdHangThuong = NewRadio("rdHangThuong", "Hàng thường", 90, 110);
            rdTienIch = NewRadio("rdTienIch", "Hàng tiện ích", 205, 125);
            rdTatCa.Checked = true;
            Controls.Add(rdTatCa);
            Controls.Add(rdHangThuong);
            Controls.Add(rdTienIch);
            Size = new Size(340, 35);
        }

        /// <summary>
        /// 0 = all goods, 1 = regular goods only, 2 = convenience goods only.
        /// </summary>
        public int TienIchChon
        {
            get
            {
                // rdHangThuong is tested first, then rdTienIch, and anything else reads as 0.
                if (rdHangThuong.Checked)
                {
                    return 1;
                }
                if (rdTienIch.Checked)
                {
                    return 2;
                }
                return 0;
            }
            set
            {
                // Any value other than 1 or 2 checks rdTatCa. For example, setting 5 or -1 reads
                // back as 0, not as the value set.
                rdHangThuong.Checked = value == 1;
                rdTienIch.Checked = value == 2;
                rdTatCa.Checked = value != 1 && value != 2;
            }
        }

        private static RadioButton NewRadio(string name, string text, int left, int width)
        {
            RadioButton radio = new RadioButton();
            radio.Name = name;
            radio.Text = text;
            radio.Location = new Point(left, 6);
            radio.Size = new Size(width, 24);
            return radio;
        }
    }
}
