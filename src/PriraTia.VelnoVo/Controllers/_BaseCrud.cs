/*
 * Shared CRUD plumbing over BOManager<T1>. It provides a paged search that converts results to T2
 * models and remembers the search in Session, lookup by id, deactivating delete, save, SelectList
 * helpers that place enum or object lists in ViewData, and file upload to S3 storage. Each search
 * parameter is stored under two Session keys: one named after its type, and one named after the
 * controller through GetSearchParameterName.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Mechanism;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using PriraTia.LorriNix.Util;
using PriraTia.VelnoVo.Models;
using PagedList;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace PriraTia.VelnoVo.Controllers
{
    public abstract class _BaseCrud<T1, T2> : _BaseControllerConverter<T1, T2>
        where T1 : BaseEntity, new()
        where T2 : IModelConverter<T1, T2>
    {
        public IList<T2> GetBySearchParameter(BaseSearchParameter searchParameter, int? page, int? pageSizeParam = null)
        {
            var totalCount = 0;
            // Callers and the pager use 1-based pages, but CurrentPage is stored 0-based. For
            // example, page 3 becomes CurrentPage 2.
            var currentPage = (page ?? 1);
            var pageSize = pageSizeParam ?? BaseSearchParameter.DefaultPageSize;
            searchParameter.CurrentPage = currentPage - 1;
            searchParameter.PageSize = pageSize;

            // The same object goes under both keys. The controller-named key is what list and
            // export actions read back.
            Session[searchParameter.GetType().Name] = searchParameter;
            Session[GetSearchParameterName()] = searchParameter;

            // totalCount receives the number of matches across all pages, which the pager needs.
            var dtoList = new BOManager<T1>().GetBySearchParameter(searchParameter, out totalCount);

            var modelList = Convert(dtoList);

            // StaticPagedList pairs this one page with the total count to drive the paging links.
            // Callers receive only the plain list.
            var modelPagedList = new StaticPagedList<T2>(modelList, currentPage, pageSize, totalCount);

            ViewBag.OnePageOfProducts = modelPagedList;

            return modelList;
        }

        public T1 GetById(int id)
        {
            var dto = new BOManager<T1>().GetById(id);

            return dto;
        }

        /// <summary>
        /// Deactivates the entity by setting IsActive to false and saving it. AuthenticatedUser
        /// must be set, because its Id is recorded on the save.
        /// </summary>
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public void Delete(int id)
        {
            var boMaster = new BOManager<T1>();

            var dto = boMaster.GetById(id);

            dto.IsActive = false;

            boMaster.SaveOrUpdate(dto, AuthenticatedUser.Id);
        }

        public T1 SaveOrUpdate(T1 obj)
        {
            var bo = new BOManager<T1>();

            // Every save records the signed-in user's Id.
            obj = bo.SaveOrUpdate(obj, AuthenticatedUser.Id);

            return obj;
        }

        public void LoadEnumToView(IList<Enum> enumList)
        {
            foreach (var item in enumList)
            {
                // Only each value's enum type matters. The key is the type name plus "List", e.g.
                // ProfileType gives "ProfileTypeList", so two values of one type write the same
                // entry.
                ViewData[item.GetType().Name + "List"] = new SelectList(Enum.GetValues(item.GetType())
                                                    .Cast<Enum>()
                                                    .Select(item2 => new SelectListItem
                                                        {
                                                            Text = EnumHelper.GetDescription(item2),
                                                            Value = item2.ToString()
                                                        }).ToList(), "Value", "Text");
            }
        }

        public void LoadEnumToView(Type enumItem)
        {
            // Each item shows its description as Text and its member name as Value, so the posted
            // value binds back by name.
            ViewData[enumItem.Name + "List"] = new SelectList(Enum.GetValues(enumItem)
                                                    .Cast<Enum>()
                                                    .Select(item => new SelectListItem
                                                        {
                                                            Text = EnumHelper.GetDescription(item),
                                                            Value = item.ToString()
                                                        }).ToList(), "Value", "Text");
        }

        public void LoadListToView(IList<object> dtoList, string id, string name)
        {
            // A null or empty list sets nothing. The key comes from the first element's runtime
            // type name plus "List".
            if (dtoList != null && dtoList.Count > 0)
            {
                ViewData[dtoList[0].GetType().Name + "List"] = new SelectList(dtoList, id, name);
            }
        }

        public string Upload(HttpPostedFileBase contentFile, string basePath, string photoPath)
        {
            // When a new file arrives and an old path exists, the old object is deleted before the
            // new one is stored.
            if (contentFile != null && !string.IsNullOrEmpty(photoPath))
            {
                S3StorageManager.Delete(basePath, photoPath);
            }

            // With no file, the existing path is returned unchanged. Otherwise the path returned
            // by StoreStream is used.
            return contentFile == null ? photoPath : S3StorageManager.StoreStream(contentFile.InputStream, basePath, contentFile.FileName);
        }

        public string GetSearchParameterName()
        {
            // For example, UserMobileController gives "UserMobileControllerSearchParameter".
            return this.GetType().Name + "SearchParameter";
        }
    }
}
