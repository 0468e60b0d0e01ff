namespace tag.product_name
{
    /// <summary>
    /// The beak and enemy colours; 0 to 3 are cast straight onto this order.
    /// </summary>
    public enum MyColor
    {
        BLUE,
        GREEEN,
        RED,
        YELLOW
    }

    public enum EnemyType
    {
        STATIC_ENEMY,
        LINEAR_MOVING_ENEMY,
        CURVE_MOVING_ENEMY,
        CIRCULAR_MOVING_ENEMY,
        RANDOM_WANDER_ENEMY,
        FOLLOW_DRONE_ENEMY,
        SUDDEN_SCARE_ENEMY
    }

    public enum EnemySize
    {
        SMALL,
        MEDIUM,
        BIG
    }

    /// <summary>
    /// Stored as its integer; Locked is 0, so a missing key reads as Locked.
    /// </summary>
    public enum ItemStatus
    {
        Locked,
        UnLocked,
        Equiped
    }

    public enum PurchaseType
    {
        Cash,
        Gold
    }

    public enum IAPProduct
    {
        RemoveAds,
        Life
    }

    public enum MapType
    {
        FULLMAP
    }

    /// <summary>
    /// The worlds in carousel and sprite-array order; the index is cast straight onto this.
    /// </summary>
    public enum EnvironmentType
    {
        SPACE,
        FOREST,
        SNOW,
        DESERT,
        VOLCANO
    }

    public enum TileType
    {
        STATIC_TILE,
        SPAWNER_TILE,
        BUZZSAWS,
        SPIKES,
        FIRE_TILE
    }

    public enum ScrollType
    {
        scaleScroll,
        curlyScroll,
        dota,
        scaling
    }

    public enum GameState
    {
        MENU,
        GAMEPLAY,
        REVIVE,
        GAMEOVER
    }

    public enum PowerupType
    {
        SLOW_DOWN_ROTATION,
        DOUBLE_POINT,
        COLORFUL_BALL,
        BEAK_GUARD,
        EXTRA_LIFE
    }
}
