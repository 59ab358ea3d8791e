/*
 * Adds User lookups to the generic BOManager operations: by id through the inherited GetById, and
 * by email through a new UserDAO with BusinessException wrapping.
 */
namespace PriraTia.LorriNix.Business {
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Exception;
    using PriraTia.LorriNix.Persistence.DAO;
    using PriraTia.LorriNix.Transfer;

    /// <summary>
    /// BO class for User
    /// </summary>
    public class UserBO : BOManager<User> {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public User GetUserById(int id) {
            // Plain alias of GetById, so it logs nothing of its own.
            return GetById(id);
        }

        public User GetUserByEmail(string email) {
            _log.Info("Begin Method");
            User result;
            try {
                var dao = new UserDAO();
                // The email string is passed unchanged, and whatever SelectByEmail returns for no
                // match is returned as well.
                result = dao.SelectByEmail(email);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }
    }
}
