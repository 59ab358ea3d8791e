/*
 * Adds MenuCategory queries to the generic BOManager operations: active categories and a per-user
 * menu tree. Each is read through a new MenuCategoryDAO, with begin and end logging and
 * PersistenceException wrapped as BusinessException.
 */
namespace PriraTia.LorriNix.Business {
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Exception;
    using PriraTia.LorriNix.Persistence.DAO;
    using PriraTia.LorriNix.Transfer;

    /// <summary>
    /// BO class for MenuCategory
    /// </summary>
    public class MenuCategoryBO : BOManager<MenuCategory> {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Unlike the inherited GetAll, this goes through MenuCategoryDAO.SelectAllActive rather
        /// than DAOManager, so any filtering is decided there.
        /// </summary>
        public IList<MenuCategory> GetAllActive() {
            _log.Info("Begin Method");
            IList<MenuCategory> result;
            try {
                var dao = new MenuCategoryDAO();
                result = dao.SelectAllActive();
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// The user id is only forwarded, and the list comes back as the DAO builds it.
        /// </summary>
        public IList<MenuCategory> GetMenuTree(int userMobileId) {
            _log.Info("Begin Method");
            IList<MenuCategory> result;
            try {
                var dao = new MenuCategoryDAO();
                result = dao.SelectMenuTree(userMobileId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }
    }
}
