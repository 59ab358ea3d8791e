/*
 * Links a ProductId to a ChannelId string, the same key that Permission carries.
 */
namespace PriraTia.LorriNix.Transfer
{
    public class ProductPermission : BaseEntity
    {
        public int ProductId { get; set; }

        public string ChannelId { get; set; }
    }
}
