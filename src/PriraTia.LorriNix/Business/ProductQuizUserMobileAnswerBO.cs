/*
 * Reads the answers users gave to video quiz questions, filtered by video, by question, by user,
 * or by user and video together. It also reports whether a user has yet to answer a question. Each
 * method opens its own ProductQuizUserMobileAnswerDAO, logs begin and end, and rethrows
 * PersistenceException as BusinessException. Writes go through the inherited SaveOrUpdate.
 */
namespace PriraTia.LorriNix.Business {
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Exception;
    using PriraTia.LorriNix.Persistence.DAO;
    using PriraTia.LorriNix.Transfer;

    /// <summary>
    /// BO class for ProductQuizUserMobileAnswer
    /// </summary>
    public class ProductQuizUserMobileAnswerBO : BOManager<ProductQuizUserMobileAnswer> {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The filter is a ProductVideo id, matching the answer's ProductVideoId field.
        /// </summary>
        public IList<ProductQuizUserMobileAnswer> GetByProductVideoId(int productVideoId) {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobileAnswer> result;
            try {
                var dao = new ProductQuizUserMobileAnswerDAO();
                result = dao.SelectByProductVideoId(productVideoId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// The filter is a question id only, with no user restriction in the arguments.
        /// </summary>
        public IList<ProductQuizUserMobileAnswer> GetByQuestionId(int questionId) {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobileAnswer> result;
            try {
                var dao = new ProductQuizUserMobileAnswerDAO();
                result = dao.SelectByQuestionId(questionId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Returns the user's answers as the DAO lists them.
        /// </summary>
        public IList<ProductQuizUserMobileAnswer> GetByUserMobileId(int userMobileId) {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobileAnswer> result;
            try {
                var dao = new ProductQuizUserMobileAnswerDAO();
                result = dao.SelectByUserMobileId(userMobileId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Narrows to one user and one video, with the user given first and the video second.
        /// </summary>
        public IList<ProductQuizUserMobileAnswer> GetByUserMobileIdAndVideoId(int userMobileId, int productVideoId) {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobileAnswer> result;
            try {
                var dao = new ProductQuizUserMobileAnswerDAO();
                result = dao.SelectByUserMobileIdAndVideoId(userMobileId, productVideoId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// ProductVideo.LoadProductVideoQuestionFullNotViewed calls this once per question, so it
        /// runs one DAO query for each question of a video.
        /// </summary>
        public bool WasNotAnsweredYet(int userMobileId, int questionId) {
            _log.Info("Begin Method");
            bool result;
            try {
                var dao = new ProductQuizUserMobileAnswerDAO();
                // The DAO method takes the question id first, so the arguments are swapped
                // relative to this method's own order. The result is true only when the list is
                // empty; for example, a count of 2 gives false.
                result = dao.SelectByQuestionIdAndUserMobileId(questionId, userMobileId).Count == 0;
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }
    }
}
