/*
 * Builds a border of cell prefabs around a 2·width by 2·height rectangle centred on the origin,
 * all inside Start in one frame. GenerateRandomGrid moves a shared cursor (currentX, currentY)
 * counter-clockwise from the bottom-left corner and instantiates a cell at every stop. Now and
 * then it hands the cursor to GenerateGridPattern, which carves an inward detour back to a border,
 * and the walk resumes wherever that detour ended. sideOfSpawning (0 bottom, 1 right, 2 top, 3
 * left) decides what forward, right and downward mean in the pattern helpers.
 */
using UnityEngine;

namespace demo
{
    public class First : MonoBehaviour
    {
        public float height;
        public float width;
        public GameObject cell;
        public float cellSize = 1f;
        public float OrthographicScale = 5;
        public int deepOfPattern = 4;
        public int distanceBetweenTwoPattern;
        private Vector2 tempVector;

        private float currentX;
        private float currentY;

        private float firstPointOnX;
        private float firstPointOnY;

        private int sideOfSpawning;


        private float xMin;
        private float xMax;

        private float yMin;
        private float yMax;

        private int i;
        private bool isDeadZone;

        private int numberOfCellInGrid = 4;


        private void Start()
        {
            GenerateRandomGrid();
        }

        /// <summary>
        /// The cast binds only to the sum and the existing depth is multiplied. With scale 5 on a
        /// 1920×1080 screen, width ≈ 8.89, (int)13.89 = 13, and a depth of 4 becomes 52. A second
        /// call would multiply again.
        /// </summary>
        private void CalculateHeightAndWidth(float screenHeight, float screenWidth)
        {
            height = OrthographicScale;
            width = screenWidth * height / screenHeight;
            deepOfPattern = (int) (height + width) * deepOfPattern;
        }

        private void GenerateRandomGrid()
        {
            var spawnedObjects = 0;
            currentX = -width;
            currentY = -height;

            //first point coordinates will be save
            firstPointOnX = -width;
            firstPointOnY = -height;

            yMin = -height;
            yMax = height;

            xMin = -width;
            xMax = width;

            while (true)
            {
                //count of tiles that are spawn
                spawnedObjects++;

                Spawn();

                #region dead zone check

                // On the left-edge descent x is always -width, so this empty branch keeps any
                // detour from starting on side 3, including on the final pass at the start corner.
                if (sideOfSpawning == 3 && currentX <= -width)
                {
                }
                else
                {
                    // Integer Random.Range excludes its upper bound, so this is a 1-in-70 chance
                    // per tile once distanceBetweenTwoPattern tiles have passed since the last
                    // detour.
                    if (Random.Range(0, 70) == 0 && spawnedObjects >= distanceBetweenTwoPattern)
                    {
                        GenerateGridPattern();
                        i++;
                        spawnedObjects = 0;
                    }
                }

                #endregion

                #region Line Break

                // Tested after Spawn, using the side left by the previous move. It is 0 on the
                // first pass, so the walk does not stop at once, and on the last pass the start
                // corner gets a cell before the loop ends.
                if (sideOfSpawning != 0 && currentY <= -height) break;

                #endregion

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
            }
        }

        /// <summary>
        /// Steps deepA times inward, then deepB times along the edge, then back toward the border,
        /// spawning at every step. Random.Range(3, deepOfPattern) excludes its upper bound, so with
        /// the default depth of 4 both counts are 3.
        /// </summary>
        private void GenerateGridPattern()
        {
            var isPatternComplete = false;
            var deepA = Random.Range(3, deepOfPattern);
            var deepB = Random.Range(3, deepOfPattern);

            var deepForwardCount = 0;
            var deepRightCount = 0;
            ForwardPositionSetter();
            Spawn();

            // If the first step already touches a border, such as a side-0 detour starting at the
            // bottom-right corner where x equals width, the loop never runs and the detour is one
            // tile.
            while (!IsPatternComplete())
            {
                if (deepForwardCount < deepA)
                {
                    ForwardPositionSetter();
                    deepForwardCount++;
                }
                else if (deepRightCount < deepB)
                {
                    RightSidePositionSetter();
                    deepRightCount++;
                }
                else
                {
                    // Near a corner it keeps moving along the edge instead of back toward it. On
                    // side 0 with width 8 and height 5, (6, -3) steps down because 3 < 3.5, while
                    // (6, -4) steps right toward x = 8.
                    if (Mathf.Abs(currentX) >= width * 0.7f && Mathf.Abs(currentY) >= height * 0.7f)
                        RightSidePositionSetter();
                    else
                        DownwardPositionSetter();
                }

                Spawn();
            }
        }


