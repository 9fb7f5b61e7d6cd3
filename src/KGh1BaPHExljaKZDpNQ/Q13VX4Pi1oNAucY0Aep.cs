/*
 * Turns a numeric id into its decimal digits, formatted the same way under any current culture.
 */
namespace KGh1BaPHExljaKZDpNQ
{
    /// <summary>
    /// 混淆器的字符串运行时（替身）：不解码任何字符串，只返回编号的十进制数字。
    /// </summary>
    public static class Q13VX4Pi1oNAucY0Aep
    {
        public static string qLBQtWxjmJ(int id)
        {
            return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
