/*
 * A tracking DAO that adds nothing beyond a class-named logger; any data access it has comes from
 * DAOManager<ProductQuizUserMobileTracking>.
 */
using IBatisNet.DataMapper;
using PriraTia.LorriNix.Exception;
using log4net;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using System.Reflection;

namespace PriraTia.LorriNix.Persistence.DAO
{
    public class ProductQuizUserMobileTrackingDAO : DAOManager<ProductQuizUserMobileTracking>
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
