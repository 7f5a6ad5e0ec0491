// Stand-in for the game's native share plug-in: there is no phone to share from, so each call is
// logged and kept in Calls as a line like PostFacebook("message", "path", "url").
using System.Collections.Generic;
using UnityEngine;

public static class SocialNativeBindings
{
    static readonly List<string> calls = new List<string>();

    static SocialNativeBindings()
    {
        Player.AtReset(calls.Clear);
    }

    // Test-facing: the calls so far, oldest first.
    public static IReadOnlyList<string> Calls
    {
        get { return calls; }
    }

    public static void PostFacebook(string message, string imagePath, string url)
    {
        Record(NativeCallText.Format("PostFacebook", message, imagePath, url));
    }

    public static void PostTwitter(string message, string imagePath, string url)
    {
        Record(NativeCallText.Format("PostTwitter", message, imagePath, url));
    }

    public static void SendEmail(string subject, string body, string recipients, string attachmentPath,
        string mimeType, string attachmentName)
    {
        Record(NativeCallText.Format("SendEmail", subject, body, recipients, attachmentPath, mimeType, attachmentName));
    }

    public static void SendMessage(string subject, string body, string recipients, string attachmentPath,
        string utiType, string attachmentName)
    {
        Record(NativeCallText.Format("SendMessage", subject, body, recipients, attachmentPath, utiType, attachmentName));
    }

    static void Record(string call)
    {
        calls.Add(call);
        Debug.Log("SocialNativeBindings." + call);
    }
}
