/*
 * Where an entry comes from, the cashier counter or the application, with Portuguese labels.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum SourceType
    {
        [EnumDescription("Boca do caixa")]
        CASHIER = 1,

        [EnumDescription("Aplicativo")]
        APPLICATION = 2
    }
}
