/*
 * Builds a summary of one mobile user. Profile fields and timestamps are copied, while the answer,
 * video view and permitted video totals come from three business-object lookups keyed by the
 * user's Id and ChannelId. The view count and the video total then give a truncated percentage,
 * capped at 100 and shown as text.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Transfer;

namespace PriraTia.VelnoVo.Models
{
    public class UserMobileModel : IModelConverter<UserMobile, UserMobileModel>
    {
        public int Id { get; set; }
        public string Login { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public string Phone { get; set; }
        public string DtTokenExpiration { get; set; }
        public string DtLastAccess { get; set; }
        public decimal TotalPrize { get; set; }
        public string ChannelId { get; set; }
        public string NetworkId { get; set; }
        public string NetworkName { get; set; }

        public string DtUpdate { get; set; }
        public string DtInsert { get; set; }

        public string VideoViewCount { get; set; }

        public string AnswerCount { get; set; }

        public string VideoPerc { get; set; }

        public string ParticipantId { get; set; }

        public string PhotoUrl { get; set; }

        public UserMobileModel ConvertToModel(UserMobile user)
        {
            // All three lists are fetched first, because their counts feed the fields and the
            // percentage below.
            var answerList = new ProductQuizUserMobileAnswerBO().GetByUserMobileId(user.Id);
            var prizeList = new ProductQuizUserMobilePrizeBO().GetByUserMobileId(user.Id);
            var videoList = new ProductVideoBO().GetAllByPermission(user.Id, user.ChannelId);
            // A null video list counts as zero permitted videos, which makes VideoPerc "0%".
            var videoTotalCount = videoList != null ? videoList.Count : 0;

            this.Id = user.Id;
            this.Name = user.Name;
            this.Email = user.Email;
            this.DtLastAccess = user.DtLastAccess.ToString("dd/MM/yyyy HH:mm");
            this.TotalPrize = user.TotalPrize;
            this.ChannelId = user.ChannelId;
            this.NetworkName = user.NetworkName;
            this.NetworkId = user.NetworkId;
            this.ParticipantId = user.ParticipantId;
            this.PhotoUrl = user.PhotoUrl;
            this.DtUpdate = user.DtUpdate.ToString("dd/MM/yyyy HH:mm");
            this.DtInsert = user.DtInsert.ToString("dd/MM/yyyy HH:mm");
            // The view count is the number of prize records for this user; a null list gives "0".
            this.VideoViewCount = (prizeList != null) ? prizeList.Count.ToString() : "0";
            this.AnswerCount = (answerList != null) ? answerList.Count.ToString() : "0";

            int videoViewCount = int.Parse(this.VideoViewCount);
            // Decimal division keeps the fraction until the cast truncates it: 1 view of 3 videos
            // gives 33.33 and then 33, and 3 of 4 gives 75.
            int videoViewPerc = (videoViewCount > 0 && videoTotalCount > 0) ? (int)(((decimal)videoViewCount / videoTotalCount) * 100) : 0;
            // Views can exceed the permitted videos, for example 6 of 4 gives 150, so the value is
            // capped at 100.
            videoViewPerc = (videoViewPerc > 100) ? 100 : videoViewPerc;

            this.VideoPerc = (videoTotalCount > 0) ? videoViewPerc + "%" : "0%";

            return this;
        }
    }
}
