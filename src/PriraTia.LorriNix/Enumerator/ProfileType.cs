/*
 * Two profile levels with Portuguese labels, numbered the same as ADMINISTRATOR and MANAGER in
 * UserType.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum ProfileType
    {
        [EnumDescription("Administrador")]
        ADMINISTRATOR = 1,

        [EnumDescription("Gerente")]
        MANAGER = 2,
    }
}
