/*
 * Declares analytics calls for starting a session and logging a named event.
 */
namespace GMAT.Core.Services
{
    public interface IAnalytics
    {
        void StartSession();

        void LogEvent(string eventName);
    }
}
