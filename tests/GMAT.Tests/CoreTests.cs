/*
 * Runs the core view models and data service without views, joined as App.Initialize joins them,
 * over SQLite under a new HOME folder. The class registers itself as the view dispatcher, so
 * navigation requests are recorded in _shown instead of shown, and tests load view models from
 * those requests to check what reached Init. Bank reads the question bank from its XML asset,
 * StoredBank inserts it and reads it back, and WaitFor polls for the background loading the view
 * models start. Parallel runs are off because the IoC container and HOME are shared by the whole
 * process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Cirrious.CrossCore;
using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.ViewModels;
using GMAT.Core;
using GMAT.Core.Bootstrap;
using GMAT.Core.DataObjects;
using GMAT.Core.Services;
using GMAT.Core.ViewModels;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GMAT.Tests
{
    /// <summary>The core as App.Initialize joins it, on a SQLite file in a new data folder.</summary>
    public class CoreTests : IMvxViewDispatcher
    {
        /// <summary>
        /// Every navigation request in call order, for asserting mode parameters.
        /// </summary>
        private readonly List<MvxViewModelRequest> _shown = new List<MvxViewModelRequest>();
        private readonly IDataService _dataService;

        public CoreTests()
        {
            // Set before the plugin bootstrap and App.Initialize run, so each test's setup sees a
            // new, empty HOME folder.
            Environment.SetEnvironmentVariable("HOME", AppTests.NewFolder());
            // A new container per test, so one test's registrations do not leak into the next.
            MvxSimpleIoCContainer.Initialize();
            // Registered before App.Initialize, so view model navigation ends up in ShowViewModel.
            Mvx.RegisterSingleton<IMvxViewDispatcher>(this);
            new SqlitePluginBootstrap().Run();
            new App().Initialize();
            _dataService = Mvx.Resolve<IDataService>();
        }

        public bool ShowViewModel(MvxViewModelRequest request)
        {
            _shown.Add(request);
            // True reports the request as handled.
            return true;
        }

        private static Question[] Bank()
        {
            // Read from the Assets folder copied beside the test assembly.
            using (var reader = File.OpenText(Path.Combine(AppContext.BaseDirectory, "Assets", "Questions.txt")))
                return (Question[])new XmlSerializer(typeof(Question[])).Deserialize(reader);
        }

        private List<Question> StoredBank()
        {
            _dataService.Insert(Bank());
            // .Result blocks until the stored questions, with answers, are read back.
            return _dataService.GetQuestions().Result;
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Up to 500 polls of 10 ms, about 5 s; the assert below checks the condition once more
            // so a timeout fails.
            for (var i = 0; i < 500 && !condition(); i++)
                Thread.Sleep(10);
            Assert.True(condition());
        }

        private T Show<T>(object values) where T : MvxViewModel
        {
            // Turns an anonymous object's properties into string parameters, as navigation passes
            // them: new { selectedQuestionType = Practice, resetSession = true } gives "Practice"
            // and "True".
            var request = new MvxViewModelRequest(typeof(T), values.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(values).ToString()));
            return (T)new MvxViewModelLoader().LoadViewModel(request);
        }

        private McqViewModel Mcq(McqViewModel.QuestionType type, bool resetSession)
        {
            var mcq = Show<McqViewModel>(new { selectedQuestionType = type, resetSession = resetSession });
            // Ready once the list is set and loading has ended.
            WaitFor(() => mcq.QuestionList != null && !mcq.ShowLoading);
            return mcq;
        }

        [Fact]
        public void StoredBankIsReadBackWithAndWithoutAnswers()
        {
            var stored = StoredBank();
            Assert.Equal(Enumerable.Range(1, 6), stored.Select(q => q.QuestionNumber));
            Assert.All(stored, q => Assert.Equal(new[] { "A", "B", "C", "D", "E" }, q.Answers.Select(a => a.Title)));
            Assert.Equal("B", stored[0].CorrectAnswer.Title);

            var withoutAnswers = _dataService.GetQuestionsWithoutAnswers().Result;
            Assert.All(withoutAnswers, q => Assert.Null(q.Answers));
            // The answer flagged Correct for question 3 matches its CorrectAnswerId.
            Assert.Equal(stored[2].CorrectAnswerId, _dataService.GetAnswers(withoutAnswers[2].Id).Single(a => a.Correct).Id);
        }

        [Fact]
        public void ResetQuestionsClearsOnlyItsOwnMode()
        {
            var question = StoredBank()[0];
            // All three modes get an answer, so the reset can be seen clearing only Review, to 0.
            question.SelectedPracticeAnswerId = question.SelectedReviewAnswerId = question.SelectedTestAnswerId = question.CorrectAnswerId;
            _dataService.Update(question);

            _dataService.ResetQuestions(McqViewModel.QuestionType.Review);

            var stored = _dataService.GetQuestionByNumber(1);
            Assert.Equal(question.CorrectAnswerId, stored.SelectedPracticeAnswerId);
            Assert.Equal(0, stored.SelectedReviewAnswerId);
            Assert.Equal(question.CorrectAnswerId, stored.SelectedTestAnswerId);
            // Number 7 is beyond the bank, so the lookup gives null.
            Assert.Null(_dataService.GetQuestionByNumber(7));
        }

        [Fact]
        public void AddQuestionsInsertsIntoAnEmptyStoreOrWhenADateIsNewer()
        {
            var home = new HomeViewModel(_dataService);
            Action<Question[]> add = questions =>
            {
                // Cleared so WaitFor sees this call's load, not the last one.
                home.Questions = null;
                home.AddQuestions(questions);
                WaitFor(() => home.Questions != null);
            };

            add(Bank());
            Assert.Equal(6, _dataService.GetQuestionsWithoutAnswers().Result.Count);

            // Same dates again: nothing is inserted and the count stays 6.
            add(Bank());
            Assert.Equal(6, _dataService.GetQuestionsWithoutAnswers().Result.Count);

            var newer = Bank();
            // A newer date on question 4 replaces it in place: still numbers 1 to 6, now with the
            // new date.
            newer[3].LastUpdateDate = "2014-04-10 08:00:00";
            add(newer);
            var stored = _dataService.GetQuestionsWithoutAnswers().Result;
            Assert.Equal(Enumerable.Range(1, 6), stored.Select(q => q.QuestionNumber));
            Assert.Equal("2014-04-10 08:00:00", stored[3].LastUpdateDate);

            var unreadable = Bank();
            unreadable[3].LastUpdateDate = "10.04.2014";
            home.AddQuestions(unreadable);
            // An unreadable date may never set Questions, so this waits for loading to end; the
            // store keeps its 6 rows.
            WaitFor(() => !home.ShowLoading);
            Assert.Equal(6, _dataService.GetQuestionsWithoutAnswers().Result.Count);
        }

        [Fact]
        public void McqLoadingShowsFromInitAndEndsWhenThereIsNothingToAsk()
        {
            // Loading can't start before the opening task ends, as both share this scheduler.
            var scheduler = new ConcurrentExclusiveSchedulerPair().ExclusiveScheduler;
            Func<McqViewModel.QuestionType, McqViewModel> open = type =>
            {
                // Init runs inside this task, so ShowLoading must already be true when it returns.
                var mcq = Task.Factory.StartNew(() =>
                {
                    var shown = Show<McqViewModel>(new { selectedQuestionType = type, resetSession = false });
                    Assert.True(shown.ShowLoading);
                    return shown;
                }, CancellationToken.None, TaskCreationOptions.None, scheduler).Result;
                WaitFor(() => !mcq.ShowLoading);
                return mcq;
            };

            // An empty store leaves Practice with no question.
            Assert.Null(open(McqViewModel.QuestionType.Practice).Question);
            StoredBank();
            // With nothing flagged, Review has no question either.
            Assert.Null(open(McqViewModel.QuestionType.Review).Question);
        }

        [Fact]
        public void NavigationHandsTheModeToInit()
        {
            new SummaryListViewModel(_dataService).ShowTestSummaryCommand.Execute(null);
            // The request from the summary command carries Test into Init.
            Assert.Equal(McqViewModel.QuestionType.Test, ((SummaryViewModel)new MvxViewModelLoader().LoadViewModel(_shown.Single())).SelectedQuestionType);

            StoredBank();
            new HomeViewModel(_dataService).GoToMcqReviewViewModel(true);
            Assert.Equal(McqViewModel.QuestionType.Review, ((McqViewModel)new MvxViewModelLoader().LoadViewModel(_shown.Last())).SelectedQuestionType);
        }

        [Fact]
        public void PracticeResumesAfterTheLastAnsweredQuestion()
        {
            var stored = StoredBank();
            foreach (var question in stored.Take(2))
            {
                question.SelectedPracticeAnswerId = question.CorrectAnswerId;
                _dataService.Update(question);
            }
            // Questions 1 and 2 answered, so Practice resumes at 3.
            Assert.Equal(3, Mcq(McqViewModel.QuestionType.Practice, false).Question.QuestionNumber);

            stored[5].SelectedPracticeAnswerId = stored[5].CorrectAnswerId;
            _dataService.Update(stored[5]);
            // With question 6 answered there is no later one, and Practice opens question 6;
            // resetSession true starts at 1.
            Assert.Equal(6, Mcq(McqViewModel.QuestionType.Practice, false).Question.QuestionNumber);
            Assert.Equal(1, Mcq(McqViewModel.QuestionType.Practice, true).Question.QuestionNumber);
        }

        [Fact]
        public void WrongPracticeAnswerFlagsTheQuestionAndARightOneMovesOn()
        {
            StoredBank();
            var mcq = Mcq(McqViewModel.QuestionType.Practice, true);

            mcq.SelectedAnswer(mcq.Question.Answers.First(a => !a.Correct));
            Assert.Equal(1, mcq.Question.QuestionNumber);
            // A wrong answer stays on question 1 and flags it for review.
            Assert.True(_dataService.GetQuestionByNumber(1).ReviewFlaged);
            Assert.False(mcq.Correct);

            mcq.SelectedAnswer(mcq.Question.CorrectAnswer);
            Assert.True(mcq.Correct);
            Assert.Equal(2, mcq.Question.QuestionNumber);
        }

        [Fact]
        public void LastQuestionOpensTheSummaryOfItsMode()
        {
            StoredBank();
            var mcq = Mcq(McqViewModel.QuestionType.Practice, true);
            // Jumps to the last question, so a right answer ends the mode.
            mcq.Question = mcq.QuestionList.Last();

            mcq.SelectedAnswer(mcq.Question.CorrectAnswer);

            var request = _shown.Single();
            Assert.Equal(typeof(SummaryViewModel), request.ViewModelType);
            // The mode reaches the summary as the string "Practice".
            Assert.Equal("Practice", request.ParameterValues["selectedQuestionType"]);
        }

        [Fact]
        public void TestSizeLiesInTheRangeWithDistinctQuestionsMarkedUnanswered()
        {
            StoredBank();
            var mcq = Mcq(McqViewModel.QuestionType.Test, true);

            mcq.SetMinMaxValues(2, 5);
            // Range 2 to 5 gives 2 to 4 questions, so the top end is not reached.
            Assert.InRange(mcq.QuestionList.Count, 2, 4);
            Assert.Equal(mcq.QuestionList.Count, mcq.QuestionList.Select(q => q.Id).Distinct().Count());
            var stored = _dataService.GetQuestionsWithoutAnswers().Result;
            // Exactly the chosen questions are stored with -1, compared in Id order.
            Assert.Equal(mcq.QuestionList.Select(q => q.Id).OrderBy(id => id), stored.Where(q => q.SelectedTestAnswerId == -1).Select(q => q.Id));
            Assert.Equal(mcq.QuestionList[0], mcq.Question);

            for (var i = 0; i < 20; i++)
            {
                // Repeated because the set is random; range 0 to 2 must give one question every
                // time.
                mcq.SetMinMaxValues(0, 2);
                Assert.Single(mcq.QuestionList);
            }
        }

        [Fact]
        public void SummaryKeepsEachModesQuestions()
        {
            var stored = StoredBank();
            stored[0].ReviewFlaged = true;
            stored[1].SelectedTestAnswerId = -1;
            stored[2].SelectedTestAnswerId = stored[2].CorrectAnswerId;
            // Question 1 is flagged, 2 marked -1 and 3 answered in Test, while the rest keep their
            // stored values.
            _dataService.Update(stored);
            Func<McqViewModel.QuestionType, IEnumerable<int>> numbers = type =>
            {
                var summary = Show<SummaryViewModel>(new { selectedQuestionType = type });
                WaitFor(() => summary.Questions != null);
                return summary.Questions.Select(q => q.QuestionNumber);
            };

            Assert.Equal(Enumerable.Range(1, 6), numbers(McqViewModel.QuestionType.Practice));
            Assert.Equal(new[] { 1 }, numbers(McqViewModel.QuestionType.Review));
            // Review lists only the flagged question; Test lists 2 and 3, not those left unmarked.
            Assert.Equal(new[] { 2, 3 }, numbers(McqViewModel.QuestionType.Test));
        }
    }
}
