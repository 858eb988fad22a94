// Stand-in for TalkingData's mission tracking (the service can't be had here): writes to the console.
using System;

public class TDGAMission
{
    public static void OnBegin(string missionId) { Console.WriteLine("TalkingData mission begin " + missionId); }
    public static void OnCompleted(string missionId) { Console.WriteLine("TalkingData mission completed " + missionId); }
    public static void OnFailed(string missionId, string cause) { Console.WriteLine("TalkingData mission failed " + missionId + ": " + cause); }
}
