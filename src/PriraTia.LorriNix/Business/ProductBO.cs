/*
 * Adds two Product list queries to the generic BOManager operations: by parent menu category
 * within a channel, and a user's featured list. Both go through a new ProductDAO, with begin and
 * end logging and BusinessException wrapping.
 */
namespace PriraTia.LorriNix.Business {
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Exception;
    using PriraTia.LorriNix.Persistence.DAO;
    using PriraTia.LorriNix.Transfer;

    /// <summary>
    /// BO class for Product
    /// </summary>
    public class ProductBO : BOManager<Product> {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Both arguments reach SelectByFatherMenuCategoryId unchanged. FatherMenuCategoryId is the
        /// field that Product and MenuCategory both carry.
        /// </summary>
        public IList<Product> GetByFatherMenuCategoryId(int fatherMenuCategoryId, string channelId) {
            _log.Info("Begin Method");
            IList<Product> result;
            try {
                var dao = new ProductDAO();
                result = dao.SelectByFatherMenuCategoryId(fatherMenuCategoryId, channelId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Takes a user id, not a product flag, and the DAO chooses which products form the
        /// featured list.
        /// </summary>
        public IList<Product> GetByFeaturedList(int userMobileId) {
            _log.Info("Begin Method");
            IList<Product> result;
            try {
                var dao = new ProductDAO();
                result = dao.SelectByFeaturedList(userMobileId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }
    }
}
