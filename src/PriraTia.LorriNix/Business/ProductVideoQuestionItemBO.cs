/*
 * Lists the items of one product video question through ProductVideoQuestionItemDAO, logging begin
 * and end around the call. A PersistenceException is rethrown as a BusinessException, so
 * persistence errors reach callers in business form.
 */
namespace PriraTia.LorriNix.Business {
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Exception;
    using PriraTia.LorriNix.Persistence.DAO;
    using PriraTia.LorriNix.Transfer;

    /// <summary>
    /// BO class for ProductVideoQuestionItem
    /// </summary>
    public class ProductVideoQuestionItemBO : BOManager<ProductVideoQuestionItem> {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The question id is passed straight to the DAO, and its result is returned unchanged.
        /// </summary>
        public IList<ProductVideoQuestionItem> GetByProductVideoQuestionId(int productVideoQuestionId) {
            _log.Info("Begin Method");
            IList<ProductVideoQuestionItem> result;
            try {
                var dao = new ProductVideoQuestionItemDAO();
                result = dao.SelectByProductVideoQuestionId(productVideoQuestionId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }
    }
}
