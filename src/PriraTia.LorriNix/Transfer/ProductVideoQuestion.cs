/*
 * Quiz question of a video, with its AnswerType and the options that
 * LoadProductVideoQuestionFullNotViewed places in QuestionItemList. Showtime is kept as a string.
 */
using System.Collections.Generic;
using PriraTia.LorriNix.Enumerator;

namespace PriraTia.LorriNix.Transfer
{
    public class ProductVideoQuestion : BaseEntity
    {
        public int ProductVideoId { get; set; }

        public string Question { get; set; }

        public string Showtime { get; set; }

        public AnswerType AnswerType { get; set; }

        public IList<ProductVideoQuestionItem> QuestionItemList { get; set; }
    }
}
