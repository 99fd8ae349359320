// Stand-in for the outside packages the scripts name: Unity's Tilemaps (Tile, ITilemap, TileData),
// Cinemachine's CinemachineBrain (a behaviour that would drive the camera), and MoreMountains Feel's
// MMCoroutine.WaitFor and MMFeedbacks (whose effects are only logged as played).
using System.Collections;

namespace UnityEngine.Tilemaps
{
    public class ITilemap { }

    public struct TileData
    {
        public Sprite sprite;
    }

    public class Tile : ScriptableObject
    {
        public Sprite sprite;

        public virtual void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData)
        {
            tileData.sprite = sprite;
        }
    }
}

namespace Cinemachine
{
    public class CinemachineBrain : UnityEngine.MonoBehaviour { }
}

namespace MoreMountains.Tools
{
    public static class MMCoroutine
    {
        /// <summary>Waits that many seconds of game time.</summary>
        public static IEnumerator WaitFor(float seconds)
        {
            for (float waited = 0; waited < seconds; waited += UnityEngine.Time.deltaTime) yield return null;
        }
    }
}

namespace MoreMountains.Feedbacks
{
    public class MMFeedbacks : UnityEngine.MonoBehaviour
    {
        public void PlayFeedbacks() { UnityEngine.Debug.Log(name + ": feedbacks played"); }
    }
}
