/*
 * Three outcome levels, numbered 1 to 3, with no EnumDescription labels.
 */
namespace PriraTia.LorriNix.Enumerator
{
    public enum ResultStatus
    {
        SUCCESS = 1,
        SUCCESS_WARNING = 2,
        ERROR = 3
    }
}
