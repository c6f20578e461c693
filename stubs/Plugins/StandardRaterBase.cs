// Stand-in for Rater's StandardRaterBase: the rating prompt's rules, with the answers kept in PlayerPrefs.
using System;
using MIVEFEN.ProjectPluginParameters;
using MIVEFEN.Rater.Controller;
using UnityEngine;

namespace MIVEFEN.Rater.Standard
{
    /// <summary>
    /// A trigger may show the prompt when it was never answered No or High, a Low answer is
    /// "rater_sessions_after_low" sessions old, none was shown this session, and session, games and
    /// balance reach the trigger's "<trigger>_min_session/_min_games/_min_balance" parameters.
    /// </summary>
    public abstract class StandardRaterBase<T> where T : StandardRaterBase<T>, new()
    {
        const string answerKey = "RaterAnswer";
        const string answerSessionKey = "RaterAnswerSession";
        const string shownSessionKey = "RaterShownSession";
        const int noAnswer = 0, answeredNo = 1, answeredLow = 2, answeredHigh = 3;

        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = new T();
                return instance;
            }
        }

        Func<int> session;
        Func<int> gameCounter;
        Func<int> gameBalance;
        Func<int> wonInARow;
        Func<bool> beforeWindowCall;
        Action displayWindowCall;
        Action<string, string> analyticsAction;
        string shownTrigger = string.Empty;

        public abstract void Init();

        public void Init(Func<int> session, Func<int> gameCounter, Func<int> gameBalance, Func<int> wonInARow, Func<bool> beforeWindowCall, Action displayWindowCall)
        {
            this.session = session;
            this.gameCounter = gameCounter;
            this.gameBalance = gameBalance;
            this.wonInARow = wonInARow;
            this.beforeWindowCall = beforeWindowCall;
            this.displayWindowCall = displayWindowCall;
            AppRaterController.canShow = CanShow;
        }

        public void SetAnalyticsAction(Action<string, string> analyticsAction)
        {
            this.analyticsAction = analyticsAction;
        }

        public bool Show(string trigger)
        {
            if (!CanShow(trigger) || !beforeWindowCall())
                return false;

            PlayerPrefs.SetInt(shownSessionKey, session());
            PlayerPrefs.Save();
            shownTrigger = trigger;
            displayWindowCall();
            return true;
        }

        public bool CanShow(string trigger)
        {
            int answer = PlayerPrefs.GetInt(answerKey, noAnswer);
            if (answer == answeredNo || answer == answeredHigh)
                return false;
            if (answer == answeredLow && session() < PlayerPrefs.GetInt(answerSessionKey, 0) + Parameter("rater_sessions_after_low"))
                return false;
            if (PlayerPrefs.GetInt(shownSessionKey, -1) == session())
                return false;

            return session() >= Parameter(trigger + "_min_session")
                && gameCounter() >= Parameter(trigger + "_min_games")
                && gameBalance() >= Parameter(trigger + "_min_balance");
        }

        public void NoAction()
        {
            Answer(answeredNo, "no");
        }

        public void LowAction()
        {
            Answer(answeredLow, "low");
        }

        public void HighAction()
        {
            Answer(answeredHigh, "high");
        }

        public string GetDebugString()
        {
            return "session " + session() + ", games " + gameCounter() + ", balance " + gameBalance() + ", won in a row " + wonInARow()
                + ", answer " + PlayerPrefs.GetInt(answerKey, noAnswer) + " in session " + PlayerPrefs.GetInt(answerSessionKey, 0)
                + ", shown in session " + PlayerPrefs.GetInt(shownSessionKey, 0);
        }

        void Answer(int answer, string name)
        {
            PlayerPrefs.SetInt(answerKey, answer);
            PlayerPrefs.SetInt(answerSessionKey, session());
            PlayerPrefs.Save();
            if (analyticsAction != null)
                analyticsAction(name, shownTrigger);
        }

        static int Parameter(string key)
        {
            int value;
            return int.TryParse(ParameterManager.Instance.Get(key), out value) ? value : 0;
        }
    }
}
