/*
 * Binds the generic DAO to ProductQuizItem for its inherited statements. It adds one query that
 * runs Product.SelectByFatherMenuCategoryId with the category id and returns Product objects,
 * logging and wrapping failures as the base does.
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
	public class ProductQuizItemDAO : DAOManager<ProductQuizItem>
	{
		private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public IList<Product> SelectByFatherMenuCategoryId(int fatherMenuCategoryId)
		{
			_log.Info("Begin Method");

			IList<Product> products = null;

			try
			{
				products = IBatisMapper.GetMapper().QueryForList<Product>("Product.SelectByFatherMenuCategoryId", fatherMenuCategoryId);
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
