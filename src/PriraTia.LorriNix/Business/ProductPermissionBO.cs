/*
 * Reads product-to-permission links by product id and deletes them by product id or by permission
 * id. Each call builds its own ProductPermissionDAO and rethrows any PersistenceException as a
 * BusinessException, so callers only handle business-layer errors. The begin and end log lines
 * bracket the DAO call, and the end line is not written when the DAO fails.
 */
namespace PriraTia.LorriNix.Business {
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Exception;
    using PriraTia.LorriNix.Persistence.DAO;
    using PriraTia.LorriNix.Transfer;

    /// <summary>
    /// BO class for ProductPermission
    /// </summary>
    public class ProductPermissionBO : BOManager<ProductPermission> {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns the list exactly as the DAO selects it. The null start value is replaced only
        /// when the select succeeds.
        /// </summary>
        public IList<ProductPermission> GetByProductId(int productId) {
            _log.Info("Begin Method");
            IList<ProductPermission> result = null;
            try {
                var dao = new ProductPermissionDAO();
                result = dao.SelectByProductId(productId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Removes the links the DAO matches to the product id. Nothing is returned, so success
        /// shows only as the absence of a BusinessException.
        /// </summary>
        public void DeleteByProductId(int productId) {
            _log.Info("Begin Method");
            try {
                var dao = new ProductPermissionDAO();
                dao.DeleteByProductId(productId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
        }

        /// <summary>
        /// Same as DeleteByProductId, but matches the links on the permission id instead of the
        /// product id.
        /// </summary>
        public void DeleteByPermissionId(int permissionId) {
            _log.Info("Begin Method");
            try {
                var dao = new ProductPermissionDAO();
                dao.DeleteByPermissionId(permissionId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
        }
    }
}
