/*
 * Serves the quiz endpoints for mobile users: reading a video's questions, finding the next
 * unfinished video of the same product, and recording choice or free-text answers. Every action
 * first checks the caller's token, then works through the business objects, and wraps the outcome
 * in an ApiTransferData envelope. That envelope reports SUCCESS, or ERROR carrying the exception
 * message. Both answer actions refuse a second answer by the same user to the same question, and
 * once an answer is saved they call MakePrize for that user and the question's video. Progress
 * across videos is read back from the user's prize rows, which GetNextVideoByCurrentVideoId uses
 * to skip finished videos.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Transfer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Transactions;
using System.Web;
using System.Web.Http;

namespace PriraTia.VelnoVo.ControllersApi
{    
    [RoutePrefix("api/quiz")]
    public class QuizController : _BaseApiController
    {   
        /// <summary>
        /// Returns one video's question list as loaded for the calling user. The envelope is filled
        /// only when the video exists, so an unknown id returns it as constructed, with no status
        /// or data set.
        /// </summary>
        [HttpGet]
        [Route("getByVideoId")]
        public ApiTransferData<IList<ProductVideoQuestion>> GetByVideoId(int videoId)
        {
            ApiTransferData<IList<ProductVideoQuestion>> returning = new ApiTransferData<IList<ProductVideoQuestion>>();
            try
            {
                UserMobile authUser = TokenIsValid();

                ProductVideoBO productVideoBO = new ProductVideoBO();
                ProductVideo productVideo = productVideoBO.GetById(videoId);
                if(productVideo != null)
                {
                    // Populates productVideo.ProductVideoQuestionList for this user id, so the
                    // list handed back below depends on this call running first.
                    productVideo.LoadProductVideoQuestionFullNotViewed(authUser.Id);

                    returning.ResultStatus = ResultStatus.SUCCESS.ToString();
                    returning.ResultStatusMessage = "returned successfully";
                    returning.ReturnData = productVideo.ProductVideoQuestionList;
                }                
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
        /// Picks the first video of the same product that the user has no prize row for, in the
        /// order GetByProductId returns them.
        /// </summary>
        [HttpGet]
        [Route("getNextVideoByCurrentVideoId")]
        public ApiTransferData<ProductVideo> GetNextVideoByCurrentVideoId(int videoId)
        {
            ApiTransferData<ProductVideo> returning = new ApiTransferData<ProductVideo>();
            try
            {
                UserMobile authUser = TokenIsValid();
                ProductVideoBO productVideoBO = new ProductVideoBO();
                ProductVideo productVideo = productVideoBO.GetById(videoId);
                if (productVideo != null)
                {
                    // All videos of the current video's product, the current one included.
                    IList<ProductVideo> videoByProductList = productVideoBO.GetByProductId(productVideo.ProductId);

                    ProductQuizUserMobilePrizeBO productQuizUserMobilePrizeBO = new ProductQuizUserMobilePrizeBO();
                    // The user's prize rows for this product; the ProductVideoId of each row is
                    // what counts as finished here.
                    IList<ProductQuizUserMobilePrize> productQuizUserMobilePrizeList = productQuizUserMobilePrizeBO.GetByUserMobileIdAndProductId(authUser.Id, productVideo.ProductId);
                    // Both lists must be non-empty. When the user has no prize rows for the
                    // product yet, or the product lists no videos, the call still succeeds but
                    // returns null data instead of a video.
                    if(productQuizUserMobilePrizeList != null && productQuizUserMobilePrizeList.Count > 0 
                        && videoByProductList != null && videoByProductList.Count > 0)
                    {
                        IEnumerable<int> videoListAlreadyFinishedIdList = productQuizUserMobilePrizeList.Select(x => x.ProductVideoId);

                        returning.ResultStatus = ResultStatus.SUCCESS.ToString();
                        returning.ResultStatusMessage = "returned successfully";
                        // Example: product videos with Ids 4, 7, 9 and prize rows for 4 and 9
                        // leave only 7, which is returned. If every video has a row,
                        // FirstOrDefault yields null.
                        returning.ReturnData = videoByProductList.Where(x => !videoListAlreadyFinishedIdList.Contains(x.Id)).ToList().FirstOrDefault();
                    }
                    else
                    {
                        returning.ResultStatus = ResultStatus.SUCCESS.ToString();
                        returning.ResultStatusMessage = "returned successfully";
                        returning.ReturnData = null;
                    }
                    
                }
                else
                {
                    // An unknown video id becomes an ERROR envelope through the catch below.
                    throw new Exception("Video not found");
                }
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
        /// Records a single- or multiple-choice answer. The posted AnswerId is a question item id,
        /// from which the question is found; then the duplicate check, the save and the prize call
        /// run inside one transaction scope.
        /// </summary>
        [HttpPost]
        [Route("answer")]
        public ApiTransferData<ProductQuizUserMobileAnswer> Answer(QuizAnswer answer)
        {
            ApiTransferData<ProductQuizUserMobileAnswer> returning = new ApiTransferData<ProductQuizUserMobileAnswer>();
            ProductQuizUserMobileAnswer answerResult = null;
            try
            {
                UserMobile authUser = TokenIsValid();

                ProductVideoQuestionItemBO productVideoQuestionItemBO = new ProductVideoQuestionItemBO();
                ProductVideoQuestionItem productVideoQuestionItem = productVideoQuestionItemBO.GetById(answer.AnswerId);
                if (productVideoQuestionItem != null)
                {
                    ProductVideoQuestionBO productVideoQuestionBO = new ProductVideoQuestionBO();
                    ProductVideoQuestion productVideoQuestion = productVideoQuestionBO.GetById(productVideoQuestionItem.ProductVideoQuestionId);
                    if (productVideoQuestion != null)
                    {
                        // ReadCommitted scope. If anything throws before Complete, including the
                        // duplicate-answer exception, disposing the scope rolls back work enlisted
                        // in it, so an enlisted answer save and prize call stand or fall together.
                        using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = IsolationLevel.ReadCommitted }))
                        {
                            ProductQuizUserMobileAnswerBO productQuizUserMobileAnswerBO = new ProductQuizUserMobileAnswerBO();
                            // Allows one answer per user and question. The check and the save
                            // share the scope, so both read and write under the same transaction.
                            if (productQuizUserMobileAnswerBO.WasNotAnsweredYet(authUser.Id, productVideoQuestion.Id))
                            {
                                // AnswerCorrect copies the item's flag only for MULTIPLE_CHOICE
                                // and SINGLE_CHOICE questions and is false for any other
                                // AnswerType. The option text and question text are copied into
                                // the row alongside their ids.
                                answerResult = productQuizUserMobileAnswerBO.SaveOrUpdate(new ProductQuizUserMobileAnswer
                                {
                                    IsActive = true,
                                    ProductVideoId = productVideoQuestion.ProductVideoId,
                                    ProductQuizId = productVideoQuestion.Id,
                                    ProductQuizItemId = answer.AnswerId,
                                    AnswerCorrect = productVideoQuestion.AnswerType == AnswerType.MULTIPLE_CHOICE || productVideoQuestion.AnswerType == AnswerType.SINGLE_CHOICE ? productVideoQuestionItem.AnswerCorrect : false,
                                    ProductQuizItem = productVideoQuestionItem.AnswerOption,
                                    ProductQuiz = productVideoQuestion.Question,
                                    AnswerType = productVideoQuestion.AnswerType,
                                    UserMobileId = authUser.Id
                                });

                                ProductQuizUserMobilePrizeBO productQuizUserMobilePrizeBO = new ProductQuizUserMobilePrizeBO();
                                // Runs only after the answer row is saved, keyed by the user and
                                // the question's video.
                                productQuizUserMobilePrizeBO.MakePrize(authUser.Id, productVideoQuestion.ProductVideoId);
                            }
                            else
                            {
                                throw new Exception("Answer already answered");
                            }

                            scope.Complete();
                        }
                    }
                    else
                    {
                        throw new Exception("Question not found");
                    }
                }
                else
                {
                    throw new Exception("Question item not found");
                }

                // Reached only after the scope completed, so answerResult holds the row returned
                // by SaveOrUpdate.
                returning.ResultStatus = ResultStatus.SUCCESS.ToString();
                returning.ResultStatusMessage = "returned successfully";
                returning.ReturnData = answerResult;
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
        /// Records a free-text answer for the question named by QuestionId. The text is stored as
        /// ProductQuizItem, no item id is set, and AnswerCorrect is always true.
        /// </summary>
        [HttpPost]
        [Route("openAnswer")]
        public ApiTransferData<QuizOpenAnswer> OpenAnswer(QuizOpenAnswer answer)
        {
            ApiTransferData<QuizOpenAnswer> returning = new ApiTransferData<QuizOpenAnswer>();
            try
            {
                UserMobile authUser = TokenIsValid();
                
                ProductVideoQuestionBO productVideoQuestionBO = new ProductVideoQuestionBO();
                ProductVideoQuestion productVideoQuestion = productVideoQuestionBO.GetById(answer.QuestionId);
                if (productVideoQuestion != null)
                {
                    ProductQuizUserMobileAnswerBO productQuizUserMobileAnswerBO = new ProductQuizUserMobileAnswerBO();
                    // Same one-answer-per-user-and-question rule as Answer; a repeat throws and
                    // comes back as an ERROR envelope.
                    if (productQuizUserMobileAnswerBO.WasNotAnsweredYet(authUser.Id, productVideoQuestion.Id))
                    {
                        productQuizUserMobileAnswerBO.SaveOrUpdate(new ProductQuizUserMobileAnswer
                        {
                            IsActive = true,
                            ProductVideoId = productVideoQuestion.ProductVideoId,
                            ProductQuizId = productVideoQuestion.Id,
                            AnswerCorrect = true,
                            ProductQuizItem = answer.OpenAnswer,
                            ProductQuiz = productVideoQuestion.Question,
                            AnswerType = productVideoQuestion.AnswerType,
                            UserMobileId = authUser.Id
                        });

                        ProductQuizUserMobilePrizeBO productQuizUserMobilePrizeBO = new ProductQuizUserMobilePrizeBO();
                        productQuizUserMobilePrizeBO.MakePrize(authUser.Id, productVideoQuestion.ProductVideoId);
                    }
                    else
                    {
                        throw new Exception("Answer already answered");
                    }

                    returning.ResultStatus = ResultStatus.SUCCESS.ToString();
                    returning.ResultStatusMessage = "returned successfully";
                    // Echoes the posted form rather than the saved row.
                    returning.ReturnData = answer;
                }
                else
                {
                    throw new Exception("Answer not found");
                }
            }
            catch (Exception ex)
            {
                returning.ResultStatus = ResultStatus.ERROR.ToString();
                returning.ResultStatusMessage = ex.Message;
                returning.ReturnData = null;
            }

            return returning;
        }
    }

    #region Form

    /// <summary>
    /// Body of the answer endpoint; AnswerId is the id of a ProductVideoQuestionItem, not of the
    /// question.
    /// </summary>
    public class QuizAnswer
    {
        public int AnswerId { get; set; }
    }

    /// <summary>
    /// Body of the open-answer endpoint; QuestionId names the ProductVideoQuestion and OpenAnswer
    /// is the free text saved for it.
    /// </summary>
    public class QuizOpenAnswer
    {
        public int QuestionId { get; set; }
        public string OpenAnswer { get; set; }
    }

    #endregion
}
