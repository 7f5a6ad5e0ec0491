// The game's service objects under GameManager: the store (InAppStore), the ad controller
// (AdController) and the ask-a-friend card (AskAFriendSetup).
using UnityEngine;

namespace Host
{
    public static class Services
    {
        public static void Build(GameManager game)
        {
        }
    }
}
