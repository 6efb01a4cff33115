// The scene builders: each makes the objects a scene holds, with the components, tags, children and
// inspector fields the scripts use, and wires each button to the handler the scene would.
// No art: sprites, sounds and fonts are blank placeholders.
using UnityEngine;
using UnityEngine.UI;
using static GameHost.Kit;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>In build order: the index is the scene's level number.</summary>
        public static readonly string[] Names =
        {
            "MainMenu", "LevelSelect", "AdScene", "Instructions", "MagicScene",
            "level0", "level1", "level2", "level3", "level4", "level5", "level6", "level7", "level8", "level9"
        };

        /// <summary>
        /// This array is handed as-is to the language wheel in OptionsScreen, so its order is the
        /// order the wheel receives.
        /// </summary>
        public static readonly string[] Languages =
        {
            "English", "German", "Polish", "Russian", "Spanish", "ChineseSimplified", "ChineseTraditional",
            "LatinAmerican", "Japanese", "Portuguese", "Arabic", "French"
        };

        /// <summary>
        /// Sizes the character head sprites and the per-character jump and death sound lists: 7 of
        /// each.
        /// </summary>
        public const int Characters = 7;
        /// <summary>Width of a wheel item: the carousel at minus N times this centres item N.</summary>
        public const float WheelItemWidth = 200;

        /// <summary>
        /// Only the five menu-type names have their own builder. Every other name, including each
        /// level0 to level9, builds the same LevelScene.
        /// </summary>
        public static void Build(string scene)
        {
            switch (scene)
            {
                case "MainMenu": MainMenuScene(); break;
                case "LevelSelect": LevelSelectScene(); break;
                case "AdScene": AdSceneScene(); break;
                case "Instructions": InstructionsScene(); break;
                case "MagicScene": MagicSceneScene(); break;
                default: LevelScene(); break;
            }
        }

        // ---- Persistent managers: prefabs the main menu instantiates once.

        static GameObject AudioManagerPrefab()
        {
            GameObject go = Node("AudioManager");
            go.Add<AudioManager>();
            string[] clips =
            {
                "GameOverWinMusic", "GameMusic", "MenuMusic", "GameOverLoseMusic", "FinishLevel", "CoinGet", "BreakGlass",
                "HitGround", "ButtonPress", "GetCash", "CrateOpen", "CrateHitGround", "BallJump", "HydrantHit", "DogDeath",
                "MissileExplosion", "IceLollyGet", "EnemyDeath", "BoostEntered"
            };
            // Each named clip becomes its own AudioSource on the root, giving 19 sources there.
            foreach (string clip in clips) Sound(go, clip);
            GameObject jumps = Node("CharacterJumpSounds", go), deaths = Node("CharacterDeathSounds", go);
            // With 7 characters this adds Jump0 to Jump6 under CharacterJumpSounds and Death0 to
            // Death6 under CharacterDeathSounds.
            for (int i = 0; i < Characters; i++)
            {
                Sound(jumps, "Jump" + i);
                Sound(deaths, "Death" + i);
            }
            return Runtime.MakePrefab(go);
        }

        static GameObject AdManagerPrefab()
        {
            GameObject go = Node("AdManager");
            AdManager ads = go.Add<AdManager>();
            ads.coinsToContinue = Art("coinsToContinue");
            ads.adToContinue = Art("adToContinue");
            return Runtime.MakePrefab(go);
        }

        /// <summary>
        /// Builds a one-component object and turns it into a prefab, for managers that need no
        /// inspector fields.
        /// </summary>
        static GameObject Prefab<T>(string name) where T : Component
        {
            GameObject go = Node(name);
            go.Add<T>();
            return Runtime.MakePrefab(go);
        }

        // ---- Pieces shared by several scenes.

        static GameObject Canvas()
        {
            // The canvas rect matches the screen size, centred on the canvas.
            return UI("Canvas", null, Screen.width, Screen.height);
        }

        static GameObject LoadingPopUp(GameObject canvas)
        {
            // The loading pop-up starts both inactive and behind an invisible, non-interactive
            // group.
            GameObject popUp = UI("LoadingPopUp", canvas);
            Group(popUp, false);
            return Hidden(popUp);
        }

        static GameObject NoInternetPopUp(GameObject canvas)
        {
            GameObject popUp = UI("NoInternetPopUp", canvas);
            NoInternetPopUp script = popUp.Add<NoInternetPopUp>();
            // The OK button calls the pop-up's own script, and the pop-up starts inactive.
            Press("NoInternetOkButton", popUp, script.Deactivate);
            return Hidden(popUp);
        }

        static GameObject OptionsScreen(GameObject canvas)
        {
            GameObject screen = UI("OptionsScreen", canvas);
            // The group is visible but the screen is returned inactive, so activating it alone is
            // enough to show it.
            Group(screen, true);
            OptionsScreen options = screen.Add<OptionsScreen>();
            screen.Add<LoadTextOptions>();
            // The two mute sprites are stored in this order: sound_on, then sound_off.
            options.muteButtonSprites = new[] { Art("sound_on"), Art("sound_off") };

            Button mute = Press("MuteButton", screen, options.MuteButton);
            Picture("MuteButtonImage", mute.gameObject);
            // The button texts on this screen carry the DynamicFont tag.
            Label("MuteButtonText", mute.gameObject).gameObject.tag = "DynamicFont";
            Button removeAds = Press("RemoveAdsButton", screen, options.RemoveAds);
            Label("RemoveAdsButtonText", removeAds.gameObject).gameObject.tag = "DynamicFont";
            Button restore = Press("RestorePurchasesButton", screen, options.RestorePurchasesButton);
            Label("RestorePurchasesButtonText", restore.gameObject).gameObject.tag = "DynamicFont";
            // The back button is built with its image and button disabled.
            Press("OptionsScreenBackButton", screen, options.BackButton, false);

            GameObject wheelObject = UI("LanguageSelectionWheel", screen);
            LanguageSelectionWheel wheel = wheelObject.Add<LanguageSelectionWheel>();
            wheel.ScrollablePrefab = WheelItem<Text, LanguageScrollable>("LanguageItem");
            wheel.languages = Languages;
            wheel.horizontal = true;
            UI("LanguageSelectionWheelBackgroundPanel", wheelObject, Screen.width, 150).Add<Image>();
            UI("TextCarousel", wheelObject);
            return Hidden(screen);
        }

        /// <summary>A wheel item prefab: its picture or label, a button and the script that forwards clicks to the wheel.</summary>
        static GameObject WheelItem<TGraphic, TScrollable>(string name) where TGraphic : Component where TScrollable : Component
        {
            // The item has no parent and is WheelItemWidth wide, so under the carousel rule item 3
            // is centred at carousel x -600.
            GameObject item = UI(name, null, WheelItemWidth, 100);
            item.Add<TGraphic>();
            item.Add<Button>();
            item.Add<TScrollable>();
            return Runtime.MakePrefab(item);
        }

        static Sprite[] Heads()
        {
            var heads = new Sprite[Characters];
            // Each head sprite is named by its index, for example "3", which the character items
            // use as their names.
            for (int i = 0; i < Characters; i++) heads[i] = Art("" + i);
            return heads;
        }

        /// <summary>The character wheel; its items, named by index, are the character pictures other scripts find by name.</summary>
        static GameObject CharacterSelectScreen(GameObject canvas, GameObject loadingPopUp, bool alive)
        {
            // The screen itself stays active here. The main menu hides it, while the level leaves
            // it active with a visible group.
            GameObject screen = UI("CharacterSelectScreen", canvas);
            Group(screen, true);
            CharacterSelectScreen select = screen.Add<CharacterSelectScreen>();
            Press("CharacterWheelBackButton", screen, select.BackButton, false);

            GameObject wheelObject = UI("SelectionWheel", screen);
            CharacterSelectionWheel wheel = wheelObject.Add<CharacterSelectionWheel>();
            wheel.ScrollablePrefab = WheelItem<Image, CharacterScrollable>("CharacterItem");
            wheel.sprites = Heads();
            wheel.horizontal = true;
            wheel.alive = alive;
            wheel.loadingPopUp = loadingPopUp;
            UI("SelectionWheelBackgroundPanel", wheelObject, Screen.width, 300).Add<Image>();
            UI("Carousel", wheelObject);
            Label("ScrollableLabel", screen);
            Label("CharacterSelectPriceText", screen);
            return screen;
        }

        static GameObject MainCamera()
        {
            // Node puts the camera at the origin with the MainCamera tag, and the next line pulls
            // it back to z -15.
            GameObject camera = Node("Main Camera", null, 0, 0, "MainCamera");
            camera.transform.position = new Vector3(0, 0, -15);
            camera.Add<Camera>();
            return camera;
        }

        // ---- Scenes.

        static void MainMenuScene()
        {
            MainCamera();
            GameObject canvas = Canvas();
            canvas.Add<LoadTextMainMenu>();
            canvas.Add<LoadTextAbout>();
            CachedObjects cached = canvas.Add<CachedObjects>();
            Picture("Layer3", canvas);
            Label("MakeABreakForFreedom", canvas);

            GameObject loading = LoadingPopUp(canvas);
            GameObject options = OptionsScreen(canvas);
            // Hidden is applied after building, so this copy of the character screen starts
            // inactive even though its group is visible.
            GameObject characters = Hidden(CharacterSelectScreen(canvas, loading, true));

            // The menu script sits on its own object and receives every prefab and screen before
            // any button is wired to it.
            MainMenu menu = Node("MainMenu").Add<MainMenu>();
            menu.AudioManager = AudioManagerPrefab();
            menu.AdManager = AdManagerPrefab();
            menu.IAPManager = Prefab<IAPManager>("IAPManager");
            menu.hardwareBackButton = Prefab<HardwareBackButton>("HardwareBackButton");
            menu.optionsScreen = options;
            menu.characterSelectScreen = characters;
            menu.loadingPopUp = loading;
            menu.shareTexture = new Texture2D();

            Press("PlayButton", canvas, menu.Play);
            Press("OptionsButton", canvas, menu.Options);
            Press("CharacterButton", canvas, menu.CharacterSelect);
            Press("RateButton", canvas, menu.Rate);
            Press("InfoButton", canvas, menu.Info);
            Label("MoreGamesText", Press("MoreGamesButton", canvas, menu.MoreGames).gameObject);
            Press("ShareButton", canvas, menu.Share);
            Press("PlayerPrefsButton", canvas, menu.PlayerPrefsButton);
            Press("TestButton", canvas, menu.TestButton);

            // The info screen starts active but invisible and non-interactive through its group.
            GameObject info = UI("InfoScreen", canvas);
            Group(info, false);
            InfoScreen infoScreen = info.Add<InfoScreen>();
            Label("AboutText", info);
            Label("FacebookText", Press("FacebookButton", info, infoScreen.FacebookButton).gameObject);
            Label("TwitterText", Press("TwitterButton", info, infoScreen.TwitterFollowButton).gameObject);
            Label("EmailText", Press("EmailButton", info, infoScreen.EmailButton).gameObject);
            Label("WebsiteText", Press("WebsiteButton", info, infoScreen.WebsiteLinkButton).gameObject);
            Label("SmallPrint", info);
            Press("InfoBackButton", info, infoScreen.ReturnToMain);

            // The more-games screen is hidden the same way, and its back button calls the screen's
            // ReturnToMain.
            GameObject more = UI("MoreGamesScreen", canvas);
            Group(more, false);
            MoreGamesScreen moreGames = more.Add<MoreGamesScreen>();
            Press("GameOneButton", more, moreGames.GameOneButton);
            Press("GameTwoButton", more, moreGames.GameTwoButton);
            Press("GameThreeButton", more, moreGames.GameThreeButton);
            Press("GameFourButton", more, moreGames.GameFourButton);
            Press("MoreGamesBackButton", more, moreGames.ReturnToMain);

            cached.noInternetPopUp = NoInternetPopUp(canvas);
        }

        static void LevelSelectScene()
        {
            GameObject camera = MainCamera();
            // The level-select script lives on the camera, and the pop-ups it uses are assigned to
            // it as they are built.
            LevelSelectScreen screen = camera.Add<LevelSelectScreen>();
            GameObject canvas = Canvas();
            canvas.Add<LoadTextLevelSelectScreen>();
            CachedObjects cached = canvas.Add<CachedObjects>();
            GameObject loading = LoadingPopUp(canvas);
            screen.loadingPopUp = loading;
            GameObject coinAnim = UI("CoinAnimation", canvas);
            coinAnim.Add<PlayCoinAnim>();
            // The coin animation is stored in coinAnimPlay after it is deactivated.
            screen.coinAnimPlay = Hidden(coinAnim);

            GameObject wheelObject = UI("SelectionWheel", canvas);
            Group(wheelObject, true);
            LevelSelectionWheel wheel = wheelObject.Add<LevelSelectionWheel>();
            wheel.ScrollablePrefab = WheelItem<Image, LevelScrollable>("LevelItem");
            // The ten sprites, Level0 to Level9, match the ten level scenes at indices 5 to 14 of
            // Names.
            wheel.sprites = new Sprite[10];
            for (int i = 0; i < 10; i++) wheel.sprites[i] = Art("Level" + i);
            wheel.horizontal = true;
            wheel.loadingPopUp = loading;
            UI("SelectionWheelBackgroundPanel", wheelObject, Screen.width, 300).Add<Image>();
            UI("Carousel", wheelObject);

            Label("LevelNameText", canvas);
            Label("BasicLollyCounterText", canvas);
            Label("IntermediateLollyCounterText", canvas);
            Label("AdvancedLollyCounterText", canvas);
            Label("RemoveAdsPanelText", Press("RemoveAdsPanelButton", canvas, screen.RemoveAds).gameObject);
            Press("BackButton", canvas, screen.ReturnToMenu);
            Press("AchievementsButton", canvas, screen.ConnectGooglePlay);
            Press("WatchAdButton", canvas, screen.WatchAdLevelSelect);
            cached.noInternetPopUp = NoInternetPopUp(canvas);
        }

        /// <summary>
        /// The ad scene and magic scene each hold only a camera and one scripted object.
        /// </summary>
        static void AdSceneScene()
        {
            MainCamera();
            Node("AdScene").Add<AdScene>();
        }

        static void MagicSceneScene()
        {
            MainCamera();
            Node("MagicScene").Add<MagicScene>();
        }

        static void InstructionsScene()
        {
            // The instructions camera gets shake and follow but none of the rotation or zoom
            // scripts used in levels.
            GameObject camera = MainCamera();
            camera.Add<CameraShake>();
            CameraFollowTargets follow = camera.Add<CameraFollowTargets>();

            GameObject canvas = Canvas();
            canvas.Add<LoadTextInstructionsScreen>();
            GameObject loading = LoadingPopUp(canvas);
            Label("InstructionsTextLeft", canvas);
            Label("InstructionsTextRight", canvas);
            Label("JumpCount", canvas);
            GameObject before = UI("BeforeGame", canvas);
            BeforeUI beforeUI = before.Add<BeforeUI>();
            Press("PlayPanel", before, beforeUI.PlayPanel);

            GameObject platforms = Node("Platforms", null, "PhysicsScroller");
            platforms.Add<Rigidbody2D>();
            platforms.Add<PhysicsScroller>().velocity = new Vector2(0, 0);
            GameObject ground = Node("Ground", platforms, 0, 0, "Platform");
            ground.Add<BoxCollider2D>().size = new Vector2(30, 1);
            ground.Add<SpriteRenderer>().sprite = Art("ground", 30, 1);
            // The ground uses InstructionsCollision instead of the BoxCollision that level
            // platforms carry.
            ground.Add<InstructionsCollision>();

            // No smoke prefab is passed here, so the level script's smokePuffPrefab is null in
            // this scene.
            GameObject[] players = PlayerRig(null);
            // The indices rely on PlayerRig returning the inmate first and the ball second.
            players[0].Add<Collision>();
            players[1].Add<Collision>();
            follow.targets = players;

            GameObject main = Node("Main");
            main.Add<Main>();
            // InstructionsMain shares its object with Main, and the next two buttons call into it.
            // The next-scene button starts disabled.
            InstructionsMain instructions = main.Add<InstructionsMain>();
            instructions.loadingPopUp = loading;
            Press("instructionsButton", canvas, instructions.NextScene, false);
            Press("BackButton", canvas, instructions.ReturnToLevelSelect);
        }

        /// <summary>The player (inmate and ball with their shadows), the level that scrolls past them and their smoke trails.</summary>
        static GameObject[] PlayerRig(GameObject smokePuffPrefab)
        {
            // The player starts at speed 0, with a maximum jump velocity of 7 and a minimum
            // distance of 8.
            GameObject player = Node("Player");
            PlayerBehaviour behaviour = player.Add<PlayerBehaviour>();
            behaviour.speed = 0;
            behaviour.maxJumpVelocity = 7;
            behaviour.minimumDistance = 8;

            // Both bodies are children of Player at height 1, with the ball 1.5 behind the inmate
            // on x.
            GameObject inmate = PlayerBody("inmate", player, 0, "inmate");
            GameObject ball = PlayerBody("ball", player, -1.5f, "ball");

            // The Level object sits at the root, not under the player, and starts with a velocity
            // of -5 along x.
            GameObject level = Node("Level");
            Levelbehaviour levelbehaviour = level.Add<Levelbehaviour>();
            levelbehaviour.initialVelocity = new Vector2(-5, 0);
            levelbehaviour.smokePuffPrefab = smokePuffPrefab;
            level.Add<CollisionManager>();
            Effect("inmateSmokeTrail");
            Effect("ballSmokeTrail");
            // The order of this array is the contract: index 0 is the inmate and index 1 is the
            // ball.
            return new[] { inmate, ball };
        }

        static GameObject PlayerBody(string name, GameObject player, float x, string shadowPrefix)
        {
            // Both bodies share the Player tag, a body, a circle collider and PlayerBallBehaviour,
            // and each body's sprite takes the body's name.
            GameObject body = Node(name, player, x, 1, "Player");
            body.Add<Rigidbody2D>();
            body.Add<CircleCollider2D>();
            body.Add<SpriteRenderer>().sprite = Art(name);
            body.Add<PlayerBallBehaviour>();
            // Only the inmate gets an animated inmateSprite child, so the ball has no such child.
            if (name == "inmate")
            {
                GameObject sprite = Node("inmateSprite", body);
                sprite.Add<SpriteRenderer>();
                sprite.Add<Animator>();
            }
            // The shadow's name comes from the prefix, giving inmateShadow and ballShadow.
            GameObject shadow = Node(shadowPrefix + "Shadow", body);
            shadow.Add<SpriteRenderer>().sprite = Art("shadow");
            shadow.Add<ShadowBehaviour>();
            return body;
        }
    }
}
