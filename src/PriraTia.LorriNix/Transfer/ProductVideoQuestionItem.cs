/*
 * One answer option of a question, flagged when it is a correct one.
 */
namespace PriraTia.LorriNix.Transfer
{
    public class ProductVideoQuestionItem : BaseEntity
    {
        public int ProductVideoQuestionId { get; set; }

        public string AnswerOption { get; set; }

        public bool AnswerCorrect { get; set; }
    }
}
