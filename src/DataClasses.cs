using UnityEngine;

namespace tag.product_name
{
    [System.Serializable]
    public class TileData
    {
        public int probability;
        public TileType tileType;
    }

    /// <summary>
    /// The enemy types added to the spawn pool once the kill count reaches triggerPoint.
    /// </summary>
    [System.Serializable]
    public class EnemyData
    {
        public int triggerPoint;
        public EnemyProbabilityData[] enemyProbabilityData;
    }

    [System.Serializable]
    public class DroneData
    {
        public string name;
        public string description;
        public Sprite droneSprite;
        public GameObject drone;
        public int price;
        public PurchaseType purchaseType;
        public ItemStatus itemStatus;
    }

    [System.Serializable]
    public class PowerUpData
    {
        public PowerupType powerUptype;
        public float price;
        public ItemStatus itemStatus;
    }

    [System.Serializable]
    public class PackData
    {
        public float price;
    }

    [System.Serializable]
    public class EnvironmentUnlockData
    {
        public int Price;
        public string tip;
        public ItemStatus itemStatus;
    }

    /// <summary>
    /// At triggerPoint kills the rotation gains addInSpeed steps, may reverse, or takes a random
    /// speed.
    /// </summary>
    [System.Serializable]
    public class RotationData
    {
        public int triggerPoint;
        public float addInSpeed;
        public bool isChangeRotation;
        public bool isRandomSpeed;
    }
}
