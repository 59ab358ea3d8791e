/*
 * A user's prize state for one video, with attempts, views, rating and answer counts. The nullable
 * view and rating fields let "never set" differ from false or zero. ClubeLGManager.EarnPoint sets
 * HasWon and WasIntegrated after posting the points.
 */
using System;

namespace PriraTia.LorriNix.Transfer
{
    public class ProductQuizUserMobilePrize : BaseEntity
    {
        public int UserMobileId { get; set; }

        public int ProductVideoId { get; set; }

        public decimal Prize { get; set; }

        public bool HasWon { get; set; }

        public bool WasIntegrated { get; set; }

        public bool? WasView { get; set; }

        public DateTime? DtWasView { get; set; }

        public bool? WasViewSecond { get; set; }

        public DateTime? DtWasViewSecond { get; set; }

        public int AttemptCount { get; set; }

        public bool HasSecondChance { get; set; }

        public int? Rating { get; set; }

        public DateTime? DtRating { get; set; }

        public int AnsweredQuestionsCount { get; set; }

        public int CorrectAnsweredQuestionCount { get; set; }
    }
}
