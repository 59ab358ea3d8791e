/*
 * Report filter whose four ids are all nullable, so each can be left unset.
 */
namespace PriraTia.LorriNix.Transfer.SearchParameter
{
    public class ReportSearchParameter : BaseSearchParameter
    {
        public int? UserMobileId { get; set; }

        public int? VideoId { get; set; }

        public int? MenuCategoryId { get; set; }

        public int? PermissionId { get; set; }
    }
}
