/*
 * Lists the items of one product video question through a single iBATIS statement. Errors are
 * logged and rethrown as PersistenceException, so a failed query never hands the caller a null
 * list.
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
    public class ProductVideoQuestionItemDAO : DAOManager<ProductVideoQuestionItem>
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public IList<ProductVideoQuestionItem> SelectByProductVideoQuestionId(int productVideoQuestionId)
        {
            _log.Info("Begin Method");
            IList<ProductVideoQuestionItem> objList = null;

            try
            {
                // The question id is passed as a bare int, so the statement reads it as its sole
                // parameter value.
                objList = IBatisMapper.GetMapper().QueryForList<ProductVideoQuestionItem>("ProductVideoQuestionItem.SelectByProductVideoQuestionId", productVideoQuestionId);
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
