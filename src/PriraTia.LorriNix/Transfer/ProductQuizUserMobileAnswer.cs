/*
 * One user's answer to a video quiz question. It holds ids beside the string fields ProductQuiz
 * and ProductQuizItem, plus on-demand loaders for the user and the video. Each loader does a fresh
 * GetById through its BO on every call and overwrites the property, so a BusinessException can
 * surface from it.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;

namespace PriraTia.LorriNix.Transfer
{
    public class ProductQuizUserMobileAnswer : BaseEntity
    {
        public int UserMobileId { get; set; }

        public int ProductVideoId { get; set; }

        public int ProductQuizId { get; set; }

        public int ProductQuizItemId { get; set; }

        public string ProductQuiz { get; set; }

        public string ProductQuizItem { get; set; }

        public bool AnswerCorrect { get; set; }

        public AnswerType AnswerType { get; set; }

        public UserMobile UserMobile { get; set; }

        public ProductVideo ProductVideo { get; set; }

        public void LoadUserMobile()
        {
            this.UserMobile = new UserMobileBO().GetById(this.UserMobileId);
        }

        public void LoadProductVideo()
        {
            this.ProductVideo = new ProductVideoBO().GetById(this.ProductVideoId);
        }
    }
}
