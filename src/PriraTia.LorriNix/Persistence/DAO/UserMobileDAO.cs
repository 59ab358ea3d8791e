/*
 * Adds UserMobile lookups by token and by email, plus a typed search with total count, to the
 * inherited CRUD. All of them go through the shared mapper and log and wrap failures in
 * PersistenceException.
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
using PriraTia.LorriNix.Transfer.SearchParameter;

namespace PriraTia.LorriNix.Persistence.DAO
{
    public class UserMobileDAO : DAOManager<UserMobile>
    {
		private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Typed overload of the inherited search. It runs the same UserMobile statements the base
		/// would, returning the rows and setting countAll from the count statement.
		/// </summary>
		public IList<UserMobile> SelectBySearchParameter(UserMobileSearchParameter searchParameter, out int countAll)
		{
			_log.Info("Begin Method");

			IList<UserMobile> users = null;

			try
			{
				ISqlMapper mapper = IBatisMapper.GetMapper();

				users = mapper.QueryForList<UserMobile>("UserMobile.SelectBySearchParameter", searchParameter);
				countAll = mapper.QueryForObject<int>("UserMobile.CountBySearchParameter", searchParameter);
			}
			catch (System.Exception ex)
			{
				_log.Error(ex);
				throw new PersistenceException(ex);
			}

			_log.Info("End Method");

			return users;
		}

        public UserMobile SelectByToken(string token)
		{
			_log.Info("Begin Method");

			UserMobile user = null;

			try
			{
                IDictionary<string, string> param = new Dictionary<string, string>();
                // The token goes into a dictionary under the key "token". user stays null if the
                // query returns no object.
                param["token"] = token;

				user = IBatisMapper.GetMapper().QueryForObject<UserMobile>("UserMobile.SelectByToken", param);
			}
			catch (System.Exception ex)
			{
				_log.Error(ex);
				throw new PersistenceException(ex);
			}

			_log.Info("End Method");

			return user;
        }

        public UserMobile SelectByEmail(string email)
		{
			_log.Info("Begin Method");

			UserMobile user = null;

			try
			{
				// Unlike SelectByToken, the email string itself is the statement parameter, not a
				// dictionary.
				user = IBatisMapper.GetMapper().QueryForObject<UserMobile>("UserMobile.SelectByEmail", email);
			}
			catch (System.Exception ex)
			{
				_log.Error(ex);
				throw new PersistenceException(ex);
			}

			_log.Info("End Method");

			return user;
        }
    }
}
