/*
 * Two server environments, production and homologation, labelled in Portuguese through
 * EnumDescription.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum ServerType
    {
        [EnumDescription("Produção")]
        PRODUCTION = 1,
        [EnumDescription("Homologação")]
        HOMOLOGATION = 2
    }
}
