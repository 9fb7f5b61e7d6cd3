using System.Windows.Forms;

namespace WelviVio.LIB.HYControls
{
    /// <summary>
    /// 分组框
    /// </summary>
    public class HYGroupBoxBlackSide : GroupBox
    {
    }
}
