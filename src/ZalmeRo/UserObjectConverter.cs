using System;
using System.ComponentModel;
using System.Collections.Generic;


namespace ZalmeRo
{
    /// <summary>
    /// UserCollection Converter is needed to perform the list of event 
    /// arguments in the same manner as the other collection with 
    /// the addition to the following option 
    /// "Click on the experession to open the UserCollection Editor" to its inherit 
    /// and also to remove or sort the list of event arguments.
    /// </summary>
    class UserObjectConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// These lists are drawn as empty text, so an expandable row shows no type name and only
        /// its children.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is List<EDIDCell>)
            {
                return "";
            }
            else if (destType == typeof(string) && value is List<CEAShortVideoDescriptor>)
            {
                return "";
            }
            else if (destType == typeof(string) && value is List<CEAShortAudioDescriptor>)
            {
                return "";
            }
            else if (destType == typeof(string) && value is List<EDIDStandardTimingID>)
            {
                return "";
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }

    /// <summary>
    /// The same empty-text display is used for UserCollection-typed properties such as the audio
    /// descriptor list.
    /// </summary>
    class UserCollectionConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is UserCollection)
            {
                return "";
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
