/*
 * Reads product videos for the business layer: by product, all active ones, those a mobile user
 * may see on a channel, and the last one. Each method creates its own ProductVideoDAO, logs begin
 * and end, and rethrows PersistenceException as BusinessException. Other BOs use GetByProductId as
 * the denominator of the module percentage and GetById to load a video's prize and minimum score.
 */
namespace PriraTia.LorriNix.Business {
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Exception;
    using PriraTia.LorriNix.Persistence.DAO;
    using PriraTia.LorriNix.Transfer;

    /// <summary>
    /// BO class for ProductVideo
    /// </summary>
    public class ProductVideoBO : BOManager<ProductVideo> {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The video count returned here is what ProductQuizUserMobilePrizeBO divides viewed
        /// records by.
        /// </summary>
        public IList<ProductVideo> GetByProductId(int productId) {
            _log.Info("Begin Method");
            IList<ProductVideo> result;
            try {
                var dao = new ProductVideoDAO();
                result = dao.SelectByProductId(productId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Which videos count as active is decided by SelectAllActive in the DAO.
        /// </summary>
        public IList<ProductVideo> GetAllActive() {
            _log.Info("Begin Method");
            IList<ProductVideo> result;
            try {
                var dao = new ProductVideoDAO();
                result = dao.SelectAllActive();
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Passes the user id and channel id straight to SelectAllPermission, which does the
        /// permission filtering.
        /// </summary>
        public IList<ProductVideo> GetAllByPermission(int userMobileId, string channelId) {
            _log.Info("Begin Method");
            IList<ProductVideo> result;
            try {
                var dao = new ProductVideoDAO();
                result = dao.SelectAllPermission(userMobileId, channelId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Returns a single video, whichever one the DAO's SelectLastVideo picks.
        /// </summary>
        public ProductVideo GetLastVideo() {
            _log.Info("Begin Method");
            ProductVideo result;
            try {
                var dao = new ProductVideoDAO();
                result = dao.SelectLastVideo();
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }
    }
}
