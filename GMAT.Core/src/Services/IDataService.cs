/*
 * Declares the storage contract for questions and their answers. It covers single and batch insert
 * and update, delete, lookup by number, a clear, two asynchronous list loads, and a reset keyed by
 * McqViewModel.QuestionType.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GMAT.Core.DataObjects;
using GMAT.Core.ViewModels;

namespace GMAT.Core.Services
{
    public interface IDataService
    {
        void Insert(Question question);
        void Insert(Question[] questions);
        void Update(Question question);
        void Update(List<Question> question);
        void Delete(Question question);
        Question GetQuestionByNumber(int number);

        void Clear();

        Task<List<Question>> GetQuestions();
        /// <summary>
        /// The view models load question lists through this and fetch each question's answers
        /// separately with GetAnswers.
        /// </summary>
        Task<List<Question>> GetQuestionsWithoutAnswers();
        void ResetQuestions(McqViewModel.QuestionType questionType);

        void Insert(Answer answer);
        void Update(Answer answer);
        void Delete(Answer answer);
        List<Answer> GetAnswers(int questionId);
    }
}
