/*
 * Entity with only the BaseEntity fields: id, active flag and timestamps.
 */
namespace PriraTia.LorriNix.Transfer
{
    public class IntegrationHistory : BaseEntity
    {
    }
}
