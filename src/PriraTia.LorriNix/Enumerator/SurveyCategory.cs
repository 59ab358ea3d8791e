/*
 * Four survey categories, security, quality, fun and modernity, each with a Portuguese label
 * through EnumDescription and numbered 1 to 4.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum SurveyCategory
    {
        [EnumDescription("Segurança")]
        SECURITY = 1,

        [EnumDescription("Qualidade")]
        QUALITY = 2,

        [EnumDescription("Diversão")]
        FUNNY = 3,

        [EnumDescription("Modernidade")]
        MODERNITY = 4
    }
}
