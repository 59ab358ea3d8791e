/*
 * Two prize kinds for a survey campaign, wallet or points, with Portuguese labels.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum SurveyCampaignPrizeType
    {
        [EnumDescription("Carteira")]
        WALLET = 1,

        [EnumDescription("Pontos")]
        POINT = 2
    }
}
