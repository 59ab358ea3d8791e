/*
 * Runs four report queries through ReportDAO, each taking a ReportSearchParameter and returning
 * rows plus a total through an out parameter. The class does not extend BOManager, so it has no
 * generic save or load, only these read calls. Each method logs begin and end, uses a new DAO, and
 * converts PersistenceException to BusinessException.
 */
namespace PriraTia.LorriNix.Business {
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Exception;
    using PriraTia.LorriNix.Persistence.DAO;
    using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;

    /// <summary>
    /// BO class for ReportListGoal
    /// </summary>
    public class ReportListGoalBO {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// method responsible to get all ReportListGoal.
        /// </summary>
        /// <returns>return all objects ReportListGoal</returns>
        public IList<ReportListGoal> GetReportGoal(
            ReportSearchParameter parameter, out int totalRows) {
            // totalRows is filled by the DAO call itself. If that call throws, the exception
            // leaves the method before any value is needed.
            _log.Info("Begin Method");
            IList<ReportListGoal> result;
            try {
                var dao = new ReportDAO();
                result = dao.ReportListGoal(parameter, out totalRows);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Same pattern as GetReportGoal, returning mobile user rows from ReportListUserMobile
        /// along with the row total.
        /// </summary>
        public IList<ReportListUserMobile> GetReportListUserMobile(
            ReportSearchParameter parameter, out int totalRows) {
            _log.Info("Begin Method");
            IList<ReportListUserMobile> result;
            try {
                var dao = new ReportDAO();
                result = dao.ReportListUserMobile(parameter, out totalRows);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Returns user answer report rows, with the total reported by
        /// SelectReportUserMobileAnswer.
        /// </summary>
        public IList<ReportUserMobileAnswer> GetReportListUserMobileAnswer(
            ReportSearchParameter parameter, out int totalRows) {
            _log.Info("Begin Method");
            IList<ReportUserMobileAnswer> result;
            try {
                ReportDAO dao = new ReportDAO();
                result = dao.SelectReportUserMobileAnswer(parameter, out totalRows);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }

        /// <summary>
        /// Returns user video report rows from SelectReportUserMobileVideo, with the filters and
        /// total handled entirely in the DAO.
        /// </summary>
        public IList<ReportUserMobileVideo> GetReportUserMobileVideo(
            ReportSearchParameter parameter, out int totalRows) {
            _log.Info("Begin Method");
            IList<ReportUserMobileVideo> result;
            try {
                ReportDAO dao = new ReportDAO();
                result = dao.SelectReportUserMobileVideo(parameter, out totalRows);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return result;
        }
    }
}
