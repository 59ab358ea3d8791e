/*
 * Reads and deletes product-permission rows: it lists all active ones or those of one product, and
 * deletes every row for a product or for a permission. All four methods share one shape. Each logs
 * entry, calls the iBATIS mapper with a named statement and a scalar or null parameter, logs and
 * rethrows failures as PersistenceException, then logs exit. The delete methods return nothing, so
 * callers cannot learn from here how many rows were removed.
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
    public class ProductPermissionDAO : DAOManager<ProductPermission>
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public IList<ProductPermission> SelectAllActive()
        {
            _log.Info("Begin Method");
            IList<ProductPermission> listObj = null;

            try
            {
                listObj = IBatisMapper.GetMapper().QueryForList<ProductPermission>("ProductPermission.SelectAllActive", null);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return listObj;
        }

        public IList<ProductPermission> SelectByProductId(int productId)
        {
            _log.Info("Begin Method");
            IList<ProductPermission> listObj = null;

            try
            {
                // The int product id is passed directly, so the statement reads it as a single
                // value rather than a named key.
                listObj = IBatisMapper.GetMapper().QueryForList<ProductPermission>("ProductPermission.SelectByProductId", productId);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return listObj;
        }

        public void DeleteByProductId(int productId)
        {
            _log.Info("Begin Method");

            try
            {
                // The affected-row count from Delete is discarded. A product with no matching rows
                // simply has nothing removed.
                IBatisMapper.GetMapper().Delete("ProductPermission.DeleteByProductId", productId);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
        }

        public void DeleteByPermissionId(int permissionId)
        {
            _log.Info("Begin Method");

            try
            {
                IBatisMapper.GetMapper().Delete("ProductPermission.DeleteByPermissionId", permissionId);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
        }
    }
}
