// Stand-in for the Flurry analytics client, a service that can't be reached here: it only notes
// when each activity's session starts and stops.
using System.Collections.Generic;
using Android.App;

namespace GMAT.Android
{
    public class FlurryClient
    {
        public static readonly List<string> Sessions = new List<string>();

        public void OnStartActivity(Activity activity)
        {
            lock (Sessions) Sessions.Add("start " + activity.GetType().Name);
        }

        public void OnStopActivity(Activity activity)
        {
            lock (Sessions) Sessions.Add("stop " + activity.GetType().Name);
        }
    }
}
