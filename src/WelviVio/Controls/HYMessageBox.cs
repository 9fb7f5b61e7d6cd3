/*
 * Writes the text to standard output, then shows it in a modal box titled "提示" and returns the
 * button the user pressed.
 */
using System;
using System.Windows.Forms;

namespace WelviVio.Controls
{
    /// <summary>
    /// 提示框：消息同时写到控制台
    /// </summary>
    public static class HYMessageBox
    {
        public static DialogResult Show(string text)
        {
            Console.WriteLine(text);
            return MessageBox.Show(text, "提示");
        }
    }
}
