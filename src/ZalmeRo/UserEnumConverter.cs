using System;

using System.ComponentModel;
using System.Globalization;

namespace ZalmeRo
{
    /// <summary>
    /// UserEnumConverter class.
    /// </summary>
    internal class UserEnumConverter : EnumConverter
    {
        /// <summary>
        /// Kept because both conversion directions reflect over this enum type.
        /// </summary>
        private Type _enumType;


        /// <summary>
        /// UserEnumConverter constructor
        /// </summary>
        /// <param name="type"></param>
        public UserEnumConverter(Type type)
            : base(type)
        {
            _enumType = type;
        }


        /// <summary>
        /// Checks to see if the context can convert to the destination type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return destType == typeof(string);
        }


        /// <summary>
        /// Method used to convert from an enumeration type to a string.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            // Enum.GetName returns null when the value matches no named member, and GetField(null)
            // then throws, so only defined enum values can be converted.
            System.Reflection.FieldInfo fi = _enumType.GetField(Enum.GetName(_enumType, value));
            DescriptionAttribute descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(
                fi, typeof(DescriptionAttribute));
            // A member with a Description attribute shows that text in the grid; any other member
            // falls back to its own name.
            if (descriptionAttribute != null)
                return descriptionAttribute.Description;
            else
                return value.ToString();
        }


        /// <summary>
        /// Determines if conversion from the specified source type is possible.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="srcType"></param>
        /// <returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }


        /// <summary>
        /// Method used to convert a value from a string to an enumeration type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // The description is looked up first so a string picked from the grid maps back to its
            // member; the first member whose description matches wins.
            foreach (System.Reflection.FieldInfo fi in _enumType.GetFields())
            {
                DescriptionAttribute descriptionAttribute =
                    (DescriptionAttribute)Attribute.GetCustomAttribute(
                        fi, typeof(DescriptionAttribute));

                if ((descriptionAttribute != null) && ((string)value == descriptionAttribute.Description))
                    return Enum.Parse(_enumType, fi.Name);
            }
            // Falls back to parsing the member name, which throws if the string is neither a
            // description nor a name.
            return Enum.Parse(_enumType, (string)value);
        }
    }
}
