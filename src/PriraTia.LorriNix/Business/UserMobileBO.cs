/*
 * Looks up app users by id, email or token, and signs one in by storing a session id on the stored
 * record. Authenticate chains GetUserByEmail into the inherited SaveOrUpdate, so a sign-in is a
 * read followed by a write.
 */
namespace PriraTia.LorriNix.Business {
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Exception;
    using PriraTia.LorriNix.Persistence.DAO;
    using PriraTia.LorriNix.Transfer;

    /// <summary>
    /// BO class for UserMobile
    /// </summary>
    public class UserMobileBO : BOManager<UserMobile> {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public UserMobile GetUserById(int id) {
            // Alias of the inherited GetById, without extra logging.
            return GetById(id);
        }

        public UserMobile GetUserByEmail(string email) {
            _log.Info("Begin Method");
            UserMobile result;
            try {
                var dao = new UserMobileDAO();
                result = dao.SelectByEmail(email);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        public UserMobile GetUserByToken(string token) {
            _log.Info("Begin Method");
            UserMobile result;
            try {
                var dao = new UserMobileDAO();
                // The DAO matches the token as given; DtTokenExpiration is not checked here.
                result = dao.SelectByToken(token);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// The user of that email, now holding that Clube LG session; null when there is none
        /// </summary>
        public UserMobile Authenticate(string email, string sessionId) {
            UserMobile user = GetUserByEmail(email);
            if (user != null) {
                // Overwrites any earlier SessionId on the record.
                user.SessionId = sessionId;
                // Saved with user id 0, which refreshes DtUpdate. A record loaded from the store
                // with a non-zero Id goes through Update rather than Insert.
                user = SaveOrUpdate(user);
            }

            // When no user is found (null), nothing is written and null is returned.
            return user;
        }
    }
}
