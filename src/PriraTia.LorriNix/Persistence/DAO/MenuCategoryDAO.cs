/*
 * Adds MenuCategory queries on top of the inherited CRUD. Each runs a fixed MenuCategory statement
 * through the shared mapper and returns the resulting list. Like the base methods, each logs its
 * start and end and wraps any failure in PersistenceException.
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
	public class MenuCategoryDAO : DAOManager<MenuCategory>
	{
		private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The user mobile id is the sole statement parameter, and the MenuCategory.SelectMenuTree
		/// statement decides which categories make up the result.
		/// </summary>
		public IList<MenuCategory> SelectMenuTree(int userMobileId)
		{
			_log.Info("Begin Method");

			IList<MenuCategory> menuCategories = null;

			try
			{
				menuCategories = IBatisMapper.GetMapper().QueryForList<MenuCategory>("MenuCategory.SelectMenuTree", userMobileId);
			}
			catch (System.Exception ex)
			{
				_log.Error(ex);
				throw new PersistenceException(ex);
			}

			_log.Info("End Method");

			return menuCategories;
		}

		public IList<MenuCategory> SelectByRoot()
		{
			_log.Info("Begin Method");

			IList<MenuCategory> menuCategories = null;

			try
			{
                // Null is passed because the SelectByRoot statement is run without a parameter.
                menuCategories = IBatisMapper.GetMapper().QueryForList<MenuCategory>("MenuCategory.SelectByRoot", null);
			}
			catch (System.Exception ex)
			{
				_log.Error(ex);
				throw new PersistenceException(ex);
			}

			_log.Info("End Method");

			return menuCategories;
        }

		public IList<MenuCategory> SelectAllActive()
		{
			_log.Info("Begin Method");

			IList<MenuCategory> menuCategories = null;

			try
			{
                // Also run without a parameter; the statement alone decides which categories count
                // as active.
                menuCategories = IBatisMapper.GetMapper().QueryForList<MenuCategory>("MenuCategory.SelectAllActive", null);
			}
			catch (System.Exception ex)
			{
				_log.Error(ex);
				throw new PersistenceException(ex);
			}

			_log.Info("End Method");

			return menuCategories;
        }

        public IList<MenuCategory> SelectByFatherMenuCategoryId(int fatherMenuCategoryId)
		{
			_log.Info("Begin Method");

			IList<MenuCategory> menuCategories = null;

			try
			{
                // The parent category id is passed as the bare parameter, and the rows returned
                // are that category's children.
                menuCategories = IBatisMapper.GetMapper().QueryForList<MenuCategory>("MenuCategory.SelectByFatherMenuCategoryId", fatherMenuCategoryId);
			}
			catch (System.Exception ex)
			{
				_log.Error(ex);
				throw new PersistenceException(ex);
			}

			_log.Info("End Method");

			return menuCategories;
        }
	}
}
