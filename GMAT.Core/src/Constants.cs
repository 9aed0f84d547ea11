/*
 * Holds fixed string keys for counters, four per question mode (practice, review and test), two
 * short collection names and a last-update key, plus one fixed DateTime. All members are static
 * readonly, so the empty constructor adds nothing and no instance is needed.
 */
using System;

namespace GMAT.Core
{
	public class Constants
	{
		public Constants ()
		{
		}

		/// <summary>
		/// Each counter key's text equals its field name. Renaming a field leaves its key text
		/// unchanged, but editing the text changes which stored value is found.
		/// </summary>
		public static readonly string NumOfPracticeQuestions = "NumOfPracticeQuestions";
		public static readonly string NumOfAnsweredPracticeQuestions = "NumOfAnsweredPracticeQuestions";
		public static readonly string NumOfCorrectPracticeQuestions = "NumOfCorrectPracticeQuestions";
		public static readonly string NumOfIncorrectPracticeQuestions = "NumOfIncorrectPracticeQuestions";

		public static readonly string NumOfReviewQuestions = "NumOfReviewQuestions";
		public static readonly string NumOfAnsweredReviewQuestions = "NumOfAnsweredReviewQuestions";
		public static readonly string NumOfCorrectReviewQuestions = "NumOfCorrectReviewQuestions";
		public static readonly string NumOfIncorrectReviewQuestions = "NumOfIncorrectReviewQuestions";

		public static readonly string NumOfTestQuestions = "NumOfTestQuestions";
		public static readonly string NumOfAnsweredTestQuestions = "NumOfAnsweredTestQuestions";
		public static readonly string NumOfCorrectTestQuestions = "NumOfCorrectTestQuestions";
		public static readonly string NumOfIncorrectTestQuestions = "NumOfIncorrectTestQuestions";


		/// <summary>
		/// These two values are short names, not copies of their field names as with the counters
		/// above.
		/// </summary>
		public static readonly string ScoreSharedPreference = "Score";

		public static readonly string SettingsSharedPreference = "Settings";

		public static readonly string LastUpdateDatePreferenceKey = "LastUpdateDatePreferenceKey";
        /// <summary>
        /// This is compiled in, so changing it needs a rebuild, unlike the stored value found under
        /// the key above.
        /// </summary>
        public static readonly DateTime LastUpdateDate = new DateTime (2014, 4, 9);
	}
}
