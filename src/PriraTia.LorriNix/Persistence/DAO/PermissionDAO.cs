/*
 * Reads Permission records: one looked up by channel id, and the list of active ones. Each call
 * logs entry, runs an iBATIS statement, logs and wraps any exception in PersistenceException, and
 * logs exit only on success.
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
    public class PermissionDAO : DAOManager<Permission>
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public Permission SelectByChannelId(string channelId)
        {
            _log.Info("Begin Method");
            Permission obj = null;

            try
            {
                // The channel id is passed as a bare string rather than a dictionary, so the
                // mapped statement reads the value itself rather than a named key.
                obj = IBatisMapper.GetMapper().QueryForObject<Permission>("Permission.SelectByChannelId", channelId);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return obj;
        }

        public IList<Permission> SelectAllActive()
        {
            _log.Info("Begin Method");
            IList<Permission> listObj = null;

            try
            {
                // Null is passed because this statement takes no input; its own definition decides
                // which permissions are active.
                listObj = IBatisMapper.GetMapper().QueryForList<Permission>("Permission.SelectAllActive", null);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return listObj;
        }
    }
}
