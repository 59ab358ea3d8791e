/*
 * Generic base that turns business entities T1 into view models T2. Each conversion creates a
 * fresh T2 by reflection and lets that instance fill itself through ConvertToModel. It exposes the
 * session's signed-in user under the same key as _BaseController.
 */
using PriraTia.LorriNix.Transfer;
using PriraTia.VelnoVo.Models;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace PriraTia.VelnoVo.Controllers
{
    public abstract class _BaseControllerConverter<T1, T2> : Controller
        where T1 : BaseEntity, new()
        where T2 : IModelConverter<T1, T2>
    {
        public static string AUTHENTICATED_USER = "AuthenticatedUser";

        public User AuthenticatedUser
        {
            get { return (User)Session[_BaseController.AUTHENTICATED_USER]; }
            set { Session[_BaseController.AUTHENTICATED_USER] = value; }
        }

        public IList<T2> Convert(IList<T1> dtoList)
        {
            var modelList = new List<T2>();

            foreach (var item in dtoList)
            {
                // T2 has no new() constraint, so CreateInstance needs a public parameterless
                // constructor at runtime and throws if T2 lacks one.
                var model = Activator.CreateInstance<T2>();

                // The value returned by ConvertToModel is what gets added, not the original blank
                // instance.
                model = model.ConvertToModel(item);

                modelList.Add(model);
            }

            return modelList;
        }

        public T2 Convert(T1 dto)
        {
            var model = Activator.CreateInstance<T2>();

            model = model.ConvertToModel(dto);

            return model;
        }
    }
}
