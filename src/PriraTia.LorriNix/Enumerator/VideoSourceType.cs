/*
 * Two video sources, MANUAL and YOUTUBE, each labelled through EnumDescription.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum VideoSourceType
    {
        [EnumDescription("Manual")]
        MANUAL = 1,

        [EnumDescription("Youtube")]
        YOUTUBE = 2
    }
}
