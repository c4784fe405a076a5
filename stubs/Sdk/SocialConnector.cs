// Stand-in for SocialConnector (the device share sheet): prints the text, URL and image path that would be shared.
using System;
using System.Linq;
using UnityEngine;

public static class SocialConnector
{
    public static void Share(string text)
    {
        Share(text, null, null);
    }

    public static void Share(string text, string url, string imagePath)
    {
        Debug.Log("[Share] " + string.Join(" ", new[] { text, url, imagePath }.Where(s => !string.IsNullOrEmpty(s))));
    }
}
