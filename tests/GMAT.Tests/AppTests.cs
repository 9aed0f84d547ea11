/*
 * Drives the whole app through a Phone built on a fresh temp folder: each command ("screen",
 * "tap", "slide", "press", "back") returns the current screen as text, and the tests assert on
 * that text. Start creates the Phone, and the app imports the question bank into "one.sql" in that
 * folder on first start. Do chains commands and fails at the first one after which the phone
 * reports it stopped. StoredQuestions reads the same SQLite file directly, so the import can be
 * checked apart from the screens. xUnit makes a new instance per test, so each test gets its own
 * folder and phone.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using GMAT.Android.Views;
using Launcher;
using SQLite;
using Xunit;

namespace GMAT.Tests
{
    /// <summary>Each screen as a user works it: the app started by the device launcher, driven by commands.</summary>
    public class AppTests
    {
        /// <summary>
        /// One folder per test instance, so one test's database is never seen by another, while a
        /// second Start in the same test reuses it.
        /// </summary>
        private readonly string _folder = NewFolder();
        private Phone _phone;

        /// <summary>
        /// Public and static because CoreTests also uses it as HOME; the Guid keeps repeated runs
        /// from sharing a folder.
        /// </summary>
        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gmat-" + Guid.NewGuid())).FullName;
        }

        private string Start()
        {
            // A new Phone over the same folder, so calling Start twice acts as a cold restart on
            // top of the stored data.
            _phone = new Phone(_folder);
            return Do("screen");
        }

        private string Do(params string[] commands)
        {
            // With no commands the result is the empty string.
            var screen = string.Empty;
            foreach (var command in commands)
            {
                screen = _phone.Do(command);
                // Checked after every command, not once at the end, so a failure points at the
                // command that stopped the app and shows its screen as the message.
                Assert.False(_phone.Stopped, screen);
            }
            return screen;
        }

        private int StoredQuestions()
        {
            // Opens its own connection to the app's file and disposes it before the next command
            // runs.
            using (var connection = new SQLiteConnection(Path.Combine(_folder, "one.sql")))
                return connection.ExecuteScalar<int>("select count(*) from Question");
        }

        /// <summary>Practice: question 1 wrong, then question 2 right; back Home.</summary>
        private void PracticeOneWrongOneRight()
        {
            Start();
            // A on question 1 is wrong, so the app stays there and the arrow moves on; C answers
            // question 2 correctly, leaving 1 right, 1 wrong and 4 unanswered of 6.
            Do("tap textViewPractice", "tap imageViewA", "tap imageViewArrow", "tap imageViewC", "tap imageViewMenu", "tap textViewHome");
        }

        [Fact]
        public void FirstStartImportsTheBankAndLaterStartsDoNot()
        {
            var home = Start();
            Assert.Contains("[Home]", home);
            Assert.Contains("textViewPercentCorrect: 0% correct", home);
            Assert.Contains("textViewPercentAttempted: (0% attempted)", home);
            // The bank holds 6 questions.
            Assert.Equal(6, StoredQuestions());

            using (var connection = new SQLiteConnection(Path.Combine(_folder, "one.sql")))
                connection.Execute("update Question set LastUpdateDate = ?", "2000-01-01 00:00:00");
            Assert.Contains("[Home]", Start());
            Assert.Equal(6, StoredQuestions());
        }

        [Fact]
        public void FlyOutMenuOpensAboutAndHelp()
        {
            Start();
            // The menu items are not on screen until the icon opens the fly-out.
            Assert.DoesNotContain("textViewAbout", Do("screen"));
            Assert.Contains("Link opened: http://studyportal.example/mobile/aboutus.html", Do("tap imageViewIcon", "tap textViewAbout"));
            Assert.Contains("Link opened: http://www.examprep.example/mobile/faq.HTML", Do("tap textViewHelp"));
        }

        [Fact]
        public void PracticeAnswersRightAndWrong()
        {
            Start();
            // B is right for question 1, so a toast shows and question 2 follows.
            var screen = Do("tap textViewPractice", "tap imageViewB");
            Assert.Contains("Toast: Correct", screen);
            Assert.Contains("textViewQuestionNumber: 2", screen);

            // Tapping the answer text, here the third option, answers just as the letter image
            // does.
            screen = Do("tap TextViewContent 3");
            Assert.Contains("Toast: Correct", screen);
            Assert.Contains("textViewQuestionNumber: 3", screen);
            // Two right out of two answered gives 100%.
            Assert.Contains("textViewScore: 100%", screen);

            // A wrong answer shows no toast and stays on question 3: it is flagged yellow, the
            // explanation appears, the chosen A turns dark, the right D turns green, and the score
            // falls to 2/3 = 67%.
            screen = Do("tap imageViewA");
            Assert.DoesNotContain("Toast", screen);
            Assert.Contains("textViewQuestionNumber: 3", screen);
            Assert.Contains("imageViewFlag: (FlagYellow)", screen);
            Assert.Contains("TextViewExplanation: Speed is distance over time: 120 / 2 = 60.", screen);
            Assert.Contains("imageViewA: (List_Dark_A_W)", screen);
            Assert.Contains("imageViewD: (List_Green_D_w)", screen);
            Assert.Contains("textViewScore: 67%", screen);

            // Tapping the flag again turns it grey.
            Assert.Contains("imageViewFlag: (FlagGrey)", Do("tap imageViewFlag"));
            Assert.Contains("textViewQuestionNumber: 4", Do("tap imageViewArrow"));
            Assert.Contains("Practice Summary Score", Do("tap imageViewE", "tap imageViewA", "tap imageViewE"));
            // 83% is 5 of 6: only question 3 was answered wrong.
            Assert.Contains("textViewPercentCorrect: 83% correct", Do("tap imageViewMenu", "tap textViewHome"));
        }

        [Fact]
        public void PracticeSavedSessionResumesOrStartsOver()
        {
            Start();
            // B and C answer questions 1 and 2; leaving through the menu keeps that session saved.
            Assert.Contains("Practice Summary Score", Do("tap textViewPractice", "tap imageViewB", "tap imageViewC", "tap imageViewMenu", "tap textViewSummary"));
            // Reopening Practice with saved answers asks whether to resume.
            Assert.Contains("You have saved session", Do("tap imageViewMenu", "tap textViewHome", "tap textViewPractice"));
            // Yes resumes at question 3 with the earlier 100%.
            var screen = Do("press Yes");
            Assert.Contains("textViewQuestionNumber: 3", screen);
            Assert.Contains("textViewScore: 100%", screen);

            // No starts over at question 1 with a score of 0%.
            screen = Do("tap imageViewMenu", "tap textViewHome", "tap textViewPractice", "press No");
            Assert.Contains("textViewQuestionNumber: 1", screen);
            Assert.Contains("textViewScore: 0%", screen);
        }

        [Fact]
        public void ReviewWithoutFlaggedQuestionsShowsAnError()
        {
            Start();
            // The message is matched exactly as the app spells it.
            Assert.Contains("Dialog: Error - You have not any flaged questions [Ok]", Do("tap textViewReview"));
        }

        [Fact]
        public void ReviewAsksOnlyFlaggedQuestionsAndUnflagsOnYes()
        {
            PracticeOneWrongOneRight();
            // Yes resumes at question 3, and A answers it wrong, so questions 1 and 3 are now
            // flagged.
            Do("tap textViewPractice", "press Yes", "tap imageViewA", "tap imageViewArrow", "tap imageViewMenu", "tap textViewHome");

            var screen = Do("tap textViewReview");
            // Review opens on the first flagged question.
            Assert.Contains("questionView: If 3x + 5 = 20, what is x?", screen);
            // B is right, so the next flagged question follows.
            screen = Do("tap imageViewB");
            Assert.Contains("Toast: Correct", screen);
            Assert.Contains("questionView: A train travels 120 miles", screen);
            Assert.Contains("Dialog: Warning - Do you want to unflag the question?", Do("tap imageViewFlag"));
            // Yes unflags question 3, and the review ends at its summary.
            Assert.Contains("Review Summary Score", Do("press Yes"));

            // After starting over only question 1 is still flagged, so one right answer reaches
            // the summary.
            screen = Do("tap imageViewMenu", "tap textViewHome", "tap textViewReview", "press No", "tap imageViewB");
            Assert.Contains("Review Summary Score", screen);
        }

        [Fact]
        public void TestAsksASetSizedBySettingsWithARunningTimer()
        {
            Start();
            // Sets the range to 2 - 4; the loop below expects 2 or 3 questions, since the top of
            // the range is not reached.
            Do("tap textViewSettings", "slide left 2", "slide right 4", "tap imageViewMenu", "tap textViewHome");
            // Runs twice, so a second test gets a fresh timer and a fresh set.
            for (var test = 0; test < 2; test++)
            {
                var screen = Do("tap textViewTest");
                // Test mode shows no flag.
                Assert.DoesNotContain("imageViewFlag", screen);
                Thread.Sleep(1100);
                // After 1.1 s the timer shows between 1 and 9 seconds.
                Assert.Matches("textViewQuestionTimer: 00:00:0[1-9]", Do("screen"));
                var answered = 0;
                while (!screen.Contains("Test Summary Score"))
                {
                    screen = Do("tap imageViewA");
                    // Test mode gives no toast, right or wrong, and every tap moves on.
                    Assert.DoesNotContain("Toast", screen);
                    answered++;
                }
                Assert.InRange(answered, 2, 3);
                // Reads lines such as "textViewCorrect: 1/3"; the pattern allows single digits
                // only.
                var counts = Regex.Matches(screen, @"textView(Correct|Incorrect): (\d)/(\d)").Cast<Match>().ToList();
                // Each denominator equals the number answered, and the right and wrong counts add
                // up to it.
                Assert.All(counts, m => Assert.Equal(answered.ToString(), m.Groups[3].Value));
                Assert.Equal(answered, counts.Sum(m => int.Parse(m.Groups[2].Value)));
                // Reads the view model behind the last McqView on the activity stack.
                var finished = ActivityThread.Stack.OfType<McqView>().Last().McqViewModel;
                var time = finished.TimerStr;
                Thread.Sleep(1100);
                // The timer text no longer changes once the summary is reached.
                Assert.Equal(time, finished.TimerStr);
                Do("tap imageViewMenu", "tap textViewHome");
            }
        }

        [Fact]
        public void SettingsSavesTheTestRange()
        {
            Start();
            var screen = Do("tap textViewSettings");
            // Both start at 6, the size of the bank.
            Assert.Contains("textViewNumberOfQuestions: 6", screen);
            Assert.Contains("textViewSliderText: 6", screen);
            // Sliding right sets the upper end to 5; sliding left then sets the lower end, giving
            // "2 - 5".
            Assert.Contains("textViewSliderText: 5", Do("slide right 5"));
            Assert.Contains("textViewSliderText: 2 - 5", Do("slide left 2"));
            screen = Do("tap imageViewMenu", "tap textViewHome", "tap textViewSettings");
            Assert.Contains("textViewSliderText: 2 - 5", screen);
            // The range is still there after leaving and returning.
            Assert.Contains("slider 2 - 5 of 6", screen);
            Assert.Contains("Link opened: http://studyguide.example/mobile/aboutus.html", Do("tap MenuContainer", "tap textViewAbout"));
        }

        [Fact]
        public void SummaryListShowsEachPoolAndOpensTheSummaries()
        {
            PracticeOneWrongOneRight();
            var screen = Do("tap textViewSummary");
            // Practice: 1 right of 2 answered is 50%, 2 of 6 attempted is 33%; the one flagged
            // question has no review answer yet; overall 2 of 7 is 29%.
            Assert.Contains("textViewPracticeScore: 50% correct (33% attempted)", screen);
            Assert.Contains("textViewReviewScore: 0% correct (0% attempted)", screen);
            Assert.Contains("textViewScore: 50% correct (29% attempted)", screen);

            screen = Do("tap textViewOverallSummary");
            Assert.Contains("textViewCorrectPractice: 1/6", screen);
            Assert.Contains("textViewIncorrectPractice: 1/6", screen);
            Assert.Contains("textViewSkippedPractice: 4/6", screen);
            // 5/7 counts the 4 skipped practice questions plus the unanswered review one.
            Assert.Contains("textViewSkippedAll: 5/7", screen);
            Assert.Contains("textViewScoreAll: 50% Correct (29% attempted)", screen);
            // Back returns to the list, which also opens the review summary.
            Assert.Contains("Review Summary Score", Do("back", "tap textViewReviewSummary"));
        }

        [Fact]
        public void ModeSummaryShowsScoresTheQuestionGridAndADetail()
        {
            PracticeOneWrongOneRight();
            var screen = Do("tap textViewSummary", "tap textViewPracticeSummary");
            Assert.Contains("textViewSummaryTitle: Practice Summary Score", screen);
            Assert.Contains("textViewSkipped: 4/6", screen);
            Assert.Contains("textViewPercent: 50% Correct (33% attempted)", screen);
            // The question grid is hidden until the switch is tapped.
            Assert.DoesNotContain("ListViewSummary", screen);

            screen = Do("tap ButtonSwitch");
            Assert.Contains("ButtonSwitch: Summary", screen);
            // Joins the trimmed lines so neighbouring rows compare as one string: question 1 wrong
            // (cross), 2 right (correct), 3 unanswered (exclamation).
            Assert.Contains("TextViewQuestionNumber: 1|IconMarkerCheck: (cross_mark)|TextViewQuestionNumber: 2|IconMarkerCheck: (correct)|TextViewQuestionNumber: 3|IconMarkerCheck: (exclamation_mark)", string.Join("|", screen.Split('\n').Select(line => line.Trim())));

            // Tapping a number opens that question's detail, showing answer B and a Back switch.
            screen = Do("tap TextViewQuestionNumber 1");
            Assert.Contains("TextViewQuestionNumber: Question 1:", screen);
            Assert.Contains("TextViewAnswerTitle: (B)", screen);
            Assert.Contains("ButtonSwitch: Back", screen);
            // Tapping the question text returns to the grid.
            Assert.Contains("ListViewSummary", Do("tap TextViewQuestion"));
            Assert.Contains("ButtonSwitch: Detail", Do("tap ButtonSwitch"));
        }
    }
}
