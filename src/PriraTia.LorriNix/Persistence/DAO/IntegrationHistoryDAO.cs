/*
 * Wraps two iBATIS mapped statements that return Product rows: one filtered by a parent menu
 * category and channel, the other by a mobile user. Each method gets the mapper from IBatisMapper
 * and runs one named statement. Any failure is logged and rethrown as a PersistenceException, so
 * callers see only that one exception type.
 */
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Transfer;
using System;
using System.Collections.Generic;
using log4net;
using System.Reflection;

namespace PriraTia.LorriNix.Persistence.DAO
{
    public class IntegrationHistoryDAO : DAOManager<IntegrationHistory>
    {
        /// <summary>
        /// One logger per class. The static initializer asks reflection for the declaring type, so
        /// entries appear under this class's name.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public IList<Product> SelectByFatherMenuCategoryId(int fatherMenuCategoryId, string channelId)
        {
            _log.Info("Begin Method");
            IList<Product> obj = null;

            try
            {
                IDictionary<string, string> parameters = new Dictionary<string, string>();
                parameters["fatherMenuCategoryId"] = fatherMenuCategoryId.ToString();
                // A null channelId throws here, inside the try, so it reaches the caller as a
                // PersistenceException.
                parameters["channelId"] = channelId.ToString();
                obj = IBatisMapper.GetMapper().QueryForList<Product>("Product.SelectByFatherMenuCategoryId", parameters);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return obj;
        }

        public IList<Product> SelectByFeaturedList(int userMobileId)
        {
            _log.Info("Begin Method");
            IList<Product> obj = null;

            try
            {
                obj = IBatisMapper.GetMapper().QueryForList<Product>("Product.SelectByFeaturedList", userMobileId);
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
