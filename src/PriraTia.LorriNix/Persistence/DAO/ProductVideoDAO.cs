/*
 * Reads ProductVideo records four ways: by product, all active, through the permission query for a
 * mobile user and channel, and the single latest video. Every method runs one named iBATIS
 * statement through the shared mapper and logs entry and exit. Any exception is logged and wrapped
 * in PersistenceException, so callers handle one exception type.
 */
using IBatisNet.DataMapper;
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace PriraTia.LorriNix.Persistence.DAO
{
    public class ProductVideoDAO : DAOManager<ProductVideo>
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public IList<ProductVideo> SelectByProductId(int productId)
        {
            _log.Info("Begin Method");
            IList<ProductVideo> listObj = null;

            try
            {
                // The product id goes in as a bare int; results come back in whatever order the
                // statement gives.
                listObj = IBatisMapper.GetMapper().QueryForList<ProductVideo>("ProductVideo.SelectByProductId", productId);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return listObj;
        }

        public IList<ProductVideo> SelectAllActive()
        {
            _log.Info("Begin Method");
            IList<ProductVideo> listObj = null;

            try
            {
                // No filter values are needed, so null is passed as the parameter object.
                listObj = IBatisMapper.GetMapper().QueryForList<ProductVideo>("ProductVideo.SelectAllActive", null);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return listObj;
        }

        public IList<ProductVideo> SelectAllPermission(int userMobileId, string channelId)
        {
            _log.Info("Begin Method");
            IList<ProductVideo> obj = null;

            try
            {
                // Both ids become strings under the keys userMobileId and channelId. Calling
                // ToString on a null channelId throws inside the try and surfaces as
                // PersistenceException.
                IDictionary<string, string> parameters = new Dictionary<string, string>();
                parameters["userMobileId"] = userMobileId.ToString();
                parameters["channelId"] = channelId.ToString();
                obj = IBatisMapper.GetMapper().QueryForList<ProductVideo>("ProductVideo.SelectAllPermission", parameters);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return obj;
        }

        public ProductVideo SelectLastVideo()
        {
            _log.Info("Begin Method");
            ProductVideo obj = null;

            try
            {
                // QueryForObject maps one row. Which video counts as the last one is decided
                // entirely by the mapped statement, not by this code.
                obj = IBatisMapper.GetMapper().QueryForObject<ProductVideo>("ProductVideo.SelectLastVideo", null);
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
