using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace WelviVio.LIB
{
    /// <summary>
    /// 字符串转换工具：转换失败时返回默认值
    /// </summary>
    public static class StringTools
    {
        /// <summary>
        /// Falls back to parsing as a double and truncating toward zero, e.g. "3.7" gives 3 and
        /// "-3.7" gives -3.
        /// </summary>
        public static int ToInt(this string value, int defaultValue)
        {
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result
                : double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (int)d : defaultValue;
        }

        public static int ToInt(double value)
        {
            // Midpoints round away from zero, so 2.5 gives 3 and -2.5 gives -3.
            return (int)System.Math.Round(value, System.MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 取字符串开头的数值，带单位的“0.3m”得 0.3
        /// </summary>
        public static double ToDouble(this string value, double defaultValue)
        {
            // Only the leading number counts, so "1e3mm" gives 1000 and ".5" gives 0.5. Null or
            // text with no number gives the default.
            Match number = Regex.Match(value ?? "", @"^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?");
            return number.Success && double.TryParse(number.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double result) ? result : defaultValue;
        }

        /// <summary>
        /// 名称加序号使其不重复：“名称”→“名称1”，“名称1”→“名称2”
        /// </summary>
        public static string Upgrade(string name)
        {
            // Only trailing digits count, so "A09" becomes "A10" and an empty string becomes "1".
            // A suffix beyond the int range throws.
            int i = name.Length;
            while (i > 0 && char.IsDigit(name[i - 1])) i--;
            int number = i < name.Length ? int.Parse(name.Substring(i), CultureInfo.InvariantCulture) : 0;
            return name.Substring(0, i) + (number + 1).ToString(CultureInfo.InvariantCulture);
        }

        public static string Join(IEnumerable<string> values, string separator)
        {
            return string.Join(separator, values);
        }
    }
}
