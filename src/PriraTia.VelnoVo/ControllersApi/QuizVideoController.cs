/*
 * Records per-video progress for the mobile user in that user's prize row for the video: watch
 * events, which also refresh the user's WatchedCount, and ratings. Both actions look the row up by
 * user and video id and create it when missing, so either action may be the first to create it.
 * Results use the same SUCCESS/ERROR envelope as the other API controllers.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Transfer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace PriraTia.VelnoVo.ControllersApi
{    
    [RoutePrefix("api/quizvideo")]
    public class QuizVideoController : _BaseApiController
    {   
        /// <summary>
        /// Counts views. The first view sets WasView with AttemptCount 1; any later view sets the
        /// second-view fields and adds one to AttemptCount.
        /// </summary>
        [HttpPost]
        [Route("Watched")]
        public ApiTransferData<bool?> Watched([FromBody] Watched form)
        {
            ApiTransferData<bool?> returning = new ApiTransferData<bool?>();
            try
            {
                UserMobile authUser = TokenIsValid();
                
                ProductQuizUserMobilePrizeBO productQuizUserMobilePrizeBO = new ProductQuizUserMobilePrizeBO();
                ProductQuizUserMobilePrize productQuizUserMobilePrize = productQuizUserMobilePrizeBO.GetByUserMobileIdAndVideoId(authUser.Id, form.VideoId);
                if (productQuizUserMobilePrize == null)
                {
                    // New row for a first view. It is saved here and saved again below once
                    // HasSecondChance is set.
                    productQuizUserMobilePrize = productQuizUserMobilePrizeBO.SaveOrUpdate(new ProductQuizUserMobilePrize { IsActive = true, UserMobileId = authUser.Id, ProductVideoId = form.VideoId, WasView = true, DtWasView = DateTime.Now, AttemptCount = 1 });                    
                }
                else if (productQuizUserMobilePrize.WasView == true)
                {
                    productQuizUserMobilePrize.WasViewSecond = true;
                    productQuizUserMobilePrize.DtWasViewSecond = DateTime.Now;
                    productQuizUserMobilePrize.AttemptCount = productQuizUserMobilePrize.AttemptCount + 1;
                }
                else
                {
                    // A row that exists without WasView set, such as one created by Rating, is
                    // treated as a first view, and its count starts at 1.
                    productQuizUserMobilePrize.WasView = true;
                    productQuizUserMobilePrize.DtWasView = DateTime.Now;
                    productQuizUserMobilePrize.AttemptCount = 1;
                }

                // Second chance holds only while HasWon is false and exactly one attempt is
                // recorded. Example: a first view gives AttemptCount 1 and true; the next view
                // gives 2 and false.
                productQuizUserMobilePrize.HasSecondChance = productQuizUserMobilePrize.HasWon == false && productQuizUserMobilePrize.AttemptCount == 1;
                productQuizUserMobilePrizeBO.SaveOrUpdate(productQuizUserMobilePrize);

                IList<ProductQuizUserMobilePrize> productQuizUserMobileList = productQuizUserMobilePrizeBO.GetByUserMobileId(authUser.Id);
                // Recomputed from all of the user's prize rows instead of incremented, so repeat
                // watches of one video do not raise it. Example: rows for three videos, two of
                // them viewed, give 2. A null list counts as 0.
                authUser.WatchedCount = productQuizUserMobileList == null ? 0 : productQuizUserMobileList.Count(x => x.WasView == true);

                UserMobileBO userMobileBO = new UserMobileBO();
                userMobileBO.SaveOrUpdate(authUser);

                returning.ResultStatus = ResultStatus.SUCCESS.ToString();
                returning.ResultStatusMessage = "returned successfully";
                returning.ReturnData = true;
            }
            catch (Exception ex)
            {
                returning.ResultStatus = ResultStatus.ERROR.ToString();
                returning.ResultStatusMessage = ex.Message;
                returning.ReturnData = null;
            }
            return returning;
        }

        /// <summary>
        /// Stores or overwrites the user's rating for the video with the current time, creating the
        /// prize row if none exists, and echoes the posted value back.
        /// </summary>
        [HttpPost]
        [Route("Rating")]
        public ApiTransferData<int> Rating([FromBody] Rating form)
        {
            ApiTransferData<int> returning = new ApiTransferData<int>();
            try
            {
                UserMobile authUser = TokenIsValid();
                                
                ProductQuizUserMobilePrizeBO productQuizUserMobilePrizeBO = new ProductQuizUserMobilePrizeBO();
                ProductQuizUserMobilePrize productQuizUserMobilePrize = productQuizUserMobilePrizeBO.GetByUserMobileIdAndVideoId(authUser.Id, form.VideoId);
                if (productQuizUserMobilePrize == null)
                {
                    productQuizUserMobilePrize = productQuizUserMobilePrizeBO.SaveOrUpdate(new ProductQuizUserMobilePrize { IsActive = true, ProductVideoId = form.VideoId, UserMobileId = authUser.Id, Rating = form.RatingValue, DtRating = DateTime.Now });
                }
                else
                {
                    productQuizUserMobilePrize.IsActive = true;
                    productQuizUserMobilePrize.ProductVideoId = form.VideoId;
                    productQuizUserMobilePrize.UserMobileId = authUser.Id;
                    productQuizUserMobilePrize.Rating = form.RatingValue;
                    productQuizUserMobilePrize.DtRating = DateTime.Now;
                    productQuizUserMobilePrizeBO.SaveOrUpdate(productQuizUserMobilePrize);
                }

                returning.ResultStatus = ResultStatus.SUCCESS.ToString();
                returning.ResultStatusMessage = "returned successfully";
                returning.ReturnData = form.RatingValue;
            }
            catch (Exception ex)
            {
                returning.ResultStatus = ResultStatus.ERROR.ToString();
                returning.ResultStatusMessage = ex.Message;
                // On failure the posted rating is still returned, or 0 when the body did not bind.
                returning.ReturnData = form != null ? form.RatingValue : 0;
            }
            return returning;
        }
    }

    #region Form

    /// <summary>
    /// Body of the Watched endpoint: the id of the video the user watched.
    /// </summary>
    public class Watched
    {
        public int VideoId { get; set; }
    }

    /// <summary>
    /// Body of the Rating endpoint: the video id and the rating value to store.
    /// </summary>
    public class Rating
    {
        public int VideoId { get; set; }
        public int RatingValue { get; set; }
    }

    #endregion
}
