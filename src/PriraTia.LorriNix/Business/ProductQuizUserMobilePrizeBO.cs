/*
 * Keeps one prize record per mobile user and video, holding the prize amount, view and rating
 * marks, and answer counts. Reads go through ProductQuizUserMobilePrizeDAO, with persistence
 * errors rethrown as BusinessException. The records feed two figures: a video's average rating and
 * a user's share of viewed videos in a product. MakePrize reads the user's answers, the video's
 * questions, the user and the video from sibling BOs and grades the quiz. It saves the prize on
 * the record, reloads that record to store answer counts, and calls EarnPoint for a won quiz not
 * already marked as integrated or won.
 */
namespace PriraTia.LorriNix.Business {
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Enumerator;
    using PriraTia.LorriNix.Exception;
    using PriraTia.LorriNix.Mechanism;
    using PriraTia.LorriNix.Persistence.DAO;
    using PriraTia.LorriNix.Transfer;

    /// <summary>
    /// BO class for ProductQuizUserMobilePrize
    /// </summary>
    public class ProductQuizUserMobilePrizeBO : BOManager<ProductQuizUserMobilePrize> {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public IList<ProductQuizUserMobilePrize> GetByUserMobileId(int userMobileId) {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobilePrize> result;
            try {
                var dao = new ProductQuizUserMobilePrizeDAO();
                result = dao.SelectByUserMobileId(userMobileId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Averages only the records that carry a rating, as decimal, and yields zero when no
        /// record is rated.
        /// </summary>
        public decimal GetRatingAvgByVideoId(int productVideoId) {
            _log.Info("Begin Method");
            decimal result;
            try {
                var dao = new ProductQuizUserMobilePrizeDAO();
                IList<ProductQuizUserMobilePrize> answersWithRating =
                    dao.SelectByVideoId(productVideoId);
                // Drops unrated records so that a missing rating is not counted as zero. Example:
                // ratings 4, 5 and none average to 4.5, not 3.
                if (answersWithRating != null && answersWithRating.Count > 0) {
                    answersWithRating =
                        answersWithRating.Where(x => x.Rating.HasValue).ToList();
                }
                // The count check avoids Average throwing on an empty sequence after the filter.
                result = (answersWithRating != null
                        && answersWithRating.Count > 0) ?
                    answersWithRating.Average(x => (decimal)x.Rating.Value) :
                    decimal.Zero;
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }
            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Gives the share of the product's videos that the user has viewed, as a percentage.
        /// Example: 3 records with WasView true and 4 videos gives (3/4)*100 = 75.
        /// </summary>
        public decimal GetModulePercentage(int userMobileId, int productId) {
            try {
                decimal result = 0;
                IList<ProductQuizUserMobilePrize> answersWithView = GetByUserMobileIdAndProductId(userMobileId, productId);
                IList<ProductVideo> videos;
                if (answersWithView != null && answersWithView.Count > 0) {
                    // Comparing with true keeps only records whose nullable WasView is set and
                    // true, so null and false are both excluded.
                    answersWithView = answersWithView.Where(x => x.WasView == true).ToList();
                }
                var service = new ProductVideoBO();
                videos = service.GetByProductId(productId);
                // Both counts must be positive: a zero video count would divide by zero, and zero
                // viewed records already yields the default of 0.
                if (answersWithView != null && answersWithView.Count > 0
                 && videos != null && videos.Count > 0) {
                    // The decimal cast keeps the fraction. Integer division would turn 3/4 into 0.
                    result = ((decimal)answersWithView.Count / videos.Count) * 100;
                }
                return result;
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }
        }

        /// <summary>
        /// Grades the user's quiz on a video and returns true when the saved prize is above zero.
        /// The userId argument is used as the mobile user id in every lookup.
        /// </summary>
        public bool MakePrize(int userId, int productVideoId) {
            bool prize = false;
            try {
                var productQuizUserMobileAnswerBO = new ProductQuizUserMobileAnswerBO();
                IList<ProductQuizUserMobileAnswer> answers
                    = productQuizUserMobileAnswerBO.GetByUserMobileIdAndVideoId(userId, productVideoId);
                var productVideoQuestionBO = new ProductVideoQuestionBO();
                IList<ProductVideoQuestion> questions
                    = productVideoQuestionBO.GetByProductVideoId(productVideoId);
                var userMobileBO = new UserMobileBO();
                UserMobile userMobile = userMobileBO.GetById(userId);
                var productVideoBO = new ProductVideoBO();
                ProductVideo video = productVideoBO.GetById(productVideoId);

                // Only multiple-choice and single-choice questions are graded. Other answer types
                // count toward neither the numerator nor the denominator.
                System.Func<AnswerType, bool> isGraded = type =>
                        type == AnswerType.MULTIPLE_CHOICE
                    || type == AnswerType.SINGLE_CHOICE;
                var numberOfAnswersOk = 
                    (answers != null && answers.Count > 0) ?
                    answers.Where(x => x.AnswerCorrect == true && isGraded(x.AnswerType)).Count() : 0;
                var numberOfMultipleChoice =
                    (questions != null && questions.Count > 0) ?
                    questions.Where(x => isGraded(x.AnswerType)).Count() : 0;
                // A video with no minimum set is treated as 0, so any graded correct answer then
                // wins.
                var minCorrectAnswer = (video.MinCorrectAnswer.HasValue) ? video.MinCorrectAnswer.Value : 0;

                // The score must be strictly greater than the minimum. Example: 3 of 4 correct is
                // 75; it wins against a minimum of 70 and loses against a minimum of 75. A video
                // with no graded questions is never won.
                var won = (numberOfMultipleChoice > 0) ?
                    ((decimal)numberOfAnswersOk / numberOfMultipleChoice) * 100 > minCorrectAnswer :
                    false;

                var numPrize = (won) ? video.Prize : decimal.Zero;

                var productQuizUserMobilePrizeBO = new ProductQuizUserMobilePrizeBO();
                ProductQuizUserMobilePrize userMobilePrize
                    = productQuizUserMobilePrizeBO.GetByUserMobileIdAndVideoId(userId, productVideoId);
                // A new record is created only when none exists for this user and video, so
                // repeated calls update one record.
                if (userMobilePrize == null) {
                    userMobilePrize = new ProductQuizUserMobilePrize();
                    userMobilePrize.IsActive = true;
                    userMobilePrize.UserMobileId = userId;
                    userMobilePrize.ProductVideoId = productVideoId;
                }
                userMobilePrize.Prize = numPrize;
                // This save must come first: UpdateAnswerCount reloads the record by user and
                // video id and expects it to exist.
                userMobilePrize = productQuizUserMobilePrizeBO.SaveOrUpdate(userMobilePrize, 1);
                // The return value is decided here from the saved prize, before the answer counts
                // are written.
                prize = (userMobilePrize.Prize > decimal.Zero);
                userMobilePrize = UpdateAnswerCount(answers, userMobile, video);
                // The flags are read from the record returned by the second save, so EarnPoint is
                // skipped for records already marked as integrated or won.
                if (won && !userMobilePrize.WasIntegrated && !userMobilePrize.HasWon) {
                    ClubeLGManager.EarnPoint(userMobile, video, userMobilePrize);
                }
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }
            return prize;
        }

        /// <summary>
        /// Reloads the prize record and stores how many answers the user gave and how many were
        /// correct. Unlike the grading in MakePrize, this correct count includes every answer type.
        /// </summary>
        private ProductQuizUserMobilePrize UpdateAnswerCount(IList<ProductQuizUserMobileAnswer> answers, UserMobile userMobile, ProductVideo video) {
            var service = new ProductQuizUserMobilePrizeBO();
            ProductQuizUserMobilePrize userMobilePrize
                = service.GetByUserMobileIdAndVideoId(userMobile.Id, video.Id);
            userMobilePrize.AnsweredQuestionsCount = answers.Count;
            userMobilePrize.CorrectAnsweredQuestionCount = answers.Where(x => x.AnswerCorrect).Count();
            userMobilePrize = service.SaveOrUpdate(userMobilePrize, 1);
            return userMobilePrize;
        }

        /// <summary>
        /// Returns the single record for the user and video pair as the DAO selects it; MakePrize
        /// treats a null result as no record yet.
        /// </summary>
        public ProductQuizUserMobilePrize GetByUserMobileIdAndVideoId(int userMobileId, int videoId) {
            _log.Info("Begin Method");
            ProductQuizUserMobilePrize result;
            try {
                var dao = new ProductQuizUserMobilePrizeDAO();
                result = dao.SelectByUserMobileIdAndVideoId(userMobileId, videoId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Clears the view and rating marks and their dates on each record of the video, saving the
        /// records one at a time. It returns the same list objects with the cleared values.
        /// </summary>
        public IList<ProductQuizUserMobilePrize> ResetView(int productVideoId) {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobilePrize> result;
            try {
                var dao = new ProductQuizUserMobilePrizeDAO();
                result = dao.SelectByVideoId(productVideoId);
                foreach (ProductQuizUserMobilePrize userMobilePrize in result) {
                    userMobilePrize.DtWasView = null;
                    userMobilePrize.WasView = null;
                    userMobilePrize.DtRating = null;
                    userMobilePrize.Rating = null;
                    SaveOrUpdate(userMobilePrize, 1);
                }
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Supplies the per-product record list that GetModulePercentage filters by WasView.
        /// </summary>
        public IList<ProductQuizUserMobilePrize> GetByUserMobileIdAndProductId(int userMobileId, int productId) {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobilePrize> result;
            try {
                var dao = new ProductQuizUserMobilePrizeDAO();
                result = dao.SelectByUserMobileIdAndProductId(userMobileId, productId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }
    }
}
