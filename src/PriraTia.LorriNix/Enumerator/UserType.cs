/*
 * Four user roles with Portuguese labels; ADMINISTRATOR and MANAGER share values 1 and 2 with
 * ProfileType, and OPERATOR and PROMOTER follow.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum UserType
    {
        [EnumDescription("Administrador")]
        ADMINISTRATOR = 1,

        [EnumDescription("Gerente")]
        MANAGER = 2,

        [EnumDescription("Operador")]
        OPERATOR = 3,

        [EnumDescription("Promotor")]
        PROMOTER = 4
    }
}
