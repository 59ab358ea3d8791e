/*
 * Answer kinds a question can take, numeric or text, with Portuguese labels.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum QuestionType
    {
        [EnumDescription("Número")]
        NUMERIC = 1,

        [EnumDescription("Texto")]
        TEXT = 2
    }
}