        private void Spawn()
        {
            var spawnedObjectPosition = SetAndGetPositionOnTempVector(currentX, currentY);
            Instantiate(cell, spawnedObjectPosition, Quaternion.identity);
        }

        /// <summary>
        /// First pulls the bound facing the current edge in to the cursor, so yMin ends at the
        /// highest y any side-0 detour reached. It then reports true once the cursor lies on the
        /// detour's own edge or on the next edge counter-clockwise.
        /// </summary>
        private bool IsPatternComplete()
        {
            if (sideOfSpawning == 0)
            {
                if (currentY > yMin)
                {
                    yMin = currentY;
                }

                return IsSideZeroIsTouched();
            }
            else if (sideOfSpawning == 1)
            {
                if (currentX < xMax)
                {
                    xMax = currentX;
                }

                return IsSideOneIsTouched();
            }
            else if (sideOfSpawning == 2)
            {
                if (currentY < yMax)
                {
                    yMax = currentY;
                }

                return IsSideTwoIsTouched();
            }
            else
            {
                if (currentX > xMin)
                {
                    xMin = currentX;
                }

                return IsSideThreeIsTouched();
            }
        }

        /// <summary>
        /// Forward points into the rectangle, right follows the edge's direction of travel and
        /// downward points back out. On side 0 the three helpers step +y, +x and -y.
        /// </summary>
        private void ForwardPositionSetter()
        {
            if (sideOfSpawning == 0)
            {
                IncreaseInY();
            }
            else if (sideOfSpawning == 1)
            {
                DecreaseInX();
            }
            else if (sideOfSpawning == 2)
            {
                DecreaseInY();
            }
            else
            {
                IncreaseInX();
            }
        }

        private void RightSidePositionSetter()
        {
            if (sideOfSpawning == 0)
            {
                IncreaseInX();
            }
            else if (sideOfSpawning == 1)
            {
                IncreaseInY();
            }
            else if (sideOfSpawning == 2)
            {
                DecreaseInX();
            }
            else
            {
                DecreaseInY();
            }
        }

        private void DownwardPositionSetter()
        {
            if (sideOfSpawning == 0)
            {
                DecreaseInY();
            }
            else if (sideOfSpawning == 1)
            {
                IncreaseInX();
            }
            else if (sideOfSpawning == 2)
            {
                IncreaseInY();
            }
            else
            {
                DecreaseInX();
            }
        }


        /// <summary>
        /// Snaps to the border instead of passing it, so the touch checks can compare floats
        /// exactly. With width 2.5 and cellSize 1, x goes from 1.5 to 2.5, since 1.5 + 1 is not
        /// below 2.5.
        /// </summary>
        private void IncreaseInX()
        {
            if (currentX + cellSize < width)
            {
                currentX += cellSize;
            }
            else
            {
                currentX = width;
            }
        }

        private void DecreaseInX()
        {
            if (currentX - cellSize > -width)
            {
                currentX -= cellSize;
            }
            else
            {
                currentX = -width;
            }
        }

        private void IncreaseInY()
        {
            if (currentY + cellSize < height)
            {
                currentY += cellSize;
            }
            else
            {
                currentY = height;
            }
        }

        private void DecreaseInY()
        {
            if (currentY - cellSize > -height)
            {
                currentY -= cellSize;
            }
            else
            {
                currentY = -height;
            }
        }

        private bool IsSideZeroIsTouched()
        {
            if (currentY == -height || currentX == width)
            {
                return true;
            }

            return false;
        }

        private bool IsSideOneIsTouched()
        {
            if (currentX == width || currentY == height)
            {
                return true;
            }

            return false;
        }

        private bool IsSideTwoIsTouched()
        {
            if (currentY == height || currentX == -width)
            {
                return true;
            }

            return false;
        }

        private bool IsSideThreeIsTouched()
        {
            if (currentX == -width || currentY == -height)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Vector2 is a struct, so callers get a copy, and Instantiate takes it as a Vector3 with z
        /// = 0.
        /// </summary>
        private Vector2 SetAndGetPositionOnTempVector(float x, float y)
        {
            tempVector.x = x;
            tempVector.y = y;
            return tempVector;
        }
    }
}
