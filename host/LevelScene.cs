// The level layout, one for every level: the in-game interface, the end panels and one of each thing
// the level scripts handle.
using UnityEngine;
using UnityEngine.UI;
using static GameHost.Kit;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the interface first and the world last. The loading pop-up and options screen are
        /// made before the character screen and the end panels because both store references to
        /// them. LevelScene passes alive as false here, while the main menu passes true.
        /// </summary>
        static void LevelScene()
        {
            GameObject canvas = Canvas();
            // LoadTextInGame is kept because AfterGame later hands it the crate label.
            LoadTextInGame loadText = canvas.Add<LoadTextInGame>();
            canvas.Add<LoadTextCharacterDescriptions>();
            CachedObjects cached = canvas.Add<CachedObjects>();
            GameObject loading = LoadingPopUp(canvas);
            GameObject characters = CharacterSelectScreen(canvas, loading, false);
            GameObject options = OptionsScreen(canvas);

            GameObject before = UI("BeforeGame", canvas);
            BeforeUI beforeUI = before.Add<BeforeUI>();
            // The handler binds to the BeforeUI instance, so that component must be added before
            // the button is pressed into place.
            GameObject playPanel = Press("PlayPanel", before, beforeUI.PlayPanel).gameObject;
            Label("TapToPlay", playPanel);
            Label("TapToPlay1", playPanel);
            Picture("CharacterSelectBackground", before, null, false);
            // The wheel picture gets a ScrollRect, but both the image and the scroll are off at
            // start.
            Picture("CharacterSelectWheel", before, null, false).gameObject.Add<ScrollRect>().enabled = false;
            Picture("CharactersPanel", before, null, false);

            GameObject during = UI("DuringGame", canvas);
            during.Add<DuringGame>();
            Label("CoinCounterText", UI("CoinCounter", during));
            Label("CurrentDistance", during);
            Label("BestDistance", during);
            GameObject slider = UI("ProgressSlider", during);
            slider.Add<Slider>();
            Picture("Handle", slider);
            GameObject pausePopUp = UI("PausePopUp", canvas);
            // The PauseButton component lives on the button's own object, so it does not exist
            // when Press runs. Its Pause listener is therefore added afterwards rather than passed
            // in.
            PauseButton pause = Press("PauseButton", during, null).gameObject.Add<PauseButton>();
            pause.GetComponent<Button>().onClick.AddListener(pause.Pause);
            pause.pausePopUp = pausePopUp;
            // The resume button is built while the pop-up is still active. Hidden then switches
            // the whole pop-up off, leaving PauseButton holding the only reference in pausePopUp.
            Press("ResumeButton", pausePopUp, pause.UnPause);
            Hidden(pausePopUp);

            Picture("Panel", canvas, null, false);
            UI("DeathAnimation", canvas).Add<Animator>();
            Picture("DeathAnimationInmate", canvas);
            Image transition = Picture("TransitionPanel", canvas);
            // Transparent black: the panel stays active and enabled but draws nothing until its
            // alpha changes.
            transition.color = new Color(0, 0, 0, 0);
            Label("StageTwo", canvas);
            Label("StageThree", canvas);

            // The end panels receive the same options, character and loading objects built above,
            // so every screen in the level shares one instance of each.
            AfterGame(canvas, loadText, options, characters, loading);
            cached.noInternetPopUp = NoInternetPopUp(canvas);

            // The world is built after the interface. LevelObjects, which LevelWorld calls last,
            // finds the Rain effect by name, so that effect must already exist.
            LevelWorld();
        }

        /// <summary>The end panels: continue, win, navigation, and the offers of the small panels.</summary>
        static void AfterGame(GameObject canvas, LoadTextInGame loadText, GameObject options, GameObject characters, GameObject loading)
        {
            GameObject after = UI("AfterGame", canvas);
            // The end-panel root starts 2910 units up from the canvas centre. Its children are
            // placed relative to that offset.
            after.transform.localPosition = new Vector3(0, 2910, 0);
            AfterUI ui = after.Add<AfterUI>();
            // WinAPrizePopUp shares the end-panel object with AfterUI, and the crate close button
            // below calls into it.
            WinAPrizePopUp prize = after.Add<WinAPrizePopUp>();
            prize.coinSprite = Art("coins");
            ui.optionsScreen = options;
            ui.characterSelectScreen = characters;
            ui.loadingPopUp = loading;
            ui.shareTexture = new Texture2D();

            // The Continue panel and everything under it are built with components disabled but
            // their objects active. The text sits under the button so the cost label belongs to
            // that button.
            Image cont = Picture("Continue", after, null, false);
            Label("ContinueText", cont.gameObject, "", false);
            Label("ContinueCostText", Press("ContinueButton", cont.gameObject, ui.Continue, false).gameObject, "", false);
            Label("TimerText", Picture("TimerPanel", cont.gameObject, null, false).gameObject, "", false);
            Press("DontContinueButton", cont.gameObject, ui.DontContinueButton, false);

            // The win panel is hidden through a CanvasGroup rather than by disabling its
            // components, so WinText stays enabled inside it.
            GameObject win = UI("WinPanel", after);
            Group(win, false);
            Label("WinText", win);

            Press("ReplayButton", after, ui.ReplayButton, false);
            Press("LevelSelectButton", after, ui.LevelSelectButton, false);
            Press("OptionsButton", after, ui.OptionsButton, false);
            Press("HomeButton", after, ui.HomeButton, false);
            Press("ShareButton", after, ui.ShareButton, false);
            Press("CharacterSelectButton", after, ui.CharacterSelectButton, false);

            GameObject gift = Picture("FreeGift", after, null, false).gameObject;
            Label("FreeGiftText", gift, "", false);
            Label("TimeText", gift, "", false);
            Picture("FreeGiftImage", gift, null, false);
            Press("FreeGiftButton", gift, ui.FreeGift, false);

            GameObject earn = Picture("EarnCoins", after, null, false).gameObject;
            Label("EarnCoinsText", Press("EarnCoinsButton", earn, ui.WatchAd, false).gameObject, "", false);

            GameObject winAPrize = Picture("WinAPrize", after, null, false).gameObject;
            Label("WinPrizeText", Press("WinAPrizeButton", winAPrize, ui.WinAPrize, false).gameObject, "", false);

            GameObject removeAds = Picture("RemoveAds", after, null, false).gameObject;
            Label("RemoveAdsPanelText", Press("RemoveAdsPanelButton", removeAds, ui.RemoveAds, false).gameObject, "", false);

            GameObject trial = Picture("CharacterTrial", after, null, false).gameObject;
            // The slot names give trialCharacterOne to trialCharacterThree, each with a matching
            // trialButton child.
            string[] slots = { "One", "Two", "Three" };
            foreach (string slot in slots)
            {
                GameObject character = Picture("trialCharacter" + slot, trial, null, false).gameObject;
                Button button = Press("trialButton" + slot, character, null, false);
                // button is declared inside the loop body, so each lambda captures its own button.
                // A click on trialButtonTwo passes that button to TrialCharacter.
                button.onClick.AddListener(() => ui.TrialCharacter(button));
            }

            GameObject buy = Picture("BuyCharacter", after, null, false).gameObject;
            Label("BuyCharacterText", buy, "", false);
            Button buyButton = Press("BuyCharacterButton", Picture("BuyCharacterImage", buy, null, false).gameObject, null, false);
            // BuyCharacter receives the button that was clicked, so this handler and the trial-buy
            // one below share one method but can be told apart.
            buyButton.onClick.AddListener(() => ui.BuyCharacter(buyButton));
            Label("PriceText", buy, "", false);

            GameObject trialBuy = UI("TrialBuy", after);
            Group(trialBuy, false);
            Label("TrialBuyText", trialBuy);
            // Unlike the BuyCharacter panel, TrialBuy leaves its image and button enabled and
            // relies only on its hidden group.
            Button trialBuyButton = Press("TrialBuyButton", Picture("TrialBuyCharacterImage", trialBuy).gameObject, null);
            trialBuyButton.onClick.AddListener(() => ui.BuyCharacter(trialBuyButton));
            Label("TrialPriceText", trialBuy);

            // This pop-up and the crate pop-up hang from the canvas, not from AfterGame, so the
            // 2910 offset does not move them.
            GameObject giftPopUp = UI("FreeGiftPopUp", canvas);
            Group(giftPopUp, false);
            ui.freeGiftPopUp = giftPopUp;
            GameObject giftImage = Picture("FreeGiftPopUpImage", giftPopUp).gameObject;
            giftImage.Add<Animator>();
            giftImage.Add<FreeGiftAnimation>();
            Label("FreeGiftTextOne", giftPopUp);
            Label("FreeGiftTextTwo", giftPopUp);
            Press("FreeGiftReturnButton", giftPopUp, ui.FreeGiftReturn);

            GameObject prizePopUp = UI("WinAPrizePopUp", canvas);
            Group(prizePopUp, false);
            Picture("PrizeImage", prizePopUp).gameObject.Add<PrizeImageAnimation>();
            loadText.winAPrizeTextObject = Label("ChooseCrateText", prizePopUp);
            Label("PrizeText", prizePopUp);
            Label("PrizeText2", prizePopUp);
            UI("CratesAnimation", prizePopUp).Add<Animator>();
            // The close button is wired through a lambda so it can pass false to ShowHideWinPrize.
            Press("WinAPrizeCloseButton", prizePopUp, () => prize.ShowHideWinPrize(false));

            // With no parent given, the confetti effect sits at the scene root.
            Effect("Confetti");
        }

        /// <summary>The world: cameras, backgrounds, the player, the platforms that scroll past and one of each hazard and pick-up.</summary>
        static void LevelWorld()
        {
            // All camera scripts share the main camera object. The rotation speed is set here,
            // while the other camera scripts keep their defaults.
            GameObject camera = MainCamera();
            camera.Add<CameraShake>();
            camera.Add<CameraRotation>().rotationSpeed = 1;
            camera.Add<CameraZoom>();
            CameraFollowTargets follow = camera.Add<CameraFollowTargets>();
            Node("SecondaryCamera").Add<Camera>();

            // The background root sits at (0, 2) and carries the StageBackground tag. It scrolls
            // along x at 5 and loops.
            GameObject background = Node("Background", null, 0, 2, "StageBackground");
            PositionScroller scroller = background.Add<PositionScroller>();
            scroller.isLooping = true;
            scroller.speed = new Vector2(5, 0);
            // All three sprites are 10 by 6 and keep this order in the scroller's array.
            scroller.sprites = new[] { Art("stage0", 10, 6), Art("stage1", 10, 6), Art("tile_blank", 10, 6) };
            // Parts sit 10 apart, matching the sprite width, so they tile edge to edge: i = 2 puts
            // BackgroundPart2 at x 20. Every part starts with the first sprite, stage0.
            for (int i = 0; i < 3; i++) Node("BackgroundPart" + i, background, i * 10, 0).Add<SpriteRenderer>().sprite = scroller.sprites[0];
            // The clouds scroll at 1 against the background's 5 and are tagged PositionScroller.
            Node("Clouds", null, 0, 5, "PositionScroller").Add<PositionScroller>().speed = new Vector2(1, 0);
            Node("moon").Add<SpriteRenderer>().enabled = false;
            Node("upperSky").Add<SpriteRenderer>().enabled = false;
            // The name Rain matters: the weather trigger looks the effect up with
            // GameObject.Find("Rain").
            Effect("Rain");

            Effect("CoinExplosion");
            Effect("MissileExplosion");
            Effect("BasicLollyExplosion");
            Effect("IntermediateLollyExplosion");
            Effect("AdvancedLollyExplosion");

            GameObject puff = Effect("SmokePuff").gameObject;
            // The smoke puff becomes a prefab for the level script. PlayerRig returns the inmate
            // and ball, which become the camera's follow targets.
            follow.targets = PlayerRig(Runtime.MakePrefab(puff));

            // Platforms is a tagged scroller root whose children are laid out along x at 0, 14,
            // 22, 30, 38, 46 and 52, with the finish line at 120. Its scroll velocity starts at
            // zero.
            GameObject platforms = Node("Platforms", null, "PhysicsScroller");
            platforms.Add<Rigidbody2D>();
            platforms.Add<PhysicsScroller>().velocity = new Vector2(0, 0);
            Box("startingPlatform", platforms, 0, 0, 12, 1);
            Box("Platform1", platforms, 14, 0, 6, 1);
            Box("Wall", platforms, 22, 1, 2, 4);
            Box("Platform2", platforms, 30, 0, 6, 1);

            // The polygon platform gets marker children at local (3, 2) and (3, -1), above and
            // below its body.
            GameObject polygon = Node("PolygonPlatform", platforms, 38, 0, "Platform");
            polygon.Add<PolygonCollider2D>().size = new Vector2(6, 3);
            polygon.Add<SpriteRenderer>().sprite = Art("polygon", 6, 2);
            polygon.Add<Polygon2DCollision>();
            Node("PolygonTop", polygon, 3, 2);
            Node("PolygonBottom", polygon, 3, -1);

            // The broken-glass template with its two shard bodies is built at the root and then
            // turned into the prefab that the glass platform holds.
            GameObject shard = Node("BrokenGlass");
            shard.Add<BrokenGlassPlatform>();
            Node("Shard0", shard).Add<Rigidbody2D>();
            Node("Shard1", shard).Add<Rigidbody2D>();
            GameObject glass = Node("GlassPlatform", platforms, 46, 0, "Platform");
            glass.Add<BoxCollider2D>().size = new Vector2(4, 1);
            glass.Add<SpriteRenderer>().sprite = Art("glass", 4, 1);
            glass.Add<GlassPlatform>().brokenPlatformPrefab = Runtime.MakePrefab(shard);

            // The boost platform is a trigger rather than a solid platform, with equal initial and
            // continuous strengths of 10.
            GameObject boost = Node("BoostPlatform", platforms, 52, 0.5f);
            boost.Add<BoxCollider2D>().isTrigger = true;
            BoostPlatform boostPlatform = boost.Add<BoostPlatform>();
            boostPlatform.initialBoostStrength = 10;
            boostPlatform.continuousBoostStrength = 10;

            GameObject coin = Node("Coin");
            coin.Add<CircleCollider2D>().isTrigger = true;
            coin.Add<SpriteRenderer>().sprite = Art("coin");
            coin.Add<CoinBehaviour>();
            // The spawner sits under Platforms and holds the coin prefab with a count of 2.
            SpawnCoins spawn = Node("Coins", platforms).Add<SpawnCoins>();
            spawn.coinPrefab = Runtime.MakePrefab(coin);
            spawn.numberOfCoins = 2;

            // At x 120 the finish line is the farthest child of Platforms.
            GameObject finish = Node("FinishLine", platforms, 120, 0);
            finish.Add<BoxCollider2D>().isTrigger = true;
            finish.Add<FinishLineCollision>();

            LevelObjects();
        }

        /// <summary>
        /// Every box is tagged Platform, and its collider and sprite share one width and height. A
        /// bounce strength of 5 is set on each.
        /// </summary>
        static GameObject Box(string name, GameObject parent, float x, float y, float width, float height)
        {
            GameObject box = Node(name, parent, x, y, "Platform");
            box.Add<BoxCollider2D>().size = new Vector2(width, height);
            box.Add<SpriteRenderer>().sprite = Art(name, width, height);
            box.Add<BoxCollision>().bounceStrength = 5;
            return box;
        }

        /// <summary>
        /// Places a trigger-only box collider at a local position. The caller adds whichever
        /// trigger script it needs.
        /// </summary>
        static GameObject Trigger(string name, GameObject parent, float x, float y)
        {
            GameObject go = Node(name, parent, x, y);
            go.Add<BoxCollider2D>().isTrigger = true;
            return go;
        }

        static void LevelObjects()
        {
            // A second scroller root, set up the same way as Platforms, carries the hazards and
            // pick-ups.
            GameObject objects = Node("LevelObjects", null, "PhysicsScroller");
            objects.Add<Rigidbody2D>();
            objects.Add<PhysicsScroller>().velocity = new Vector2(0, 0);

            // The enemy at x 14, y 1 sits just above Platform1, which is also at x 14.
            GameObject enemy = Node("Enemy", objects, 14, 1, "Enemy");
            enemy.Add<CircleCollider2D>();
            enemy.Add<Rigidbody2D>();
            enemy.Add<SpriteRenderer>().sprite = Art("enemy");

            // At x -6 the dog starts behind the player's starting area. It is the only hazard here
            // with a speed set.
            GameObject dog = Node("Dog", objects, -6, 1, "Dog");
            dog.Add<BoxCollider2D>();
            dog.Add<Rigidbody2D>();
            dog.Add<SpriteRenderer>().sprite = Art("dog");
            dog.Add<DogBehaviour>().speed = 4;

            string[] lollies = { "BasicLolly0", "IntermediateLolly0", "AdvancedLolly0" };
            for (int i = 0; i < lollies.Length; i++)
            {
                // The lollies land at x 16, 24 and 32, computed as 16 + i * 8, all at height 3,
                // each with a Stick child 0.5 below.
                GameObject lolly = Node(lollies[i], objects, 16 + i * 8, 3);
                lolly.Add<CircleCollider2D>().isTrigger = true;
                IceLolly swing = lolly.Add<IceLolly>();
                swing.maxAngle = 20;
                swing.rotationSpeed = 30;
                Node("Stick", lolly, 0, -0.5f);
            }

            // The missile starts invisible and inert: its renderer and collider are off, its flame
            // child is hidden and its warning image has its renderer off.
            GameObject missile = Node("Missile", objects, 70, 1.5f);
            missile.Add<SpriteRenderer>().enabled = false;
            BoxCollider2D missileCollider = missile.Add<BoxCollider2D>();
            missileCollider.isTrigger = true;
            missileCollider.enabled = false;
            Sound(missile, "MissileLaunch");
            Sound(missile, "MissileFlight");
            MissileBehaviour missileBehaviour = missile.Add<MissileBehaviour>();
            missileBehaviour.speed = 10;
            missileBehaviour.missileFlame = Hidden(Node("MissileFlame", missile));
            missileBehaviour.warningImage = Node("MissileWarning", objects);
            missileBehaviour.warningImage.Add<SpriteRenderer>().enabled = false;
            // Hidden returns the missile, so the trigger's reference is set and the missile
            // deactivated in one step. The trigger at x 50 sits ahead of the missile at x 70.
            Trigger("MissileTrigger", objects, 50, 1).Add<MissileTrigger>().parentMissile = Hidden(missile);

            // The prefab chain is built from the inside out. Fire becomes the bomb's prefab, and
            // the bomb becomes the helicopter's, so each inner prefab exists before the object
            // that holds it.
            GameObject fire = Node("HelicopterFire");
            fire.Add<CircleCollider2D>().isTrigger = true;
            fire.Add<HelicopterBombFirebehaviour>();
            GameObject bomb = Node("HelicopterBomb");
            bomb.Add<Rigidbody2D>();
            bomb.Add<CircleCollider2D>().isTrigger = true;
            bomb.Add<HelicopterBombBehaviour>().firePrefab = Runtime.MakePrefab(fire);
            GameObject helicopter = Node("Helicopter");
            helicopter.Add<SpriteRenderer>().sprite = Art("helicopter");
            Sound(helicopter, "Rotor");
            Sound(helicopter, "BombDrop");
            HelicopterBehaviour chopper = helicopter.Add<HelicopterBehaviour>();
            chopper.helicopterBombPrefab = Runtime.MakePrefab(bomb);
            chopper.reloadSpeed = 0.5f;
            chopper.flightSpeed = 20;
            chopper.rotationSpeed = 5;
            chopper.bombCount = 2;
            // The helicopter stays at the root and starts inactive. The trigger at x 60 holds its
            // only reference.
            Hidden(helicopter);
            GameObject helicopterTriggers = Node("HelicopterTriggers", objects);
            Trigger("HelicopterTrigger", helicopterTriggers, 60, 1).Add<HelicopterTrigger>().helicopter = helicopter;

            // The hydrant is a trigger carrying a Water effect child and a Splash sound.
            GameObject hydrant = Trigger("Hydrant", objects, 26, 0.5f);
            Effect("Water", hydrant);
            Sound(hydrant, "Splash");
            hydrant.Add<HydrantBehaviour>();

            WeatherTrigger weather = Trigger("WeatherTrigger", objects, 34, 1).Add<WeatherTrigger>();
            weather.active = true;
            // This finds the Rain effect made in LevelWorld. If that effect were renamed or built
            // later, the field would be left without it.
            weather.weatherToTrigger = GameObject.Find("Rain");
            Trigger("CameraTilt", objects, 42, 1).Add<ChangeRotation>().rotation = 15;
            // The stage change sits at x 56 and sets the next stage to 1 with speed, gravity and
            // jump-power changes.
            StageOver stage = Trigger("StageChange", objects, 56, 1).Add<StageOver>();
            stage.nextStage = 1;
            stage.speedChange = 2;
            stage.gravityChange = 0.5f;
            stage.jumpPowerChange = 1;

            // The rope link is a template turned into a prefab. The rope runs from a start point
            // at (80, 4) to a hinged end point at (82, 1.5), with at most 30 links.
            GameObject link = Node("RopeLink");
            link.Add<SpriteRenderer>();
            link.Add<HingeJoint2D>();
            link.Add<Rigidbody2D>();
            GameObject rope = Node("Rope", objects);
            Ropebehaviour ropeBehaviour = rope.Add<Ropebehaviour>();
            ropeBehaviour.StartPoint = Node("RopeStart", objects, 80, 4);
            ropeBehaviour.StartPoint.Add<Rigidbody2D>();
            ropeBehaviour.EndPoint = Node("RopeEnd", objects, 82, 1.5f);
            ropeBehaviour.EndPoint.Add<Rigidbody2D>();
            ropeBehaviour.EndPoint.Add<HingeJoint2D>();
            ropeBehaviour.LinkSprite = Art("ropeLink", 0.5f, 0.1f);
            ropeBehaviour.Link = Runtime.MakePrefab(link);
            ropeBehaviour.MaxLinks = 30;

            // Main is added last, after every object it might look for already exists.
            GameObject main = Node("Main");
            main.Add<Main>();
        }
    }
}
