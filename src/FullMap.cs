/*
 * Lays tiles around the border of a 2·width by 2·height rectangle as a coroutine, one tile per
 * frame. GenerateRandomGrid starts StartSpawningTiles, which puts the cursor (currentX, currentY)
 * on the bottom-left corner. From there it walks counter-clockwise: bottom edge rightward (side
 * 0), right edge upward (1), top edge leftward (2), left edge downward (3). Each pass checks the
 * stop rule, spawns at the cursor, then moves it by quadrant, recording the edge in
 * sideOfSpawning.
 */
using System.Collections;
using demo;
using UnityEngine;

namespace tag.product_name
{
    public class FullMap : Basemap
    {
        public override void GenerateRandomGrid()
        {
            StartCoroutine(StartSpawningTiles());
        }

        private IEnumerator StartSpawningTiles()
        {
            var spawnedObjects = 0;
            currentX = -width;
            currentY = -height;

            while (true)
            {
                spawnedObjects++;

                #region Line Break

                // Same stop rule as the full walk: ends on returning to the bottom row from any
                // side other than 0, before the start corner is laid again.
                if (sideOfSpawning != 0 && currentY <= -height) break;

                #endregion
                Spawn();

                #region Spawning in the edges

                //downleft edge
                if (currentX <= 0f && currentY <= 0f)
                {
                    if (currentY > -height)
                    {
                        DecreaseInY();
                        sideOfSpawning = 3;
                    }
                    else
                    {
                        IncreaseInX();
                        sideOfSpawning = 0;
                    }
                }
                //up left
                else if (currentX <= 0f && currentY >= 0f)
                {
                    if (currentX > -width)
                    {
                        DecreaseInX();
                        sideOfSpawning = 2;
                    }
                    else
                    {
                        DecreaseInY();
                        sideOfSpawning = 3;
                    }
                }
                //down right
                else if (currentX >= 0f && currentY <= 0f)
                {
                    if (currentX < width)
                    {
                        IncreaseInX();
                        sideOfSpawning = 0;
                    }
                    else
                    {
                        IncreaseInY();
                        sideOfSpawning = 1;
                    }
                }
                else if (currentX >= 0f && currentY >= 0f)
                {
                    if (currentY < height)
                    {
                        IncreaseInY();
                        sideOfSpawning = 1;
                    }
                    else
                    {
                        DecreaseInX();
                        sideOfSpawning = 2;
                    }
                }

                #endregion

                // Yielding each pass spreads the ring over frames instead of building it all at
                // once.
                yield return 0;
            }

            yield return 0;
        }
    }
}
