/*
 * Places one map cell at a time at (currentX, currentY), which the Increase and Decrease methods
 * step and clamp to the grid. StartDrawingMap must run first: it stores the grid size and tile
 * data, sums the weights that GetTileType draws against, and then calls the overridable
 * GenerateRandomGrid. Spawn draws a weighted tile type and takes the matching object from
 * PoolManager. It gives edge hazards an offset chosen by sideOfSpawning and then moves the object
 * to the cell.
 */
using UnityEngine;

namespace tag.product_name
{
	public class Basemap : MonoBehaviour {
		public static Basemap Instance;
		public float height;
		public float width;
		public float currentX;
		public float currentY;
		public int sideOfSpawning;
		public float cellSize;
		public GameObject cell;
		public Vector2 tempVector;
		public TileData[] currentTileData;
		private EnvironmentType environmentType;
		private int totalCount;


		void Awake() {
			Instance = this;
		}

		public virtual void StartDrawingMap(float height, float width, float cellSize, GameObject gameObject, TileData[] currentTileData) {
			this.currentTileData = currentTileData;
			this.height = height;
			this.width = width;
			this.cellSize = cellSize;
			this.cell = gameObject;
			// Each new map starts on side 0; spawner tiles and edge hazards read this value for
			// their rotation and offset.
			this.sideOfSpawning = 0;
			countTotalProbability();
			environmentType = spriteSheetManager.Instance.GetEnvironmentType();
			GenerateRandomGrid();
		}

		public virtual void GenerateRandomGrid() {
			
		}

		public void Spawn() {
			Vector2 spawningVector = Utility.GetAndSetVector(currentX, currentY);
			Transform transform;
			switch(GetTileType()) {
				case TileType.STATIC_TILE:
					transform = PoolManager.Instance.SpawnTile();
					break;
				case TileType.SPAWNER_TILE:
					transform = PoolManager.Instance.SpawnSpawningTile();
					transform.GetComponent<SpawnwerTile>().SetRotation(sideOfSpawning);
					GridGenerator.Instance.AddInSpawnerTileArray(spawningVector);
					break;
				case TileType.BUZZSAWS:
					// 0 gives a moving saw, 1 a scary saw, 2 a half saw, and any other value a
					// static saw with no offset.
					int i = Utility.GetRandom(0, 4);
					if(i == 0) {
						transform = PoolManager.Instance.MovingBuzzSaw();
						transform.gameObject.GetComponentInChildren<MovingBuzzSaw>().ChangeTransform(ChangeInX(), ChangeInY(), sideOfSpawning);
					} else if(i == 1) {
						transform = PoolManager.Instance.ScaryBuzzSaw();
						transform.gameObject.GetComponentInChildren<ScaryBuzzSaw>().ChangeTransform(ChangeInX(), ChangeInY());
					} else if(i == 2) {
						transform = PoolManager.Instance.HalfBuzzSaw();
						transform.gameObject.GetComponentInChildren<StaticBuzzSaw>().ChangeTransform(ChangeInX(), ChangeInY());
					} else {
						transform = PoolManager.Instance.SpawnStaticBuzzSaw();
					}
					break;
				case TileType.SPIKES:
					// Values 0 to 3 give a static spike, and anything larger gives a ping-pong
					// spike.
					int j = Utility.GetRandom(0, 5);
					if(j <= 3) {
						transform = PoolManager.Instance.StaticSpike();
						transform.gameObject.GetComponentInChildren<StaticSpike>().ChangeTransform(ChangeInXForSpikes(), ChangeInYForSpikes(), sideOfSpawning);
						
					} else {
						transform = PoolManager.Instance.MovingSpike();
						transform.gameObject.GetComponentInChildren<PingPongSpike>().ChangeTransform(ChangeInXForSpikes(), ChangeInYForSpikes(), sideOfSpawning);
					}
					break;
				default:
					transform = PoolManager.Instance.FireTile();
					break;
			}

			transform.position = spawningVector;
		}

		/// <summary>
		/// Steps right by one cell but never past width: with width 5, cellSize 2 and currentX 4,
		/// the step gives 6, which is not below 5, so currentX becomes exactly 5.
		/// </summary>
		public void IncreaseInX() {
			if(currentX + this.cellSize < this.width) {
				currentX += this.cellSize;
			} else {
				currentX = width;
			}
		}

		public void DecreaseInX() {
			if(currentX - this.cellSize > -this.width) {
				currentX -= this.cellSize;
			} else {
				currentX = -width;
			}
		}

		public void IncreaseInY() {
			
			if(currentY + this.cellSize < this.height) {
				currentY += this.cellSize;
			} else {
				currentY = height;
			}
		}

		public void DecreaseInY() {
			if(currentY - this.cellSize > -this.height) {
				currentY -= this.cellSize;
			} else {
				currentY = -height;
			}
		}

		/// <summary>
		/// Must run before GetTileType; an empty currentTileData leaves the total at 0.
		/// </summary>
		private void countTotalProbability() {
			this.totalCount = 0;
			int length = this.currentTileData.Length;
			for(int i = 0; i < length; i++) {
				this.totalCount += this.currentTileData[i].probability;
			}
		}

		/// <summary>
		/// Walks the entries adding each probability and returns the first whose running total
		/// reaches the draw. With weights 3 and 1, a draw of 2 stops at the first entry (2 ≤ 3) and
		/// a draw of 4 stops at the second (4 ≤ 4). If no total is reached the last entry's type is
		/// returned, and an empty array gives STATIC_TILE.
		/// </summary>
		private TileType GetTileType() {
			int random = Utility.GetRandom(0, this.totalCount);
			int tempCount = 0;
			int length = this.currentTileData.Length;
			TileType tileType = TileType.STATIC_TILE;
			for(int i = 0; i < length; i++) {
				tempCount += this.currentTileData[i].probability;
				tileType = this.currentTileData[i].tileType;
				if(random <= tempCount) {
					break;
				}
			}

			return tileType;
		}
	

		/// <summary>
		/// The offset moves the spike inward from its edge: -1.25 on side 1 and 1.25 on side 3.
		/// </summary>
		private float ChangeInXForSpikes() {
			if(sideOfSpawning == 1) {
				return -1.25f;
			} else if(sideOfSpawning == 3) {
				return 1.25f;
			} else {
				return 0f;
			}
		}

		private float ChangeInYForSpikes() {
			if(sideOfSpawning == 0) {
				return 1.25f;
			} else if(sideOfSpawning == 2) {
				return -1.25f;
			} else {
				return 0f;
			}
		}

		/// <summary>
		/// Same horizontal offsets as the spike version; only ChangeInY differs, using 0.5 for saws
		/// instead of 1.25.
		/// </summary>
		private float ChangeInX() {
			if(sideOfSpawning == 1) {
				return -1.25f;
			} else if(sideOfSpawning == 3) {
				return 1.25f;
			} else {
				return 0f;
			}
		}

		private float ChangeInY() {
			if(sideOfSpawning == 0) {
				return 0.5f;
			} else if(sideOfSpawning == 2) {
				return -0.5f;
			} else {
				return 0f;
			}
		}
	}
}
