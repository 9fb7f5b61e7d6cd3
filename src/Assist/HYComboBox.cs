using System.Windows.Forms;

namespace Assist
{
    /// <summary>
    /// 下拉框
    /// </summary>
    public class HYComboBox : ComboBox
    {
    }
}
