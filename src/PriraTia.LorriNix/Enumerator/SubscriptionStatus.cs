/*
 * Four subscription states, pending, valid, canceled and processing, each with a Portuguese
 * EnumDescription label and a fixed value from 1 to 4.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum SubscriptionStatus
    {
        [EnumDescription("Pendente")]
        PENDENT = 1,

        [EnumDescription("Válido")]
        VALID = 2,

        [EnumDescription("Cancelado")]
        CANCELED = 3,

        [EnumDescription("Processando")]
        PROCESSING = 4
    }
}
