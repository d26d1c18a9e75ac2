// Stand-in for the SocialConnector plug-in: prints what it would hand to the phone's share sheet.
using System;

namespace SocialConnector
{
    public static class SocialConnector
    {
        public static void Share(string text, string url) => Console.WriteLine("[share] " + text + " " + url);
    }
}
