using UnityEngine;

namespace UnityEngine.Tilemaps
{
    /// <summary>
    /// A wrapper around sprite with additional rule-related information
    /// </summary>
    [System.Serializable]
    public struct WeightedSprite
    {
        /// <summary>
        /// The Sprite to be referenced
        /// </summary>
        public Sprite Sprite;

        /// <summary>
        /// The weight to be associated with the Sprite
        /// </summary>
        public int Weight;
    }
}
