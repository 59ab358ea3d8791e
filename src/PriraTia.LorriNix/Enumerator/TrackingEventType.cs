/*
 * Three tracking event kinds, play, pause and answer; only ANSWER has a label that differs from
 * its English name.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum TrackingEventType
    {
        [EnumDescription("Play")]
        PLAY = 1,

        [EnumDescription("Pause")]
        PAUSE = 2,

        [EnumDescription("Respondeu")]
        ANSWER = 3
    }
}
