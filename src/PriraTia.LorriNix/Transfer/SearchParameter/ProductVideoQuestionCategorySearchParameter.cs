/*
 * Filter by an optional video id and a required active flag.
 */
namespace PriraTia.LorriNix.Transfer.SearchParameter
{
    public class ProductVideoQuestionCategorySearchParameter : BaseSearchParameter
    {
        public int? ProductVideoId { get; set; }

        public bool IsActive { get; set; }
    }
}
