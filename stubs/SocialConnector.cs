// Stand-in for the phone's share sheet, not rebuilt: prints and remembers what it was handed.
using System;
using System.Collections.Generic;

namespace SocialConnector
{
    public static class SocialConnector
    {
        internal static readonly List<string[]> shared = new List<string[]>();

        /// <summary>What each Share call was handed: text, address, image path.</summary>
        public static IReadOnlyList<string[]> Shared { get { return shared; } }

        public static void Share(string text, string url, string textureUrl)
        {
            shared.Add(new[] { text, url, textureUrl });
            Console.WriteLine("Share: " + text + " " + url + " " + textureUrl);
        }
    }
}
