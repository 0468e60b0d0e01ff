/*
 * Static helpers used across the game: tag, layer and pool names and a store link as constants,
 * the Tile layer's mask, small builders for Vector2 and Vector3, and a random integer.
 */
using UnityEngine;

namespace tag.product_name
{
    public static class Utility
    {
        public const string bird = "Bird";
        public const string enemy = "Enemy";
        public const string tile = "Tile";
        public const string powerup = "Powerup";
        public const string player = "Player";
        public const string poolName = "GamePool";
        public const string androidShare = "https://play.google.com/store/apps/details?id=tag.product_name";

        public static int GetTileMask()
        {
            // The result has one bit set for the layer named Tile. For example, if Tile is layer
            // 8, the mask is 1 << 8 = 256.
            return LayerMask.GetMask(tile);
        }

        public static Vector3 GetAndSetVector(float x, float y)
        {
            // The two-argument form fixes z at 0, which fits positions on the 2D plane.
            return new Vector3(x, y, 0f);
        }

        public static Vector3 GetAndSetVector(float x, float y, float z)
        {
            return new Vector3(x, y, z);
        }

        public static Vector2 GetAndSetVector2(float x, float y)
        {
            return new Vector2(x, y);
        }

        public static Vector3 GetZeroVector()
        {
            return Vector3.zero;
        }

        /// <summary>
        /// Leaves out max: GetRandom(0, 4) gives 0 to 3.
        /// </summary>
        public static int GetRandom(int min, int max)
        {
            // Draws from UnityEngine.Random, the engine's shared generator, not from a
            // System.Random instance.
            return Random.Range(min, max);
        }
    }
}
