/*
 * Turns an enum value into its EnumDescription text through reflection.
 */
using System;
using System.Reflection;

namespace PriraTia.LorriNix.Util
{
    public static class EnumHelper
    {
        public static string GetDescription(Enum value)
        {
            // A value with no declared member, such as (AnswerType)7, has ToString "7", so no
            // field is found and "7" itself is returned. AnswerType.TEXT gives its attribute text.
            FieldInfo field = value.GetType().GetField(value.ToString());
            EnumDescriptionAttribute attribute = field == null ? null : (EnumDescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(EnumDescriptionAttribute));

            return attribute != null ? attribute.Description : value.ToString();
        }
    }
}
