/*
 * Takes the arena's half extents from the main camera and passes them to FullMap to draw the map.
 * It keeps a list of spawner tile positions added through AddInSpawnerTileArray. DrawMap clears
 * that list first, so the list only holds the current map's spawners.
 */
using System.Collections.Generic;
using UnityEngine;

namespace tag.product_name
{
    /// <summary>
    /// The arena: its half extents fit the camera, and the map is laid on its rim.
    /// </summary>
    public class GridGenerator : MonoBehaviour
    {
        public static GridGenerator Instance;

        public FullMap fullMap;
        public GameObject cell;
        public float cellSize = 1f;
        public TileData[] tileData;
        private List<Vector3> spawnerTilePositions = new List<Vector3>();

        void Awake()
        {
            Instance = this;
        }

        public float GetHeight()
        {
            return Camera.main.orthographicSize;
        }

        public float GetWidth()
        {
            // The half width follows the screen's aspect. For example, an orthographic size of 5
            // on a 1080x1920 screen gives 5 * 1080 / 1920 = 2.8125.
            return Screen.width * GetHeight() / Screen.height;
        }

        public void DrawMap(MapType mapType)
        {
            spawnerTilePositions.Clear();
            fullMap.StartDrawingMap(GetHeight(), GetWidth(), cellSize, cell, tileData);
        }

        public void AddInSpawnerTileArray(Vector2 position)
        {
            // The Vector2 becomes a Vector3 with z set to 0.
            spawnerTilePositions.Add(position);
        }

        public Vector3[] GetSpawnerTilePosition()
        {
            // Returns a new array, so a caller that changes it leaves the stored list untouched.
            return spawnerTilePositions.ToArray();
        }
    }
}
