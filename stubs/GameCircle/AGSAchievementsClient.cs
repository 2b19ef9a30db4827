// Stand-in for the GameCircle SDK's achievements client: progress reports and the overlay are printed.
using UnityEngine;

namespace GameCircleSDK
{
    public static class AGSAchievementsClient
    {
        public static void UpdateAchievementProgress(string achievement_id, float progress)
        {
            Debug.Log("GameCircle: achievement " + achievement_id + " progress " + progress);
        }

        public static void ShowAchievementsOverlay()
        {
            Debug.Log("GameCircle: achievements overlay");
        }
    }
}
