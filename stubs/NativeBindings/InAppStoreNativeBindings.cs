// Stand-in for the game's native store-restore plug-in: there is no store here, so a restore finds
// nothing; each call is logged and kept in Calls.
using System.Collections.Generic;
using UnityEngine;

public static class InAppStoreNativeBindings
{
    static readonly List<string> calls = new List<string>();

    static InAppStoreNativeBindings()
    {
        Player.AtReset(calls.Clear);
    }

    // Test-facing: the calls so far, oldest first.
    public static IReadOnlyList<string> Calls
    {
        get { return calls; }
    }

    public static void RestoreItems()
    {
        string call = NativeCallText.Format("RestoreItems");
        calls.Add(call);
        Debug.Log("InAppStoreNativeBindings." + call + ": nothing to restore");
    }
}
