/*
 * Base for the API controllers, reading per-request values from HTTP headers. TokenIsValid
 * resolves the "token" header to a stored user. It throws when the header is absent, no user
 * matches, or the token has expired. The actions call it first and turn its exception message into
 * an ERROR result.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Mechanism;
using PriraTia.LorriNix.Business;
using System.Linq;
using System.Collections.Generic;

namespace PriraTia.VelnoVo.ControllersApi
{
    public class _BaseApiController : ApiController
    {
        protected int GetCurrentStore()
        {
            int store = 0;
            IEnumerable<string> headerValues;
            if (Request.Headers.TryGetValues("storeId", out headerValues))
            {
                // Only the first storeId header value is used, and a non-numeric value makes
                // int.Parse throw.
                store = int.Parse(headerValues.First());
            }
            else { throw new Exception("GetCurrentStore não encontrou"); }

            return store;
        }

        protected UserMobile TokenIsValid()
        {
            UserMobile user = null;

            try
            {
                string token = string.Empty;

                IEnumerable<string> headerValues;
                if (Request.Headers.TryGetValues("token", out headerValues))
                {
                    token = headerValues.First();
                    user = new UserMobileBO().GetUserByToken(token);

                    if (user != null)
                    {
                        // An expiry equal to the current time already counts as expired.
                        if (user.DtTokenExpiration <= DateTime.Now)
                        {
                            throw new Exception("token expired");
                        }
                    }
                    else
                    {
                        throw new Exception("user not found");
                    }
                }
                else
                {
                    throw new Exception("token not found");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including errors from the user lookup, is passed on to the calling
                // action.
                throw ex;
            }

            return user;
        }
    }
}
