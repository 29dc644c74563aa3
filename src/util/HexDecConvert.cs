using System;
using System.Globalization;
using System.Text;

namespace iEdge4._0.util
{
    /// <summary>
    /// 十六进制和十进制之间的转换; decimal holds up to 96 bits, so a 16-digit EUI fits.
    /// </summary>
    public class HexDecConvert
    {
        /// <summary>
        /// Reads the text as one hex number; a leading "0x" and spaces are ignored. A character
        /// that is not a hex digit throws FormatException.
        /// </summary>
        public static decimal HexaToDecimal(String hex)
        {
            String text = hex.Replace(" ", "");
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                text = text.Substring(2);
            }
            decimal result = 0;
            foreach (char c in text)
            {
                result = result * 16 + Int32.Parse(c.ToString(), NumberStyles.HexNumber);
            }
            return result;
        }

        /// <summary>
        /// Writes the whole part of the value in upper-case hex digits; isLowerCase gives
        /// lower-case digits. 0 gives "0".
        /// </summary>
        public static String DecimalToHex(decimal value, bool isLowerCase)
        {
            value = Decimal.Truncate(value);
            StringBuilder sb = new StringBuilder();
            do
            {
                int digit = (int)(value % 16);
                sb.Insert(0, digit.ToString(isLowerCase ? "x" : "X"));
                value = Decimal.Truncate(value / 16);
            } while (value > 0);
            return sb.ToString();
        }
    }
}
