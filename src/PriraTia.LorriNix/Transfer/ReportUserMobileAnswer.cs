/*
 * Report row of a single answer, naming the user, participant, product, video and quiz, with the
 * answer text and whether it was correct.
 */
using System;

namespace PriraTia.LorriNix.Transfer
{
    public class ReportUserMobileAnswer : BaseEntity
    {
        public string UserMobileName { get; set; }

        public string UserMobileEmail { get; set; }

        public string UserMobileParticipantId { get; set; }

        public string ProductName { get; set; }

        public string VideoTitle { get; set; }

        public string QuizTitle { get; set; }

        public string UserMobileAnswer { get; set; }

        public bool IsAnswerCorrect { get; set; }

        public DateTime DtAnswer { get; set; }
    }
}
