/*
 * Reads LastVideoClubeLG rows for a user and a channel through LastVideoClubeLGDAO. It logs begin
 * and end and turns persistence failures into BusinessException.
 */
namespace PriraTia.LorriNix.Business {
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Exception;
    using PriraTia.LorriNix.Persistence.DAO;
    using PriraTia.LorriNix.Transfer;

    /// <summary>
    /// BO class for LastVideoClubeLG
    /// </summary>
    public class LastVideoClubeLGBO {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public IList<LastVideoClubeLG> GetAllVideo(int userMobileId, string channelId) {
            _log.Info("Begin Method");
            IList<LastVideoClubeLG> result;
            try {
                var dao = new LastVideoClubeLGDAO();
                // The DAO list is returned as is. When the DAO throws, "End Method" is not logged
                // because the BusinessException leaves first.
                result = dao.SelectAllVideo(userMobileId, channelId);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }
    }
}
