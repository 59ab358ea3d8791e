/*
 * Adds two Product queries to the inherited CRUD: products under a menu category for a channel,
 * and a featured list for a mobile user. Both go through the shared mapper and wrap failures in
 * PersistenceException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using IBatisNet.DataMapper;

using log4net;

using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Persistence.DAO;
using PriraTia.LorriNix.Transfer;

namespace PriraTia.LorriNix.Persistence.DAO
{
	public class ProductDAO : DAOManager<Product>
	{
		private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public IList<Product> SelectByFatherMenuCategoryId(int fatherMenuCategoryId, string channelId)
		{
			_log.Info("Begin Method");

			IList<Product> products = null;

			try
            {
                // Both values go into a string-keyed dictionary, with the int converted to text. A
                // null channelId makes ToString throw, which is caught and rethrown as
                // PersistenceException.
                IDictionary<string, string> param = new Dictionary<string, string>();
                param["fatherMenuCategoryId"] = fatherMenuCategoryId.ToString();
                param["channelId"] = channelId.ToString();
                
				products = IBatisMapper.GetMapper().QueryForList<Product>("Product.SelectByFatherMenuCategoryId", param);
			}
			catch (System.Exception ex)
			{
				_log.Error(ex);
				throw new PersistenceException(ex);
			}

			_log.Info("End Method");

			return products;
		}
		public IList<Product> SelectByFeaturedList(int userMobileId)
		{
			_log.Info("Begin Method");

			IList<Product> products = null;

			try
			{
				// The mobile user id is passed directly as the statement parameter, not wrapped in
				// a dictionary.
				products = IBatisMapper.GetMapper().QueryForList<Product>("Product.SelectByFeaturedList", userMobileId);
			}
			catch (System.Exception ex)
			{
				_log.Error(ex);
				throw new PersistenceException(ex);
			}

			_log.Info("End Method");

			return products;
		}
	}
}
