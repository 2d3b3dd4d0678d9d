// Stand-in for Unity Ads (UnityEngine.Monetization): no ad is ever ready, so none is shown.
namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        public static void Initialize(string gameId, bool testMode)
        {
        }

        public static bool IsReady(string placementId)
        {
            return false;
        }

        public static PlacementContent GetPlacementContent(string placementId)
        {
            return null;
        }
    }

    public class PlacementContent
    {
    }

    public class ShowAdCallbacks
    {
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public void Show(ShowAdCallbacks showAdCallbacks)
        {
        }
    }
}
