/*
 * Builds a one-object scene around a demo.First board with fixed size and pattern settings, then
 * counts the cell copies present once the host has stepped it.
 */
using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>demo.First's scene: the board and its cell prefab.</summary>
    public static class DemoScene
    {
        public static GameObject[] Build()
        {
            var board = new GameObject("Board", typeof(demo.First));
            demo.First first = board.GetComponent<demo.First>();
            first.height = 5f;
            first.width = 8f;
            first.deepOfPattern = 6;
            first.distanceBetweenTwoPattern = 5;
            first.cell = new GameObject("Cell", typeof(SpriteRenderer));
            return new[] { board };
        }

        public static int CountCells()
        {
            // Matches the name Unity gives instantiated copies, so only clones count, never the
            // cell template itself.
            return Host.SceneObjects.Count(go => go.name == "Cell(Clone)");
        }
    }
}
