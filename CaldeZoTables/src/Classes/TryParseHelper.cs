using System;
using System.Globalization;

namespace CaldeZo.Classes
{
    /// <summary>
    /// Reads DataRow values without casts: each method gives the value, or its type's default for
    /// DBNull, null or a value that does not parse.
    /// </summary>
    public static class TryParseHelper
    {
        public static int TryParseInt(object value)
        {
            int result;
            int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
            return result;
        }

        public static string TryParseString(object value)
        {
            if (value == null || value is DBNull)
            {
                return null;
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Takes a bit column's bool, or a number (any nonzero number is true).
        /// </summary>
        public static bool TryParseBool(object value)
        {
            bool result;
            if (!bool.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out result))
            {
                result = TryParseInt(value) != 0;
            }
            return result;
        }

        public static DateTime TryParseDate(object value)
        {
            if (value is DateTime)
            {
                return (DateTime)value;
            }
            DateTime result;
            DateTime.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
            return result;
        }
    }
}
