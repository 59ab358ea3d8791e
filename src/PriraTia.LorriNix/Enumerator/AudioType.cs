/*
 * Video audio kinds, dubbed or subtitled, with display texts that EnumHelper reads.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum AudioType
    {
        [EnumDescription("Dublado")]
        DUBBED = 1,

        [EnumDescription("Legendado")]
        SUBTITLED = 2
    }
}
