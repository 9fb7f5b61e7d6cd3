/*
 * Declares option enums, a min/max range type and a numeric text box. Of the box's settings, only
 * IsNumber, IsInt and IsPositive are acted on here, where they filter typed characters; the others
 * are just stored for callers.
 */
using System.Windows.Forms;

namespace WelviVio.Controls
{
    public enum NumberType { Int, Double }

    public enum InputSelection { No, Yes }

    public enum SymbolSelect { Positive }

    /// <summary>
    /// 数值范围(最小值,最大值),两者相同表示不限
    /// </summary>
    public class MostValue
    {
        public double Min { get; }
        public double Max { get; }

        /// <summary>
        /// Stores both bounds as given; min is not checked against max.
        /// </summary>
        public MostValue(double min, double max)
        {
            Min = min;
            Max = max;
        }
    }

    /// <summary>
    /// 数字输入框
    /// </summary>
    public class HYTextBox : TextBox
    {
        public int DecimalPlaces { get; set; }
        public int Efficacious { get; set; }
        public bool IsEmpty { get; set; }
        public bool IsInputMinus { get; set; }
        public bool IsInputPlus { get; set; }
        public bool IsRecord { get; set; }
        public bool IsRemoveZero { get; set; }
        public NumberType IsInt { get; set; }
        public InputSelection IsNumber { get; set; } = InputSelection.No;
        public SymbolSelect IsPositive { get; set; }
        public MostValue MostValue { get; set; }
        public string Prefix { get; set; }

        /// <summary>
        /// A key is blocked only in numeric mode, and only when it is not a control key, not a
        /// digit, not a dot in Double mode and not a minus while IsPositive is other than Positive.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // 数字输入:只接受数字、小数点(Double)和负号(非仅正数)
            if (IsNumber == InputSelection.Yes && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)
                && !(e.KeyChar == '.' && IsInt == NumberType.Double) && !(e.KeyChar == '-' && IsPositive != SymbolSelect.Positive))
            {
                // Handled keeps the character out of the box. Each key is judged alone, so "1.2.3"
                // can still be typed in Double mode.
                e.Handled = true;
            }
            // The base call still runs so that other KeyPress handlers fire.
            base.OnKeyPress(e);
        }
    }
}
