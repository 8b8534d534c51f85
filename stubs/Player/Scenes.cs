// Stand-in for the Unity player's scenes and assets (no scene files, no art): each scene's objects
// as blank placeholders with the names, components and places that the scripts look up.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static readonly string[] materials = { "Heart", "Black_heart", "Cart_0", "Cart_1", "Cart_2", "Cart_3", "Cart_4", "Ruby", "Emenald", "Gold", "Diamond", "Star", "Emety" };
    static readonly string[] sounds = { "Button", "Purchase", "Earthquake", "Bat", "GameOver", "Medal", "Speed_up" };
    static readonly string[] items = { "Ruby", "Emenald", "Gold", "Diamond", "Star", "Heart", "Bomb", "Stone", "Box", "Big_stone" };

    /// <summary>
    /// Lanes stand 1 apart, and the cart sits so high above its pivot that a lean of 36° puts it
    /// over a side lane.
    /// </summary>
    public const float lane_spacing = 1;
    static readonly float cart_height = lane_spacing / System.MathF.Sin(36 * Mathf.Deg2Rad);

    /// <summary>
    /// Puts the assets in place, the first time, and loads the scene (the game starts at 0).
    /// </summary>
    public static void Start(int scene = 0)
    {
        if (Engine.build == null)
        {
            Assets();
            // The scene comes from Build's code rather than from a scene file. Assets are
            // registered only on the first call, but Engine.Load calls Build again on every load,
            // so each scene's placeholders are made afresh.
            Engine.build = Build;
        }
        Engine.Load(scene);
    }

    static void Assets()
    {
        foreach (string material in materials)
        {
            // Each material has only a name, with no shader or texture, unlike a material from the
            // project's assets in Unity.
            Engine.AddAsset("Materials", new Material { name = material });
        }
        float length = 0.5f;
        foreach (string sound in sounds)
        {
            // Clip lengths are made up here, rising by 0.25 s from 0.5 s in list order (Button
            // 0.5, Purchase 0.75, up to Speed_up 2.0). Unity instead reads a clip's length from
            // its audio data.
            Engine.AddAsset("Sounds", new AudioClip { name = sound, length = length });
            length += 0.25f;
        }
        BuildPrefabs();
    }

    static void BuildPrefabs()
    {
        // No prefab files exist here. Each prefab is built as a scene object, and Engine.AddAsset
        // then takes it out of the scene, whereas in Unity prefabs are project assets.
        GameObject rail = Make("Rail", null, Vector3.zero);
        rail.AddComponent<Rail>();
        for (int lane = 0; lane < 3; lane++)
        {
            GameObject lane_object = Make("Lane_" + lane, rail, new Vector3((lane - 1) * lane_spacing, 0, 0));
            for (int slot = 0; slot < 15; slot++)
            {
                Make("Slot_" + slot, lane_object, new Vector3(0, 0, (slot + 0.5f) * 16 / 15));
            }
        }
        GameObject tunnel = Make("Tunnel", rail, new Vector3(0, 0, 8));
        Make("Frame", tunnel, Vector3.zero);
        Make("Light", tunnel, Vector3.zero).AddComponent<MeshRenderer>().material = new Material { name = "Tunnel" };
        Engine.AddAsset("Prefabs", rail);

        GameObject speedup = Make("Speedup_rail", null, Vector3.zero);
        speedup.AddComponent<Speedup>();
        Engine.AddAsset("Prefabs", speedup);

        foreach (string item in items)
        {
            GameObject prefab = Make(item, null, Vector3.zero);
            prefab.AddComponent<MeshRenderer>().material = new Material { name = item };
            prefab.AddComponent<Pickup>();
            Engine.AddAsset("Prefabs", prefab);
        }

        GameObject game_over = Make("GameOver", null, Vector3.zero);
        game_over.AddComponent<MeshRenderer>().material = new Material { name = "GameOver" };
        Engine.AddAsset("Prefabs", game_over);

        GameObject text_2d = Make("Pop_text2D", null, Vector3.zero);
        text_2d.AddComponent<TextMesh>();
        Engine.AddAsset("Prefabs", text_2d);

        GameObject text_3d = Make("Pop_text3D", null, Vector3.zero);
        Make("Digit_0", text_3d, new Vector3(-0.5f, 0, 0));
        Make("Digit_1", text_3d, new Vector3(0.5f, 0, 0));
        Engine.AddAsset("Prefabs", text_3d);

        foreach (string glyph in new[] { "+", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" })
        {
            GameObject prefab = Make(glyph, null, Vector3.zero);
            Make("Mesh", prefab, Vector3.zero).AddComponent<MeshRenderer>();
            Engine.AddAsset("Prefabs", prefab);
        }
    }

    static void Build(int scene)
    {
        Make("GAv4", null, Vector3.zero).AddComponent<GoogleAnalyticsV4>();
        if (scene == 0)
        {
            Make("Logo", null, new Vector3(0, 0, 5)).AddComponent<Logo>();
            return;
        }
        GameObject cardboard = Make("CardboardMain", null, Vector3.zero);
        cardboard.AddComponent<Cardboard>();
        GameObject head = Make("Head", cardboard, Vector3.zero);
        GameObject camera = Make("Main Camera", head, Vector3.zero);
        if (scene == 1)
        {
            // The start menu's gaze ray is cast from the camera, which turns with the head.
            camera.AddComponent<Starter>();
            camera.AddComponent<AudioSource>().clip = FindSound("Button");
            Make("Center", null, Vector3.zero);
            Image(Make("Start_icon", null, new Vector3(0, 0, 4)), Color.white, 0);
            Image(Make("Fadein", null, Vector3.zero), new Color(0, 0, 0, 1), 1);
            Box(Make("Start_button", null, new Vector3(0, 0, 5)), "Starter");
        }
        else if (scene == 2)
        {
            BuildRide(cardboard);
        }
        else
        {
            BuildRetry();
        }
    }

    static void BuildRide(GameObject cardboard)
    {
        GameObject game = Make("Game", null, Vector3.zero);
        game.AddComponent<GameRefs>();
        game.AddComponent<Status>();
        game.AddComponent<Game>();

        GameObject cart_group = Make("Cart_group", null, Vector3.zero);
        Make("Cart", cart_group, new Vector3(0, cart_height, 0)).AddComponent<MeshRenderer>().material = new Material { name = "Cart" };
        Make("HeadPos", cart_group, new Vector3(0, 1, 0));

        GameObject ui = Make("UI", cardboard, Vector3.zero);
        Make("Center", ui, new Vector3(0, 0, 3));
        GameObject score = Make("Score", ui, new Vector3(0, 1, 3));
        for (int slot = 0; slot < 5; slot++)
        {
            GameObject slot_object = Make("Slot_" + slot, score, new Vector3(slot * 0.25f, 0, 0));
            for (int digit = 0; digit < 10; digit++)
            {
                Make(digit.ToString(), slot_object, Vector3.zero).SetActive(false);
            }
        }
        GameObject heart_bar = Make("Heart_bar", ui, new Vector3(-1, 1, 3));
        for (int heart = 0; heart < 5; heart++)
        {
            Make("Heart_" + heart, heart_bar, new Vector3(heart * 0.25f, 0, 0)).AddComponent<MeshRenderer>();
        }
        GameObject bar = Make("Bar", ui, new Vector3(1, 1, 3));
        for (int gem = 0; gem < 5; gem++)
        {
            Make("Gem_" + gem, bar, new Vector3(gem * 0.25f, 0, 0)).transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        }
        for (int step = 0; step < 4; step++)
        {
            GameObject step_bar = Make("Step_bar_" + step, ui, new Vector3(1 + step * 0.25f, 0.8f, 3));
            step_bar.transform.localScale = new Vector3(0, 1, 1);
            Make("Step_bar_light_" + step, step_bar, Vector3.zero);
        }
        GameObject level_up = Make("Level_up", ui, new Vector3(0, -2, 0.5f));
        GameObject level_text = Make("Level_text", level_up, Vector3.zero);
        Make("Medal_name", level_text, Vector3.zero).AddComponent<MeshRenderer>();
        level_text.SetActive(false);
        GameObject medal = Make("Medal", ui, new Vector3(0, 0.5f, 2));
        medal.AddComponent<Medal>();
        foreach (string name in new[] { "Ruby", "Emenald", "Gold", "Diamond", "Star" })
        {
            Make(name + "_medal", medal, Vector3.zero).SetActive(false);
        }
        Make("Face", ui, new Vector3(0, -1, 3));
        Make("Bloody_panel", ui, new Vector3(0, 0, 0.5f)).AddComponent<SpriteRenderer>().color = new Color(0.878f, 0, 0, 0);
        Make("Tutor_canvas", ui, new Vector3(0, 0, 3));
        Image(Make("Fadein", ui, Vector3.zero), new Color(0, 0, 0, 1), 1);
        Make("50", null, new Vector3(0, 2, 40));

        GameObject follower = Make("Follower", null, Vector3.zero);
        foreach (string name in new[] { "Speedup_PS", "Heart_PS", "Diamond_PS", "Star_PS", "Blood" })
        {
            Make(name, follower, new Vector3(0, 1, 2)).AddComponent<ParticleSystem>();
        }
        GameObject random_event = Make("Random_event", null, Vector3.zero);
        Make("Bat", random_event, Vector3.zero).AddComponent<ParticleSystem>();
        Make("Earthquake", random_event, Vector3.zero).AddComponent<ParticleSystem>();

        GameObject start_rail = (GameObject)Object.Instantiate(FindAsset("Prefabs", "Rail"), Vector3.zero, Quaternion.identity);
        start_rail.name = "Start_rail";
        start_rail.GetComponent<Rail>().start_rail = true;
    }

    static void BuildRetry()
    {
        Make("Retry", null, Vector3.zero).AddComponent<Retry>();
        Image(Make("Loading_bar", null, new Vector3(0, -1, 5)), Color.white, 0);
        Image(Make("Price_bar_0", null, new Vector3(-3, -1, 5)), Color.white, 0);
        Image(Make("Price_bar_1", null, new Vector3(3, -1, 5)), Color.white, 0);
        GameObject upgrade = Make("Upgrade", null, new Vector3(0, 2, 5));
        for (int row = 0; row < 2; row++)
        {
            GameObject row_object = Make("Row_" + row, upgrade, new Vector3(0, -row * 0.5f, 0));
            for (int slot = 0; slot < 5; slot++)
            {
                Make("Slot_" + slot, row_object, new Vector3(slot * 0.5f, 0, 0)).AddComponent<MeshRenderer>();
            }
        }
        foreach (string label in new[] { "BS", "Score", "Coins" })
        {
            Make("Label", Make(label, null, new Vector3(0, 3, 5)), Vector3.zero).AddComponent<Text>();
        }
        Make("Price_0", null, new Vector3(-3, 1, 5)).AddComponent<Text>();
        Make("Price_1", null, new Vector3(3, 1, 5)).AddComponent<Text>();
        Make("Center", null, Vector3.zero);
        Image(Make("Fadein", null, Vector3.zero), new Color(0, 0, 0, 1), 1);
        // The retry button straight ahead, the upgrades to the left and to the right.
        GameObject retry_button = new GameObject("Retry_button", typeof(RectTransform));
        retry_button.transform.position = new Vector3(0, 0, 5);
        Box(Make("Face", retry_button, Vector3.zero), "Starter");
        Box(Make("Upgrade_btn_0", null, new Vector3(-3, 0, 5)), "Upgrade");
        Box(Make("Upgrade_btn_1", null, new Vector3(3, 0, 5)), "Upgrade");
    }

    static GameObject Make(string name, GameObject parent, Vector3 local_position)
    {
        GameObject made = new GameObject(name);
        if (parent != null)
        {
            made.transform.parent = parent.transform;
        }
        made.transform.localPosition = local_position;
        return made;
    }

    static void Image(GameObject obj, Color color, float fill)
    {
        Image image = obj.AddComponent<Image>();
        image.color = color;
        image.fillAmount = fill;
    }

    static void Box(GameObject obj, string tag)
    {
        obj.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.2f);
        obj.tag = tag;
    }

    static Object FindAsset(string folder, string name)
    {
        // Searches only what Assets registered under that folder, by exact name, not files in a
        // Resources folder. Array.Find gives null when no name matches.
        return System.Array.Find(Resources.LoadAll(folder), asset => asset.name == name);
    }

    static AudioClip FindSound(string name)
    {
        return (AudioClip)FindAsset("Sounds", name);
    }
}
