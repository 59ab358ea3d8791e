/*
 * Generic data access for any BaseEntity type T. Each method builds a fresh DAOManager<T> and
 * forwards the call. A PersistenceException is rethrown as BusinessException with the original
 * kept as its inner exception, and other exception types pass through unchanged. Entity BOs derive
 * from this class and add their own DAO queries beside these shared ones.
 */
namespace PriraTia.LorriNix.Business {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using PriraTia.LorriNix.Exception;
    using PriraTia.LorriNix.Persistence.DAO;
    using PriraTia.LorriNix.Transfer;
    using PriraTia.LorriNix.Transfer.SearchParameter;

    /// <summary>
    /// Base BO class: the generic operations of an entity over its DAOManager
    /// </summary>
    public class BOManager<T> where T : BaseEntity, new() {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public T GetById(int id) {
            try {
                return new DAOManager<T>().SelectById(id);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }
        }

        public IList<T> GetAll() {
            try {
                return new DAOManager<T>().SelectAll();
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }
        }

        /// <summary>
        /// totalRows is filled by the DAO alongside the returned list.
        /// </summary>
        public IList<T> GetBySearchParameter(BaseSearchParameter searchParameter, out int totalRows) {
            try {
                return new DAOManager<T>().SelectBySearchParameter(searchParameter, out totalRows);
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }
        }

        public T SaveOrUpdate(T entity) {
            // Passes 0 as the user id, which is used only in the log line.
            return SaveOrUpdate(entity, 0);
        }

        /// <summary>
        /// Inserts the entity when it has no id yet, else updates it
        /// </summary>
        public T SaveOrUpdate(T entity, int userId) {
            _log.Info("Begin Method, user " + userId);
            try {
                var dao = new DAOManager<T>();
                // DtUpdate is stamped with local time before the branch. An insert therefore gets
                // equal DtInsert and DtUpdate, and an update leaves DtInsert as it was.
                entity.DtUpdate = DateTime.Now;
                if (entity.Id == 0) {
                    entity.DtInsert = entity.DtUpdate;
                    // An Id of 0 selects this insert path. The id returned by the DAO is written
                    // back, so a later SaveOrUpdate of the same object updates it, as long as that
                    // id is non-zero.
                    entity.Id = dao.Insert(entity);
                } else {
                    dao.Update(entity);
                }
            } catch (PersistenceException e) {
                throw new BusinessException(e);
            }

            _log.Info("End Method");
            return entity;
        }
    }
}
