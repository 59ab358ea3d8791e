/*
 * Attaches a fixed display text to an enum member. AttributeUsage limits it to fields, which is
 * what enum members are.
 */
using System;

namespace PriraTia.LorriNix.Util
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDescriptionAttribute : Attribute
    {
        public EnumDescriptionAttribute(string description)
        {
            this.Description = description;
        }

        public string Description { get; private set; }
    }
}
