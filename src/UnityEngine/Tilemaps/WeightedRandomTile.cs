/*
 * Tile asset that gives each cell one of several sprites, chosen by weight. GetTileData seeds
 * Unity's global random generator from a hash of the cell coordinates, so a given cell always
 * shows the same sprite, and then makes a weighted pick.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace UnityEngine.Tilemaps
{
    [Serializable]
    [CreateAssetMenu(fileName = "New Weighted Random Tile", menuName = "Tiles/Weighted Random Tile")]
    public class WeightedRandomTile : Tile
    {
        [SerializeField]
        public WeightedSprite[] Sprites = null;

        public override void GetTileData(Vector3Int location, ITilemap tileMap, ref TileData tileData)
        {
            base.GetTileData(location, tileMap, ref tileData);

            if (Sprites == null || Sprites.Length == 0)
                return;

            // Fixed mixing steps turn (x, y) into a seed, and the int cast keeps the low 32 bits.
            long hash = location.x;
            hash = (hash + 0xabcd1234) + (hash << 15);
            hash = (hash + 0x0987efab) ^ (hash >> 11);
            hash ^= location.y;
            hash = (hash + 0x46ac12fd) + (hash << 7);
            hash = (hash + 0xbe9730af) ^ (hash << 11);
            // Reseeds Unity's shared Random state, which also changes the values any later Random
            // call produces.
            Random.InitState((int)hash);

            int sum = 0;
            foreach (WeightedSprite s in Sprites)
                sum += s.Weight;
            // With weights 3 and 1 the sum is 4 and rand falls in 0 to 3: values 0 to 2 pick the
            // first sprite and 3 picks the second. If all weights are 0, no sprite is picked and
            // the base tile data stays.
            int rand = Random.Range(0, sum);
            foreach (WeightedSprite s in Sprites) {
                rand -= s.Weight;
                if (rand < 0) {
                    tileData.sprite = s.Sprite;
                    return;
                }
            }
        }
    }
}
