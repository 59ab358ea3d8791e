/*
 * Adds Permission lookups to the generic BOManager operations: all active permissions, and one
 * permission by its channel id. Each goes through a new PermissionDAO, with begin and end logging
 * and persistence errors rewrapped as BusinessException.
 */
namespace PriraTia.LorriNix.Business {
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Exception;
    using PriraTia.LorriNix.Persistence.DAO;
    using PriraTia.LorriNix.Transfer;

    /// <summary>
    /// BO class for Permission
    /// </summary>
    public class PermissionBO : BOManager<Permission> {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Goes through PermissionDAO instead of the inherited DAOManager path.
        /// </summary>
        public IList<Permission> GetAllActive() {
            _log.Info("Begin Method");
            IList<Permission> result;
            try {
                var dao = new PermissionDAO();
                result = dao.SelectAllActive();
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Returns exactly what SelectByChannelId yields for the channel id string, which is passed
        /// through without trimming or case change.
        /// </summary>
        public Permission GetByChannelId(string channelId) {
            _log.Info("Begin Method");
            Permission result;
            try {
                var dao = new PermissionDAO();
                result = dao.SelectByChannelId(channelId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }
    }
}
