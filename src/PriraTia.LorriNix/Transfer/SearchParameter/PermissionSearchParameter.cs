/*
 * Search filter for permissions by channel id and active flag.
 */
namespace PriraTia.LorriNix.Transfer.SearchParameter
{
    public class PermissionSearchParameter : BaseSearchParameter
    {
        public string ChannelId { get; set; }

        public bool IsActive { get; set; }
    }
}
