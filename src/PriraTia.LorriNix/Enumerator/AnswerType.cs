/*
 * Question answer kinds with display texts. The explicit values 1 to 3 keep each member's number
 * fixed if members are reordered.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum AnswerType
    {
        [EnumDescription("Múltipla escolha")]
        MULTIPLE_CHOICE = 1,

        [EnumDescription("Escolha única")]
        SINGLE_CHOICE = 2,

        [EnumDescription("Texto")]
        TEXT = 3
    }
}
