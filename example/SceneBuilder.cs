/*
 * Assembles the game's main scene in code: a camera, a Managers object holding the manager
 * components, inactive drones, unparented pool prefabs and a UI canvas. Build returns the root
 * objects for loading. Every object created through Make is recorded in a shared list. After the
 * hand wiring, Build passes each component of each recorded object to Fill, which gives remaining
 * serialized engine-object fields a blank value. Private script fields are written by reflection
 * through Set. Build clears the list on each call, and homeCarousel is only valid once BuildUI has
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using tag.product_name;
using Tag;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The host's part of the editor: builds the game's scene and prefabs as the scripts expect them.
    /// Art and sound are blank placeholders; fields left unset get placeholder children (Fill), what
    /// the code looks up by tag, layer or component is set here by hand.
    /// </summary>
    public static class SceneBuilder
    {
        /// <summary>
        /// Every object made through Make since the last Build. Objects created with new GameObject
        /// directly, such as the children Fill adds, are not recorded, so Fill never visits them.
        /// </summary>
        static readonly List<GameObject> built = new List<GameObject>();
        /// <summary>
        /// Identity curve from (0, 0) to (1, 1). The same instance goes to every carousel's motion
        /// and main scale curves.
        /// </summary>
        static readonly AnimationCurve linear = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));

        /// <summary>
        /// Drones built, drone data entries and drone shop panels; the last drone is the diamond
        /// one.
        /// </summary>
        public const int DroneCount = 6;
        /// <summary>
        /// Worlds: sprites per sheet, environment entries and home carousel panels.
        /// </summary>
        public const int WorldCount = 5;

        /// <summary>
        /// SetParent with false keeps the new object's local position and scale rather than its
        /// world ones; the object is then recorded for Fill.
        /// </summary>
        static GameObject Make(string name, Transform parent, params Type[] types)
        {
            var go = new GameObject(name, types);
            if (parent != null) go.transform.SetParent(parent, false);
            built.Add(go);
            return go;
        }

        /// <summary>
        /// Without a name, the object is named after the component type, e.g.
        /// Add&lt;GameManager&gt;(m) makes a child called GameManager.
        /// </summary>
        static T Add<T>(Transform parent, string name = null) where T : Component
        {
            return Make(name ?? typeof(T).Name, parent, typeof(T)).GetComponent<T>();
        }

        /// <summary>
        /// Same as Add but as a UI element. active false leaves the object inactive, so views start
        /// hidden until shown.
        /// </summary>
        static T UI<T>(Transform parent, bool active = true, string name = null) where T : Component
        {
            GameObject go = UIObject(name ?? typeof(T).Name, parent, typeof(T));
            go.SetActive(active);
            return go.GetComponent<T>();
        }

        /// <summary>
        /// RectTransform is listed first, so the object gets a RectTransform in place of a plain
        /// Transform.
        /// </summary>
        static GameObject UIObject(string name, Transform parent, params Type[] types)
        {
            var all = new List<Type> { typeof(RectTransform) };
            all.AddRange(types);
            return Make(name, parent, all.ToArray());
        }

        /// <summary>
        /// Finds public fields, including inherited ones, and private fields declared on the
        /// runtime type itself. A private field declared only on a base class is not found, and the
        /// resulting null FieldInfo throws here.
        /// </summary>
        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>The main scene's root objects, to load with Host.Load.</summary>
        public static GameObject[] Build()
        {
            // Clears the record, so Fill only visits this build's objects.
            built.Clear();
            // A 1080×1920 portrait screen; Program's pointer point (540, 960) is its centre.
            Screen.SetResolution(1080, 1920, true);

            // Tagged MainCamera, the tag Camera.main looks up.
            GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(CameraFollow));
            camera.tag = "MainCamera";
            camera.GetComponent<Camera>().orthographicSize = 8f;

            GameObject managers = Make("Managers", null);
            Transform m = managers.transform;
            Add<EventManager>(m);
            Add<GameManager>(m);
            Add<DataManager>(m);
            Add<InputManager>(m);
            Add<LeaderBoardManager>(m);
            Add<AdManager>(m);
            Add<IapManager>(m);
            Add<LevelManager>(m);
            Add<TimeManager>(m);
            Add<PowerUpsManager>(m);
            Add<SaveTime>(m);
            Add<DailyTime>(m);
            Add<RemoteSettingManagerManual>(m);
            Add<ParticleSystemManager>(m);
            BuildSoundManager(m);
            BuildSpriteSheet(m);
            BuildPool(m);
            BuildData(m);
            BuildGrid(m);
            BuildEnemyManager(m);

            // Drones are built inactive under Drones and linked from their data entries. Drone 0
            // is free and equipped. Every other drone costs 2000 and starts locked, with drone 4
            // paid in cash and the rest in gold. Only the last drone is a diamond drone.
            GameObject drones = Make("Drones", null);
            var droneData = new DroneData[DroneCount];
            for (int i = 0; i < DroneCount; i++)
            {
                GameObject drone = BuildDrone("Drone" + i, drones.transform, i == DroneCount - 1);
                drone.SetActive(false);
                droneData[i] = new DroneData
                {
                    name = "Drone" + i, description = "Drone number " + i, droneSprite = new Sprite(), drone = drone,
                    price = i == 0 ? 0 : 2000, purchaseType = i == 4 ? PurchaseType.Cash : PurchaseType.Gold,
                    itemStatus = i == 0 ? ItemStatus.Equiped : ItemStatus.Locked
                };
            }
            Add<DroneDataManager>(m).droneData = droneData;

            // The tutorial gets its own drone, made at the root and left active, apart from the
            // ones under Drones.
            Tutorial tutorial = Add<Tutorial>(m);
            tutorial.Drone = BuildDrone("TutorialDrone", null, false);

            // homeCarousel is only assigned inside BuildUI, so ScrollManager must be added after
            // it or its array would hold a null or a previous build's carousel.
            GameObject canvas = BuildUI();
            Add<ScrollManager>(m).scrollScript = new[] { homeCarousel };

            // Fill runs after all hand wiring and skips any field that is already non-null, so
            // wired values are kept.
            foreach (GameObject go in built.ToArray())
                foreach (Component component in go.GetComponents<Component>())
                    Fill(component);
            return new[] { camera, managers, drones, canvas };
        }

        /// <summary>
        /// Written by BuildUI, read by Build for ScrollManager. It keeps the last build's carousel
        /// between calls.
        /// </summary>
        static ScrollScriptHomeView homeCarousel;

        static void BuildSoundManager(Transform m)
        {
            SoundManager sound = Add<SoundManager>(m);
            // Effects and music play from separate AudioSources on their own children.
            sound.audioSource = Add<AudioSource>(sound.transform, "Effects");
            sound.audioSource2 = Add<AudioSource>(sound.transform, "Music");
        }

        /// <summary>
        /// One blank sprite per world, named with its index, e.g. Sprites("tile") gives tile0 to
        /// tile4.
        /// </summary>
        static Sprite[] Sprites(string name)
        {
            var sprites = new Sprite[WorldCount];
            for (int i = 0; i < WorldCount; i++) sprites[i] = new Sprite { name = name + i };
            return sprites;
        }

        static void BuildSpriteSheet(Transform m)
        {
            spriteSheetManager sheet = Add<spriteSheetManager>(m);
            sheet.tiles = Sprites("tile");
            sheet.backGround = Sprites("background");
            sheet.greenEnemy = Sprites("greenEnemy");
            sheet.blueEnemy = Sprites("blueEnemy");
            sheet.redEnemy = Sprites("redEnemy");
            sheet.yellowEnemy = Sprites("yellowEnemy");
        }

        static void BuildData(Transform m)
        {
            // Only the first two power-ups get a price; the other two keep 0.
            Add<PowerUpDataManager>(m).powerUpData = new[]
            {
                new PowerUpData { powerUptype = PowerupType.BEAK_GUARD, price = 1.99f },
                new PowerUpData { powerUptype = PowerupType.EXTRA_LIFE, price = 0.99f },
                new PowerUpData { powerUptype = PowerupType.DOUBLE_POINT },
                new PowerUpData { powerUptype = PowerupType.COLORFUL_BALL }
            };
            Add<PackDataManager>(m).packData = new[] { new PackData { price = 1.99f }, new PackData { price = 2.99f }, new PackData { price = 2.99f } };

            HomeViewDataManager home = Add<HomeViewDataManager>(m);
            home.environmentData = new EnvironmentUnlockData[WorldCount];
            // World 0 is free and unlocked. World i costs i × 5000 and starts locked, e.g. world 3
            // costs 15000. Its tip uses the enum name of (EnvironmentType)i.
            for (int i = 0; i < WorldCount; i++)
                home.environmentData[i] = new EnvironmentUnlockData
                {
                    Price = i * 5000, tip = "Tip of " + (EnvironmentType)i,
                    itemStatus = i == 0 ? ItemStatus.UnLocked : ItemStatus.Locked
                };
            // One enemy total per world field, rising by 100 from 100 to 500.
            home.spaceTotalEnemy = 100;
            home.forestTotalEnemy = 200;
            home.snowTotalEnemy = 300;
            home.desertTotalEnemy = 400;
            home.volcanoTotalEnemy = 500;

            CoinTimeAndChestManager chest = Add<CoinTimeAndChestManager>(m);
            chest.initCoinsPerKill = 5;
            chest.initUpgradeCoinMultiplayer = 100;
            chest.coinPerKillPercentageIncrease = 15;
            chest.coinPerKillUpgradePercentageIncrease = 20;
            chest.initBuffetModeTime = 5;
            chest.initUpgradeBuffetModeTime = 100;
            chest.buffetModeTimePercentageIncrease = 10;
            chest.buffetModeUpgradePercentageIncrease = 10;
            chest.initalChestUnlockAtKills = 10;
            chest.chestNumberUpgradeIncrease = 5;
            chest.chestCoinsMultiPlayerMin = 5;
            chest.chestCoinsMultiPlayerMax = 10;
        }

        static void BuildGrid(Transform m)
        {
            GridGenerator grid = Add<GridGenerator>(m);
            grid.fullMap = Add<FullMap>(grid.transform);
            // Probabilities sum to 100: 60 for static tiles and 10 for each of the other four
            // types.
            grid.tileData = new[]
            {
                new TileData { probability = 60, tileType = TileType.STATIC_TILE },
                new TileData { probability = 10, tileType = TileType.SPAWNER_TILE },
                new TileData { probability = 10, tileType = TileType.BUZZSAWS },
                new TileData { probability = 10, tileType = TileType.SPIKES },
                new TileData { probability = 10, tileType = TileType.FIRE_TILE }
            };
        }

        static void BuildEnemyManager(Transform m)
        {
            EnemyManager enemies = Add<EnemyManager>(m);
            // Only the static enemy entry is given. Fill creates engine objects only, so any
            // game-defined data field left unset stays null.
            enemies.staticEnemyData = new EnemyProbabilityData { probability = 20, enemyType = EnemyType.STATIC_ENEMY };
        }

        /// <summary>
        /// Trigger colliders report overlaps without blocking; solid ones collide.
        /// </summary>
        static CircleCollider2D Collider(GameObject go, float radius, bool trigger)
        {
            CircleCollider2D collider = go.AddComponent<CircleCollider2D>();
            collider.radius = radius;
            collider.isTrigger = trigger;
            return collider;
        }

        /// <summary>A drone: the body tagged Player and four beaks on its sides.</summary>
        public static GameObject BuildDrone(string name, Transform parent, bool isDiamond)
        {
            // The Rigidbody2D sits on the root, so Fill resolves any unset Rigidbody2D field on
            // the beaks to this body through GetComponentInParent rather than adding one.
            GameObject drone = Make(name, parent, typeof(Rigidbody2D));
            drone.tag = Utility.player;
            // The body is a solid circle of radius 0.35. Each beak sits 0.6 out with a 0.3
            // trigger, so it spans 0.3 to 0.9 from the centre and overlaps the body's edge.
            Collider(drone, 0.35f, false);
            var birds = new Bird[4];
            Vector3[] sides = { Vector3.up, Vector3.right, -Vector3.up, -Vector3.right };
            // Side i pairs with colour i in the order up, right, down, left. startingPosition and
            // movementAxis are private and set by reflection.
            for (int i = 0; i < 4; i++)
            {
                birds[i] = Add<Bird>(drone.transform, "Beak" + (MyColor)i);
                birds[i].tag = Utility.bird;
                birds[i].birdColor = (MyColor)i;
                Set(birds[i], "startingPosition", sides[i] * 0.6f);
                Set(birds[i], "movementAxis", sides[i]);
                Collider(birds[i].gameObject, 0.3f, true);
            }
            // Added after the beaks exist so birds is complete when assigned.
            DroneManager manager = drone.AddComponent<DroneManager>();
            manager.birds = birds;
            manager.isDiamondDrone = isDiamond;
            manager.droneTransform = drone.transform;
            drone.AddComponent<DroneMovement>().speed = 3f;
            Rotation rotation = drone.AddComponent<Rotation>();
            // Five speed levels. The three rotation entries trigger at 5, 10 and 20; the second
            // also sets isChangeRotation and the third isRandomSpeed.
            rotation.speedLevel = new[] { 78f, 98f, 122f, 152f, 190f };
            rotation.rotationData = new[]
            {
                new RotationData { triggerPoint = 5, addInSpeed = 1 },
                new RotationData { triggerPoint = 10, addInSpeed = 1, isChangeRotation = true },
                new RotationData { triggerPoint = 20, isRandomSpeed = true }
            };
            return drone;
        }

        /// <summary>
        /// Prefabs stay unparented at the root; a null tag leaves the default tag.
        /// </summary>
        static Transform Prefab(string name, string tag, params Type[] types)
        {
            GameObject go = Make(name, null, types);
            if (tag != null) go.tag = tag;
            return go.transform;
        }

        /// <summary>
        /// Tag and layer share one name. The solid collider of radius 0.5 spans one unit across.
        /// </summary>
        static Transform Tile(string name, params Type[] types)
        {
            Transform tile = Prefab(name, Utility.tile, types);
            tile.gameObject.layer = LayerMask.NameToLayer(Utility.tile);
            Collider(tile.gameObject, 0.5f, false);
            return tile;
        }

        /// <summary>A hazard whose script sits on a child, placed at an offset from its edge cell.</summary>
        static Transform Hazard(string name, Type script)
        {
            // The root has no tag or collider. The script and a solid 0.45 collider sit on the
            // child named name + "Body", which is why BuildPool reaches saw scripts through
            // GetChild(0).
            Transform root = Prefab(name, null);
            Collider(Make(name + "Body", root, script), 0.45f, false);
            return root;
        }

        /// <summary>
        /// Only moving enemies get a Rigidbody2D. The script must derive from BaseEnemy, or
        /// GetComponent returns null and the spriteRenderer assignment throws.
        /// </summary>
        static Transform Enemy(string name, Type script, bool moves)
        {
            Transform enemy = Prefab(name, Utility.enemy, typeof(SpriteRenderer), typeof(LineRenderer), script);
            if (moves) enemy.gameObject.AddComponent<Rigidbody2D>();
            enemy.GetComponent<BaseEnemy>().spriteRenderer = enemy.GetComponent<SpriteRenderer>();
            Collider(enemy.gameObject, 0.3f, true);
            return enemy;
        }

        static Transform Pickup(string name, PowerupType type)
        {
            // Pickups are tagged as power-ups, carry their type and a 0.3 trigger.
            Transform pickup = Prefab(name, Utility.powerup, typeof(Powerup));
            pickup.GetComponent<Powerup>().powerupType = type;
            Collider(pickup.gameObject, 0.3f, true);
            return pickup;
        }

        static void BuildPool(Transform m)
        {
            // SpawnPool and PoolManager share one object under Managers, with the pool name taken
            // from Utility.
            GameObject go = Make("PoolManager", m, typeof(SpawnPool), typeof(tag.product_name.PoolManager));
            go.GetComponent<SpawnPool>().poolName = Utility.poolName;
            tag.product_name.PoolManager pool = go.GetComponent<tag.product_name.PoolManager>();
            pool.tile = Tile("Tile", typeof(Tile));
            pool.tile.GetComponent<Tile>().force = 50f;
            // The spawner tile carries both the SpawnwerTile and SpwanerTile components.
            pool.spawningTile = Tile("SpawnerTile", typeof(SpawnwerTile), typeof(SpwanerTile));
            pool.fireTile = Tile("FireTile", typeof(FireTile));
            pool.staticBuzzSaw = Hazard("StaticBuzzSaw", typeof(StaticBuzzSaw));
            // The half saw uses the same StaticBuzzSaw script as the static saw and differs here
            // only by name.
            pool.halfBuzzSaw = Hazard("HalfBuzzSaw", typeof(StaticBuzzSaw));
            pool.scaryBuzzSaw = Hazard("ScaryBuzzSaw", typeof(ScaryBuzzSaw));
            pool.movingBuzzSaw = Hazard("MovingBuzzSaw", typeof(MovingBuzzSaw));
            pool.staticSpike = Hazard("StaticSpike", typeof(StaticSpike));
            pool.pingPongSpike = Hazard("PingPongSpike", typeof(PingPongSpike));
            // All four saws get force 300 through their Body child; the spikes keep their own
            // default values.
            foreach (BaseBuzzSaw saw in new[] { pool.staticBuzzSaw, pool.halfBuzzSaw, pool.scaryBuzzSaw, pool.movingBuzzSaw }.Select(t => t.GetChild(0).GetComponent<BaseBuzzSaw>()))
                saw.force = 300f;
            ScaryBuzzSaw scary = pool.scaryBuzzSaw.GetChild(0).GetComponent<ScaryBuzzSaw>();
            scary.distance = 2f;
            scary.speed = 2f;

            pool.staticEnemy = Enemy("StaticEnemy", typeof(StaticEnemy), false);
            pool.linearMovingEnemy = Enemy("LinearMovingEnemy", typeof(LinearMovingEnemy), true);
            pool.waveMovingEnemy = Enemy("WaveMovingEnemy", typeof(WaveMoveEnemy), true);
            pool.circularMovingEnemy = Enemy("CircularMovingEnemy", typeof(CircularMovementEnemy), true);
            pool.randomWandererEnemy = Enemy("RandomWandererEnemy", typeof(RandomWanderEnemy), true);
            pool.droneFollowerEnemy = Enemy("DroneFollowerEnemy", typeof(FollowDrone), true);
            pool.suddenScareEnemy = Enemy("SuddenScareEnemy", typeof(SuddenScare), true);
            // The follower gets distance and speed of 1.5; the sudden-scare enemy gets distance 2.
            FollowDrone follower = pool.droneFollowerEnemy.GetComponent<FollowDrone>();
            follower.distance = 1.5f;
            follower.speed = 1.5f;
            pool.suddenScareEnemy.GetComponent<SuddenScare>().distance = 2f;

            pool.slowDownRotation = Pickup("SlowDownRotation", PowerupType.SLOW_DOWN_ROTATION);
            pool.doublePowerup = Pickup("DoublePoint", PowerupType.DOUBLE_POINT);
            pool.colorfulBall = Pickup("ColorfulBall", PowerupType.COLORFUL_BALL);
            // The coin is untagged, so it takes its 0.3 trigger here rather than through Pickup.
            pool.coin = Prefab("Coin", null, typeof(Coin));
            Collider(pool.coin.gameObject, 0.3f, true);

            // Effects are bare particle systems with no settings.
            pool.enemyApperaring = Prefab("EnemyAppearing", null, typeof(ParticleSystem));
            pool.enemyDisAppering = Prefab("EnemyDisappearing", null, typeof(ParticleSystem));
            pool.eatingEnemyEffectRed = Prefab("EatRed", null, typeof(ParticleSystem));
            pool.eatingEnemyEffectYellow = Prefab("EatYellow", null, typeof(ParticleSystem));
            pool.eatingEnemyEffectBlue = Prefab("EatBlue", null, typeof(ParticleSystem));
            pool.eatingEnemyEffectGreen = Prefab("EatGreen", null, typeof(ParticleSystem));
            pool.powerUpCollection = Prefab("PowerUpCollection", null, typeof(ParticleSystem));
            pool.coinAnimation = Prefab("CoinAnimation", null, typeof(ParticleSystem));
        }

        /// <summary>
        /// Wires a carousel's private fields. It creates count panels under ScrollParent,
        /// TempParent and Center objects, and a ScrollRect on the carousel itself. With a
        /// panelType, each panel also gets that component with currentRankOfDrone set to its index,
        /// e.g. panel 3 gets rank 3. The type must declare that field, or Set throws.
        /// </summary>
        static void Carousel(Component carousel, ScrollType scrollType, Type panelType, int count)
        {
            GameObject parent = UIObject("ScrollParent", carousel.transform);
            var panels = new ScrollableItem[count];
            for (int i = 0; i < count; i++)
            {
                panels[i] = UIObject("Panel" + i, parent.transform, typeof(ScrollableItem)).GetComponent<ScrollableItem>();
                if (panelType != null) Set(panels[i].gameObject.AddComponent(panelType), "currentRankOfDrone", i);
            }
            Set(carousel, "panels", panels);
            Set(carousel, "scrollParent", parent);
            Set(carousel, "tempParent", UIObject("TempParent", carousel.transform));
            Set(carousel, "center", UIObject("Center", carousel.transform).transform);
            Set(carousel, "scrollRect", carousel.gameObject.AddComponent<ScrollRect>());
            Set(carousel, "panelGap", 400f);
            Set(carousel, "minDistance", 100f);
            Set(carousel, "scrollType", scrollType);
            // Both curves get the shared identity curve.
            foreach (string curve in new[] { "motionCurve", "mainScaleCurve" }) Set(carousel, curve, linear);
            // A drag grows the neighbour from the small size to full as the centre shrinks.
            Set(carousel, "scaleCurve", new AnimationCurve(new Keyframe(0f, 0.65f), new Keyframe(0.35f, 1f)));
        }

        static GameObject ImageButton(Transform parent, string name)
        {
            // A clickable UI element with a Button and an Image.
            return UIObject(name, parent, typeof(Button), typeof(Image));
        }

        static GameObject BuildUI()
        {
            GameObject canvas = UIObject("Canvas", null);
            Transform c = canvas.transform;
            UIManager ui = canvas.AddComponent<UIManager>();

            // Every view starts inactive. Carousels are created active, but they stay hidden under
            // their inactive views until the view is shown.
            ui.startingPage = UI<StartingPage>(c, false);
            ui.homeView = UI<HomeView>(c, false);
            // Kept in homeCarousel for ScrollManager, with WorldCount panels and no panel
            // component.
            homeCarousel = UI<ScrollScriptHomeView>(ui.homeView.transform, true, "WorldCarousel");
            Carousel(homeCarousel, ScrollType.scaling, null, WorldCount);
            ui.gameplayView = UI<GameplayView>(c, false);
            ui.gameOverViewFirst = BuildGameOver(c);
            ui.headerView = UI<HeaderView>(c, false);
            ui.headerView.homePosition = new Vector2(0f, 900f);
            ui.headerView.gameOverPosition = new Vector2(0f, 700f);
            ui.revivepanel = UI<RevivePanel>(c, false);
            ui.storeView = UI<StoreView>(c, false);
            Carousel(UI<BaseScrollView>(ui.storeView.transform), ScrollType.scaleScroll, null, 3);
            ui.powerUpView = UI<PowerUpView>(c, false);
            Carousel(UI<ScrollScriptPowerUp>(ui.powerUpView.transform), ScrollType.scaling, null, 4);
            ui.droneView = UI<DroneView>(c, false);
            // Only the drone carousel gets per-panel components: one DroneShopButton per drone,
            // ranked 0 to DroneCount - 1.
            Carousel(UI<ScrollScriptDroneView>(ui.droneView.transform), ScrollType.curlyScroll, typeof(DroneShopButton), DroneCount);
            ui.packView = UI<PackView>(c, false);
            Carousel(UI<ScrollScriptPack>(ui.packView.transform), ScrollType.scaling, null, 3);
            ui.settingPanel = UI<SettingPanel>(c, false);
            ui.soundPanel = UI<SoundPanel>(c, false);
            ui.aboutPanel = UI<AboutPanel>(c, false);
            ui.privacyPolicyPanel = UI<PrivacyPolicyPanel>(c, false);
            ui.secondPage = UI<SecondPageAnimation>(c, false);
            ui.popupPanel = UI<PopupPanel>(c, false);
            ui.tutorialPopup = UI<TutorialPopUp>(c, false);
            ui.pausePanel = UI<PausePanel>(c, false);
            ui.storeSidePanelView = UI<StoreSidePanelView>(c, false);
            ui.privacyPolicyPopup = UI<PrivacyPolicyPopup>(c, false);
            ui.beforeGameOver = UI<BeforeGameOver>(c, false);
            // These six panels get a PanelClose component.
            foreach (BaseView panel in new BaseView[] { ui.settingPanel, ui.soundPanel, ui.aboutPanel, ui.privacyPolicyPanel, ui.pausePanel, ui.privacyPolicyPopup })
                panel.gameObject.AddComponent<PanelClose>();
            return canvas;
        }

        static GameOverViewFirst BuildGameOver(Transform c)
        {
            // The game-over view is wired by hand. Its private buttons, lightning, floating texts
            // and particles are set by reflection.
            GameOverViewFirst view = UI<GameOverViewFirst>(c, false);
            Transform v = view.transform;
            view.kill = UIObject("Kill", v, typeof(Text));
            view.coin = UIObject("Coin", v, typeof(Text));
            view.fillChestBar = UI<FillChestBar>(v);
            Set(view, "watchVideo", ImageButton(v, "WatchVideo"));
            Set(view, "coinButton", ImageButton(v, "CollectCoins"));
            Set(view, "coinUpgradeButton", ImageButton(v, "CoinUpgrade"));
            Set(view, "buffetTimeUpgradeButton", ImageButton(v, "BuffetUpgrade"));
            Set(view, "coinLightningStrike", UI<LightningStrike>(v, true, "CoinLightning").gameObject);
            Set(view, "buffetLightningStrike", UI<LightningStrike>(v, true, "BuffetLightning").gameObject);
            // Floating texts start inactive while the lightning objects start active.
            Set(view, "coinFloatingText", UI<FloatingText>(v, false, "CoinFloatingText").gameObject);
            Set(view, "buffetTimeFloatingText", UI<FloatingText>(v, false, "BuffetFloatingText").gameObject);
            // The particle objects are not UI objects, so they have a plain Transform.
            Set(view, "coinParticleEffect", Add<ParticleSystem>(v, "CoinParticles").gameObject);
            Set(view, "buffetTimeParticleEffect", Add<ParticleSystem>(v, "BuffetParticles").gameObject);
            return view;
        }

        /// <summary>
        /// Gives each unset object field of the game's scripts a blank placeholder: an inactive child
        /// for a GameObject, a child holding the component for an engine component, the object's own
        /// body for a Rigidbody2D, a blank sprite or clip.
        /// </summary>
        static void Fill(Component component)
        {
            // Walks the component's class and each base class while it belongs to the game's
            // assembly, stopping at the first engine base such as MonoBehaviour. DeclaredOnly
            // gives each field once, at the level that declares it, so private fields of base
            // classes are reached too.
            for (Type t = component.GetType(); t.Assembly == typeof(GameManager).Assembly; t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields Unity serializes (public or [SerializeField]) that are null get
                    // a value. Value-type fields box to non-null and are skipped.
                    if (!(field.IsPublic || field.IsDefined(typeof(SerializeField), false)) || field.GetValue(component) != null) continue;
                    Type type = field.FieldType;
                    object value = null;
                    if (type == typeof(GameObject))
                    {
                        // A child named after the field, parented without moving, and inactive.
                        var placeholder = new GameObject(field.Name);
                        placeholder.transform.SetParent(component.transform, false);
                        placeholder.SetActive(false);
                        value = placeholder;
                    }
                    else if (type == typeof(Sprite) || type == typeof(AudioClip))
                        value = Activator.CreateInstance(type);
                    else if (type == typeof(Rigidbody2D))
                        value = component.GetComponentInParent<Rigidbody2D>() ?? component.gameObject.AddComponent<Rigidbody2D>();
                    else if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Camera).Assembly && type != typeof(Transform))
                    {
                        var holder = new GameObject(field.Name, typeof(RectTransform));
                        holder.transform.SetParent(component.transform, false);
                        value = type == typeof(RectTransform) ? holder.transform : holder.AddComponent(type);
                    }
                    // Types from other assemblies, arrays and game-defined classes leave value
                    // null, so the field stays unset.
                    if (value != null) field.SetValue(component, value);
                }
        }
    }
}
