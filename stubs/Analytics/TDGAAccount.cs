// Stand-in for TalkingData's account tracking (the service can't be had here): writes to the console.
using System;

public class TDGAAccount
{
    string m_accountId;

    public static TDGAAccount SetAccount(string accountId)
    {
        Console.WriteLine("TalkingData account " + accountId);
        return new TDGAAccount { m_accountId = accountId };
    }

    public void SetLevel(int level) { Console.WriteLine("TalkingData account " + m_accountId + " level " + level); }
}
