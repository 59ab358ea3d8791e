/*
 * Two wallet entry kinds, gift card bonus credit and debit, labelled in Portuguese.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum WalletType
    {
        [EnumDescription("Crédito - Bônus Cartão")]
        GIFT_CARD_CREDIT = 1,

        [EnumDescription("Débito - Bônus Cartão")]
        GIFT_CARD_DEBIT = 2
    }
}
