/*
 * Lists the questions attached to one product video through a single iBATIS statement. It logs
 * entry and exit and rethrows any failure as a logged PersistenceException.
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
    public class ProductVideoQuestionDAO : DAOManager<ProductVideoQuestion>
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public IList<ProductVideoQuestion> SelectByProductVideoId(int productVideoId)
        {
            _log.Info("Begin Method");
            // Assigned only when the query succeeds; an exception leaves the method before the End
            // Method log line and the return.
            IList<ProductVideoQuestion> objList = null;

            try
            {
                objList = IBatisMapper.GetMapper().QueryForList<ProductVideoQuestion>("ProductVideoQuestion.SelectByProductVideoId", productVideoId);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return objList;
        }
    }
}
