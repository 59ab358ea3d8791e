/*
 * Generic base for data access objects that run iBATIS mapped statements named after the entity
 * type. Each method builds a statement id from typeof(T).Name plus an operation suffix, gets the
 * shared mapper from IBatisMapper, and runs the statement; for T = User, Insert runs
 * "User.Insert". Any failure is logged and rethrown wrapped in PersistenceException, and each call
 * logs its start and end at Info level.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using IBatisNet.DataMapper;
using log4net;
using PriraTia.LorriNix.Exception;

namespace PriraTia.LorriNix.Persistence.DAO
{
    public class DAOManager<T>
    {        
        /// <summary>
        /// A static field in a generic class exists once per closed type, so each T has its own
        /// logger field.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public int Insert(object parameters)
        {
            _log.Info("Begin Method");

            string typeName = string.Empty;
            int id = 0;

            try
            {
                typeName = typeof(T).Name;
                
                // The mapper's Insert returns the new key produced by the statement. A null result
                // leaves id at 0, and a non-int value fails the cast and surfaces as
                // PersistenceException.
                object newId = IBatisMapper.GetMapper().Insert(typeName + ".Insert", parameters);
                if (newId != null)
                    id = (int)newId;
            }
            catch (System.Exception ex)
            {
                _log.Error(ex);
                throw new PersistenceException(ex);
            }

            _log.Info("End Method");

            return id;
        }

        public void Update(object parameters)
        {
            _log.Info("Begin Method");

            string typeName = string.Empty;

            try
            {
                typeName = typeof(T).Name;
                
                IBatisMapper.GetMapper().Update(typeName + ".Update", parameters);
            }
            catch (System.Exception ex)
            {
                _log.Error(ex);
                throw new PersistenceException(ex);
            }

            _log.Info("End Method");
        }

        public void Delete(object parameters)
        {
            _log.Info("Begin Method");

            string typeName = string.Empty;


            try
            {
                typeName = typeof(T).Name;
                
                IBatisMapper.GetMapper().Delete(typeName + ".Delete", parameters);
            }
            catch (System.Exception ex)
            {
                _log.Error(ex);
                throw new PersistenceException(ex);
            }

            _log.Info("End Method");
		}

        public virtual T SelectById(int identifier)
        {
			_log.Info("Start Method");

			T t = default(T);
			try
			{
				// t takes whatever QueryForObject returns, so for a reference type T a missing row
				// gives null.
				t = IBatisMapper.GetMapper().QueryForObject<T>(typeof(T).Name + ".SelectById", identifier);
			}
			catch (System.Exception ex)
			{
				_log.Error(ex);
				throw new PersistenceException(ex);
			}

			_log.Info("End Method");

			return t;
        }

		public IList<T> SelectAll()
		{
			_log.Info("Start Method");

			IList<T> list = null;
			try
			{
				// The SelectAll statement is run with no parameter object, hence the null.
				list = IBatisMapper.GetMapper().QueryForList<T>(typeof(T).Name + ".SelectAll", null);
			}
			catch (System.Exception ex)
			{
				_log.Error(ex);
				throw new PersistenceException(ex);
			}

			_log.Info("End Method");

			return list;
        }

		/// <summary>
		/// Runs two statements with the same parameter object: one returns the rows and the other
		/// the total count, which goes into countAll. Callers can then show one page of rows
		/// alongside the full count. countAll is assigned only on success; on failure the method
		/// throws.
		/// </summary>
		public IList<T> SelectBySearchParameter(object searchParameter, out int countAll)
		{
			_log.Info("Begin Method");

			IList<T> listT = null;

			try
			{
				ISqlMapper mapper = IBatisMapper.GetMapper();

				listT = mapper.QueryForList<T>(typeof(T).Name + ".SelectBySearchParameter", searchParameter);
                countAll = mapper.QueryForObject<int>(typeof(T).Name + ".CountBySearchParameter", searchParameter);
            }
			catch (System.Exception ex)
			{
				_log.Error(ex);
				throw new PersistenceException(ex);
			}

			_log.Info("End Method");

			return listT;
		}
	}
}
