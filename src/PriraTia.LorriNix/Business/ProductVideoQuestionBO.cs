/*
 * Lists the questions attached to a product video through ProductVideoQuestionDAO, turning
 * PersistenceException into BusinessException. MakePrize counts the graded questions in this list
 * to get its score denominator.
 */
namespace PriraTia.LorriNix.Business {
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Exception;
    using PriraTia.LorriNix.Persistence.DAO;
    using PriraTia.LorriNix.Transfer;

    /// <summary>
    /// BO class for ProductVideoQuestion
    /// </summary>
    public class ProductVideoQuestionBO : BOManager<ProductVideoQuestion> {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The list is returned as the DAO gives it, and may be null or empty; MakePrize treats
        /// both as no graded questions.
        /// </summary>
        public IList<ProductVideoQuestion> GetByProductVideoId(int videoId) {
            _log.Info("Begin Method");
            IList<ProductVideoQuestion> result;
            try {
                var dao = new ProductVideoQuestionDAO();
                result = dao.SelectByProductVideoId(videoId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }
    }
}
