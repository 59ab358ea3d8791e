/*
 * Adds two User queries to the inherited CRUD: a lookup by email and a typed search that also
 * returns the total count.
 */
using System;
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
    public class UserDAO : DAOManager<User>
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public User SelectByEmail(string email)
        {
            _log.Info("Begin Method");

            User user = null;

            try
            {
                IDictionary<string, string> param = new Dictionary<string, string>();
                // The email is wrapped in a dictionary under the key "email". user stays null if
                // the query returns no object.
                param["email"] = email;

                user = IBatisMapper.GetMapper().QueryForObject<User>("User.SelectByEmail", param);
            }
            catch (System.Exception ex)
            {
                _log.Error(ex);
                throw new PersistenceException(ex);
            }

            _log.Info("End Method");

            return user;
		}
		/// <summary>
		/// Overloads the inherited object-typed search with a UserSearchParameter version. It uses
		/// the same statement names the base method builds for User, so only the parameter type
		/// differs. A UserSearchParameter argument binds to this overload because it is the more
		/// specific match.
		/// </summary>
		public IList<User> SelectBySearchParameter(UserSearchParameter searchParameter, out int countAll)
		{
			_log.Info("Begin Method");

			IList<User> users = null;

			try
			{
				ISqlMapper mapper = IBatisMapper.GetMapper();

				users = mapper.QueryForList<User>("User.SelectBySearchParameter", searchParameter);
				countAll = mapper.QueryForObject<int>("User.CountBySearchParameter", searchParameter);
			}
			catch (System.Exception ex)
			{
				_log.Error(ex);
				throw new PersistenceException(ex);
			}

			_log.Info("End Method");

			return users;
		}

	}
}
