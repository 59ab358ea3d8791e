/*
 * Reads quiz prize records for mobile users: all prizes of a user, one prize for a user and video,
 * the prizes for a user and product, and all prizes for a video. Lookups on one id pass the int
 * directly. Lookups on two ids pack them as strings into a dictionary keyed by the names the
 * iBATIS statements read. Failures are logged and rethrown as PersistenceException.
 */
using IBatisNet.DataMapper;
using PriraTia.LorriNix.Exception;
using log4net;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace PriraTia.LorriNix.Persistence.DAO
{
    public class ProductQuizUserMobilePrizeDAO : DAOManager<ProductQuizUserMobilePrize>
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public IList<ProductQuizUserMobilePrize> SelectByUserMobileId(int userMobileId)
        {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobilePrize> obj = null;

            try
            {
                obj = IBatisMapper.GetMapper().QueryForList<ProductQuizUserMobilePrize>("ProductQuizUserMobilePrize.SelectByUserMobileId", userMobileId);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return obj;
        }

        public ProductQuizUserMobilePrize SelectByUserMobileIdAndVideoId(int userMobileId, int videoId)
        {
            _log.Info("Begin Method");
            // This method uses QueryForObject, unlike its list-returning neighbours, so the result
            // is a single mapped prize rather than a collection.
            ProductQuizUserMobilePrize obj = null;

            try
            {
                IDictionary<string, string> parameters = new Dictionary<string, string>();
                parameters["userMobileId"] = userMobileId.ToString();
                // The key here is videoId, while the answer DAO uses productVideoId for its
                // user-and-video lookup. Each key must match its own statement.
                parameters["videoId"] = videoId.ToString();
                obj = IBatisMapper.GetMapper().QueryForObject<ProductQuizUserMobilePrize>("ProductQuizUserMobilePrize.SelectByUserMobileIdAndVideoId", parameters);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return obj;
        }

        public IList<ProductQuizUserMobilePrize> SelectByUserMobileIdAndProductId(int userMobileId, int productId)
        {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobilePrize> objList = null;

            try
            {
                IDictionary<string, string> parameters = new Dictionary<string, string>();
                parameters["userMobileId"] = userMobileId.ToString();
                parameters["productId"] = productId.ToString();
                // Unlike the user-and-video lookup, this one maps to a list, so any number of
                // matching prizes come back.
                objList = IBatisMapper.GetMapper().QueryForList<ProductQuizUserMobilePrize>("ProductQuizUserMobilePrize.SelectByUserMobileIdAndProductId", parameters);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return objList;
        }

        public IList<ProductQuizUserMobilePrize> SelectByVideoId(int productVideoId)
        {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobilePrize> obj = null;

            try
            {
                // The parameter is named productVideoId but feeds SelectByVideoId; the int is
                // passed as the bare statement value.
                obj = IBatisMapper.GetMapper().QueryForList<ProductQuizUserMobilePrize>("ProductQuizUserMobilePrize.SelectByVideoId", productVideoId);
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
