/*
 * Three plan tiers, each labelled through EnumDescription, with Portuguese used only for KIOSK.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum PlanType
    {
        [EnumDescription("Mini")]
        MINI = 1,

        [EnumDescription("Full")]
        FULL = 2,

        [EnumDescription("Quiosque")]
        KIOSK = 3
    }
}
