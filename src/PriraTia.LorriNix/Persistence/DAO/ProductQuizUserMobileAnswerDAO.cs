/*
 * Looks up stored quiz answers by question, by video, by mobile user, and by user paired with
 * question or with video. Single-key lookups pass the int straight to the iBATIS statement. Paired
 * lookups build a string dictionary whose keys the mapped statements must name. Every method
 * returns the mapper's list as is, logs entry and exit, and turns any exception into a logged
 * PersistenceException, so a failed read never yields a partial list.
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
    public class ProductQuizUserMobileAnswerDAO : DAOManager<ProductQuizUserMobileAnswer>
    {
        /// <summary>
        /// A static logger keyed to this class through reflection and shared by all instances.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public IList<ProductQuizUserMobileAnswer> SelectByQuestionId(int questionId)
        {
            _log.Info("Begin Method");
            // Stays null until the query succeeds; on failure the method throws instead of
            // returning it.
            IList<ProductQuizUserMobileAnswer> obj = null;

            try
            {
                obj = IBatisMapper.GetMapper().QueryForList<ProductQuizUserMobileAnswer>("ProductQuizUserMobileAnswer.SelectByQuestionId", questionId);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return obj;
        }

        public IList<ProductQuizUserMobileAnswer> SelectByProductVideoId(int productVideoId)
        {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobileAnswer> obj = null;

            try
            {
                // Passed as a plain int; the mapped statement alone decides how answers relate to
                // a video.
                obj = IBatisMapper.GetMapper().QueryForList<ProductQuizUserMobileAnswer>("ProductQuizUserMobileAnswer.SelectByProductVideoId", productVideoId);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return obj;
        }

        public IList<ProductQuizUserMobileAnswer> SelectByQuestionIdAndUserMobileId(int questionId, int userMobileId)
        {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobileAnswer> obj = null;

            try
            {
                IDictionary<string, string> parameters = new Dictionary<string, string>();
                // The ints become strings because the dictionary holds only strings. The statement
                // therefore receives text: questionId 7 arrives as "7".
                parameters["questionId"] = questionId.ToString();
                parameters["userMobileId"] = userMobileId.ToString();
                // This returns a list rather than one object, so every row the statement matches
                // for this user and question comes back together.
                obj = IBatisMapper.GetMapper().QueryForList<ProductQuizUserMobileAnswer>("ProductQuizUserMobileAnswer.SelectByQuestionIdAndUserMobileId", parameters);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return obj;
        }

        public IList<ProductQuizUserMobileAnswer> SelectByUserMobileId(int userMobileId)
        {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobileAnswer> obj = null;

            try
            {
                obj = IBatisMapper.GetMapper().QueryForList<ProductQuizUserMobileAnswer>("ProductQuizUserMobileAnswer.SelectByUserMobileId", userMobileId);
            }
            catch (System.Exception e)
            {
                _log.Error(e);
                throw new PersistenceException(e);
            }
            _log.Info("End Method");
            return obj;
        }

        public IList<ProductQuizUserMobileAnswer> SelectByUserMobileIdAndVideoId(int userMobileId, int productVideoId)
        {
            _log.Info("Begin Method");
            IList<ProductQuizUserMobileAnswer> obj = null;

            try
            {
                IDictionary<string, string> parameters = new Dictionary<string, string>();
                // Keys are added video first, user second. Dictionary order does not matter; only
                // the names must match what the statement reads.
                parameters["productVideoId"] = productVideoId.ToString();
                parameters["userMobileId"] = userMobileId.ToString();
                obj = IBatisMapper.GetMapper().QueryForList<ProductQuizUserMobileAnswer>("ProductQuizUserMobileAnswer.SelectByUserMobileIdAndVideoId", parameters);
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
