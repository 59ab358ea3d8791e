/*
 * Four subscription plan periods, morning, afternoon, night and black, labelled in Portuguese
 * except BLACK, whose label stays in English.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum UserSubscriptionPlanType
    {
        [EnumDescription("Manhã")]
        MORNING = 1,

        [EnumDescription("Tarde")]
        AFTERNOON = 2,

        [EnumDescription("Noite")]
        NIGHT = 3,

        [EnumDescription("Black")]
        BLACK = 4
    }
}
