/*
 * Converts between DateTime values and strings in FormatString. The default format is a four-digit
 * year, month and day, then 24-hour hours, minutes and seconds, joined by a space. Both
 * ConvertFrom and ConvertTo choose the direction from the value's runtime type: a string is parsed
 * into a DateTime, and a DateTime is formatted into a string with the invariant culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace TORVATRA.Unity.Api
{
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    internal class TorvatraDateTimeConverter : TypeConverter
    {
        public TorvatraDateTimeConverter()
        {
            this.FormatString = "yyyy-MM-dd HH:mm:ss";
        }

        public virtual string FormatString { get; set; }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string) || destinationType == typeof(DateTime) || destinationType == typeof(DateTime?))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string) || sourceType == typeof(DateTime) || sourceType == typeof(DateTime?))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // ParseExact requires the whole string to match FormatString and throws
                // FormatException otherwise; the culture argument passed in is not used.
                return DateTime.ParseExact((string)value, this.FormatString, CultureInfo.InvariantCulture);
            }
            if (value is DateTime)
            {
                DateTime dt = (DateTime)value;
                return dt.ToString(this.FormatString, CultureInfo.InvariantCulture);
            }
            if (value is DateTime?)
            {
                if (value == null)
                {
                    return null;
                }
                return ((DateTime?)value).Value.ToString(this.FormatString);
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value == null)
            {
                return value;
            }
            // Returns the value unchanged when it already has the requested type, including a
            // DateTime requested as DateTime?.
            if (destinationType == value.GetType() || Nullable.GetUnderlyingType(destinationType) == value.GetType())
            {
                return value;
            }
            if (CanConvertTo(context, destinationType))
            {
                // Delegates to ConvertFrom, which converts by the value's type. A DateTime asked
                // for as a string is therefore formatted, and a string asked for as a DateTime is
                // parsed.
                return ConvertFrom(context, culture, value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
