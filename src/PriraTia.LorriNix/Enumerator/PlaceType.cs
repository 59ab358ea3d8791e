/*
 * Lists the play and service areas a place can be, numbered 1 to 14 with no gaps, and gives each
 * one a Portuguese label through EnumDescription. Because numbering starts at 1, the default value
 * 0 of an uninitialised PlaceType matches none of these members.
 */
using PriraTia.LorriNix.Util;

namespace PriraTia.LorriNix.Enumerator
{
    public enum PlaceType
    {
        /// <summary>
        /// The explicit numbers fix each member's stored value, so reordering the members does not
        /// change any value.
        /// </summary>
        [EnumDescription("Espaço KidPlay/Piscina de Bolinhas")]
        KIDPLAY_PISCINA_BOLINHA = 1,

        [EnumDescription("Espaço Área Externa")]
        AREA_EXTERNA = 2,

        [EnumDescription("Espaço Games")]
        ESPACO_GAMES = 3,

        [EnumDescription("Espaço Palco")]
        ESPACO_PALCO = 4,

        [EnumDescription("Espaço Lego")]
        ESPACO_LEGO = 5,

        [EnumDescription("Veterinária")]
        VETERINARIA = 6,

        [EnumDescription("Mercadinho")]
        MERCADINHO = 7,

        [EnumDescription("Oficina")]
        OFICINA = 8,

        [EnumDescription("Camarim")]
        CAMARIM = 9,

        [EnumDescription("Espaço Copag")]
        ESPACO_COPAG = 10,

        [EnumDescription("Espaço Artes")]
        ESPACO_ARTES = 11,

        [EnumDescription("Casa da Árvore")]
        CASA_DA_ARVORE = 12,

        [EnumDescription("Espaço Baby")]
        ESPACO_BABY = 13,

        [EnumDescription("Espaço Eventos")]
        ESPACO_EVENTOS = 14,
    }
}
