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

        public decimal GetRatingAvgByVideoId(int productVideoId) {
            _log.Info("Begin Method");
            decimal result;
            try {
                var dao = new ProductQuizUserMobilePrizeDAO();
                IList<ProductQuizUserMobilePrize> answersWithRating =
                    dao.SelectByVideoId(productVideoId);
                if (answersWithRating != null && answersWithRating.Count > 0) {
                    answersWithRating =
                        answersWithRating.Where(x => x.Rating.HasValue).ToList();
                }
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

        public decimal GetModulePercentage(int userMobileId, int productId) {
            try {
                decimal result = 0;
                IList<ProductQuizUserMobilePrize> answersWithView = GetByUserMobileIdAndProductId(userMobileId, productId);
                IList<ProductVideo> videos;
                if (answersWithView != null && answersWithView.Count > 0) {
                    answersWithView = answersWithView.Where(x => x.WasView == true).ToList();
                }
                var service = new ProductVideoBO();
                videos = service.GetByProductId(productId);
                if (answersWithView != null && answersWithView.Count > 0
                 && videos != null && videos.Count > 0) {
                    result = ((decimal)answersWithView.Count / (decimal)videos.Count) * 100;
                }
                return result;
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }
        }

        public bool MakePrize(int userId, int productVideoId) {
            bool prize = false;
            try {
                var iProductQuizUserMobileAnswerService = new ProductQuizUserMobileAnswerBO();
                IList<ProductQuizUserMobileAnswer> questionsOK
                    = iProductQuizUserMobileAnswerService.GetByUserMobileIdAndVideoId(userId, productVideoId);
                var iProductVideoQuestionService = new ProductVideoQuestionBO();
                IList<ProductVideoQuestion> questions
                    = iProductVideoQuestionService.GetByProductVideoId(productVideoId);
                var iUserMobileService = new UserMobileBO();
                UserMobile userMobile = iUserMobileService.GetById(userId);
                var iProductVideoService = new ProductVideoBO();
                ProductVideo video = iProductVideoService.GetById(productVideoId);

                System.Func<AnswerType, bool> isGraded = type =>
                        type == AnswerType.MULTIPLE_CHOICE
                    || type == AnswerType.SINGLE_CHOICE;
                var numberOfAnswersOk = 
                    (questionsOK != null && questionsOK.Count > 0) ?
                    questionsOK.Where(x => x.AnswerCorrect == true && isGraded(x.AnswerType)).Count() : 0;
                var numberOfMultipleChoice =
                    (questions != null && questions.Count > 0) ?
                    questions.Where(x => isGraded(x.AnswerType)).Count() : 0;
                var minCorrectAnswer = (video.MinCorrectAnswer.HasValue) ? video.MinCorrectAnswer.Value : 0;

                var prizeValue = (numberOfMultipleChoice > 0) ?
                    ((decimal)numberOfAnswersOk / (decimal)numberOfMultipleChoice) * 100 > (decimal)minCorrectAnswer :
                    false;

                var numPrize = (prizeValue) ? video.Prize : decimal.Zero;

                var iProductQuizUserMobilePrizeService = new ProductQuizUserMobilePrizeBO();
                ProductQuizUserMobilePrize pqump
                    = iProductQuizUserMobilePrizeService.GetByUserMobileIdAndVideoId(userId, productVideoId);
                if (pqump == null) {
                    pqump = new ProductQuizUserMobilePrize();
                    pqump.IsActive = true;
                    pqump.UserMobileId = userId;
                    pqump.ProductVideoId = productVideoId;
                }
                pqump.Prize = numPrize;
                pqump = iProductQuizUserMobilePrizeService.SaveOrUpdate(pqump, 1);
                prize = (pqump.Prize > decimal.Zero);
                pqump = UpdateAnswerCount(questionsOK, userMobile, video);
                if (prizeValue && !pqump.WasIntegrated && !pqump.HasWon) {
                    ClubeLGManager.EarnPoint(userMobile, video, pqump);
                }
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }
            return prize;
        }

        private ProductQuizUserMobilePrize UpdateAnswerCount(IList<ProductQuizUserMobileAnswer> answer, UserMobile userMobile, ProductVideo video) {
            var service = new ProductQuizUserMobilePrizeBO();
            ProductQuizUserMobilePrize userMobilePrize
                = service.GetByUserMobileIdAndVideoId(userMobile.Id, video.Id);
            userMobilePrize.AnsweredQuestionsCount = answer.Count;
            userMobilePrize.CorrectAnsweredQuestionCount = answer.Where(x => x.AnswerCorrect).Count();
            userMobilePrize = service.SaveOrUpdate(userMobilePrize, 1);
            return userMobilePrize;
        }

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

        public IList<ProductQuizUserMobilePrize> ResetView(int productVideoId) {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobilePrize> result;
            try {
                var dao = new ProductQuizUserMobilePrizeDAO();
                result = dao.SelectByVideoId(productVideoId);
                foreach (ProductQuizUserMobilePrize pqump in result) {
                    pqump.DtWasView = null;
                    pqump.WasView = null;
                    pqump.DtRating = null;
                    pqump.Rating = null;
                    SaveOrUpdate(pqump, 1);
                }
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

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
