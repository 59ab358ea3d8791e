/*
 * Entity with only the BaseEntity fields and no members of its own.
 */
namespace PriraTia.LorriNix.Transfer
{
    public class ProductQuizItem : BaseEntity
    {
    }
}
