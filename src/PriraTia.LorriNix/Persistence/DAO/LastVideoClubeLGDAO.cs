/*
 * Fetches LastVideoClubeLG rows for one mobile user and channel through a single iBATIS statement.
 * The class derives from no base class, so this query is all it offers.
 */
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Transfer;
using System;
using System.Collections.Generic;
using log4net;
using System.Reflection;

namespace PriraTia.LorriNix.Persistence.DAO
{
    public class LastVideoClubeLGDAO
    {

        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public IList<LastVideoClubeLG> SelectAllVideo(int userMobileId, string channelId)
        {
            _log.Info("Begin Method");
            IList<LastVideoClubeLG> obj = null;

            try
            {
                // Both ids travel as strings in a dictionary whose keys must match the names read
                // by the mapped statement. A null channelId fails on ToString and comes back
                // wrapped in PersistenceException.
                IDictionary<string,string> parameters = new Dictionary<string,string>();
                parameters["userMobileId"] = userMobileId.ToString();
                parameters["channelId"] = channelId.ToString();
                obj = IBatisMapper.GetMapper().QueryForList<LastVideoClubeLG>("LastVideoClubeLG.SelectAllVideo", parameters);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return obj;
        }
    }
}
