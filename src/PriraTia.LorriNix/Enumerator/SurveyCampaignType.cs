/*
 * Whether a survey campaign is passive or active, each labelled in Portuguese through
 * EnumDescription.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum SurveyCampaignType
    {
        [EnumDescription("Passiva")]
        PASSIVE = 1,

        [EnumDescription("Ativa")]
        ACTIVE = 2
    }
}
