/*
 * Entity that PermissionBO looks up by its ChannelId string.
 */
namespace PriraTia.LorriNix.Transfer
{
    public class Permission : BaseEntity
    {
        public string ChannelId { get; set; }

        public string Description { get; set; }
    }
}
