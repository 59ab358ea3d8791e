/*
 * Binds the generic DAO to ProductVideo, so inherited methods run ProductVideo.* statements. Its
 * own SelectByProductId runs ProductQuiz.SelectByProductId with the product id, maps each row to
 * ProductVideo, and wraps failures in PersistenceException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using IBatisNet.DataMapper;

using log4net;

using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Persistence.DAO;
using PriraTia.LorriNix.Transfer;

namespace PriraTia.LorriNix.Persistence.DAO
{
	public class ProductQuizDAO : DAOManager<ProductVideo>
	{
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public IList<ProductVideo> SelectByProductId(int productId)
        {
            _log.Info("Begin Method");

            IList<ProductVideo> productVideos = null;

            try
            {
                productVideos = IBatisMapper.GetMapper().QueryForList<ProductVideo>("ProductQuiz.SelectByProductId", productId);
            }
            catch (System.Exception ex)
            {
                _log.Error(ex);
                throw new PersistenceException(ex);
            }

            _log.Info("End Method");

            return productVideos;
        }
	}
}
