/*
 * Serves four report queries: goals, mobile users, user answers and user videos. Each method runs
 * two iBATIS statements with the same search parameter: first the row list, then a count. The
 * count goes back to the caller through an out argument beside the list. A failure in either query
 * is logged and rethrown as PersistenceException. The class has no base class, so these four
 * reports are all it exposes.
 */
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Transfer;
using System;
using System.Collections.Generic;
using log4net;
using System.Reflection;
using PriraTia.LorriNix.Transfer.SearchParameter;
using PriraTia.LorriNix.Persistence;

namespace PriraTia.LorriNix.Persistence.DAO
{
    public class ReportDAO
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public IList<ReportListGoal> ReportListGoal(ReportSearchParameter parameter, out int totalRows)
        {
            _log.Info("Begin Method");
            IList<ReportListGoal> returnList = null;

            try
            {
                // The mapper is fetched once and held in a local, so the list and its count run on
                // the same mapper reference.
                var mapper = IBatisMapper.GetMapper();
                // Both statements receive the same ReportSearchParameter, so the count describes
                // the list only while the two mapped statements apply the same filters. For
                // example, 23 matching rows with a list limited to 10 would return 10 items and
                // totalRows 23.
                returnList = mapper.QueryForList<ReportListGoal>("Report.ReportListGoal", parameter);
                // totalRows is set only after the list query succeeds. If either query throws, the
                // exception is rethrown and the caller gets no out value.
                totalRows = mapper.QueryForObject<int>("Report.CountReportListGoal", parameter);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return returnList;
        }

        public IList<ReportListUserMobile> ReportListUserMobile(ReportSearchParameter parameter, out int totalRows)
        {
            _log.Info("Begin Method");
            IList<ReportListUserMobile> returnList = null;

            try
            {
                var mapper = IBatisMapper.GetMapper();
                returnList = mapper.QueryForList<ReportListUserMobile>("Report.ReportListUserMobile", parameter);
                totalRows = mapper.QueryForObject<int>("Report.CountReportListUserMobile", parameter);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return returnList;
        }

        public IList<ReportUserMobileAnswer> SelectReportUserMobileAnswer(ReportSearchParameter parameter, out int totalRows)
        {
            _log.Info("Begin Method");
            IList<ReportUserMobileAnswer> returnList = null;

            try
            {
                var mapper = IBatisMapper.GetMapper();
                returnList = mapper.QueryForList<ReportUserMobileAnswer>("Report.SelectReportUserMobileAnswer", parameter);
                totalRows = mapper.QueryForObject<int>("Report.CountReportUserMobileAnswer", parameter);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return returnList;
        }

        public IList<ReportUserMobileVideo> SelectReportUserMobileVideo(ReportSearchParameter parameter, out int totalRows)
        {
            _log.Info("Begin Method");
            IList<ReportUserMobileVideo> returnList = null;

            try
            {
                var mapper = IBatisMapper.GetMapper();
                returnList = mapper.QueryForList<ReportUserMobileVideo>("Report.SelectReportUserMobileVideo", parameter);
                totalRows = mapper.QueryForObject<int>("Report.CountReportUserMobileVideo", parameter);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return returnList;
        }
    }
}
