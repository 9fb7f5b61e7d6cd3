/*
 * Base for the dialogs. The constructor sets the font to Microsoft YaHei 9 pt, centers the window
 * on screen and hides it from the taskbar; derived constructors run afterwards and can override
 * these.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio.Controls
{
    /// <summary>
    /// 对话框基类
    /// </summary>
    public partial class HYBaseForm : Form
    {
        public HYBaseForm()
        {
            Font = new Font("Microsoft YaHei", 9F);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
        }
    }
}
