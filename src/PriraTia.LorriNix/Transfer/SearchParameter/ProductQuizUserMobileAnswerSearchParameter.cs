/*
 * Answer search filter. The nullable ids can be left unset, while IsActive always has a value.
 */
namespace PriraTia.LorriNix.Transfer.SearchParameter
{
    public class ProductQuizUserMobileAnswerSearchParameter : BaseSearchParameter
    {
        public int? UserMobileId { get; set; }

        public int? VideoId { get; set; }

        public int? QuestionId { get; set; }

        public bool IsActive { get; set; }
    }
}
