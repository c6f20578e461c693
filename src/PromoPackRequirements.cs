/// <summary>
/// When a kind of promo pack may be offered: from a session, game count and game balance on, and
/// up to a last session.
/// </summary>
public class PromoPackRequirements
{
    public int minSession;
    public int minGames;
    public int minGameBalance;
    public int maxSessionAsk;

    public void Set(int minSession, int minGames, int minGameBalance, int maxSessionAsk)
    {
        this.minSession = minSession;
        this.minGames = minGames;
        this.minGameBalance = minGameBalance;
        this.maxSessionAsk = maxSessionAsk;
    }

    public bool AreMet()
    {
        int session = SessionInfo.Session;
        return session >= minSession && session <= maxSessionAsk
            && SessionInfo.GameCounter >= minGames && SessionInfo.GameBalance >= minGameBalance;
    }
}
