// Stand-in for Rater's AppRaterController: asks the current rater whether a trigger may show the prompt.
using System;

namespace MIVEFEN.Rater.Controller
{
    public static class AppRaterController
    {
        /// <summary>
        /// Set by the rater's Init.
        /// </summary>
        internal static Func<string, bool> canShow;

        public static bool CanShowRaterForTrigger(string trigger)
        {
            return canShow != null && canShow(trigger);
        }
    }
}
