// Stand-in for TalkingData's game analytics (the service can't be had here): events go to the console.
using System;
using System.Collections.Generic;
using System.Linq;

public class TalkingDataGA
{
    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        string args = parameters == null ? "" : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
        Console.WriteLine("TalkingData event " + actionId + ": " + args);
    }
}
