/*
 * Loads every asset in the Resources folders Prefabs, Materials and Sounds, and looks up named
 * scene objects once in Awake. It keeps them in static fields so Plib and Rail can reach them
 * without their own references. The three Find methods then search the loaded arrays by asset
 * name. Code that reads these fields or calls the Find methods must run after this Awake, which
 * Unity runs before the Start of scene objects.
 */
using UnityEngine;

public class GameRefs : MonoBehaviour
{
    /// <summary>
    /// These stay null until Awake fills them, so the Find methods need Awake to have run first.
    /// </summary>
    public static Object[] prefab_arr;
    public static Object[] mat_arr;
    public static Object[] sound_arr;

    public static GameObject cart;
    public static GameObject head;
    public static GameObject cam;

    public static GameObject cart_group;

    public static GameObject ui;
    public static GameObject score;
    public static GameObject blood;
    public static GameObject bloody_panel;
    public static GameObject heart_bar;
    public static GameObject face;
    public static ParticleSystem speedup_PS;
    public static GameObject follower;
    public static ParticleSystem heart_PS;
    public static ParticleSystem diamond_PS;
    public static ParticleSystem star_PS;
    public static GameObject level_up;
    public static GameObject step_bar_light_0;
    public static GameObject step_bar_light_1;
    public static GameObject step_bar_light_2;
    public static GameObject step_bar_light_3;
    public static GameObject bar;
    public static GameObject random_event;
    public static GameObject tutor_canvas;
    public static GameObject headPos;
    public static GameObject cardboardMain;

    void Awake()
    {
        // An empty or absent folder gives an empty array, and every lookup in it then returns
        // null.
        prefab_arr = Resources.LoadAll("Prefabs");
        mat_arr = Resources.LoadAll("Materials");
        sound_arr = Resources.LoadAll("Sounds");

        // GameObject.Find matches by name among active objects only, so an inactive or renamed
        // object leaves its field null.
        cart = GameObject.Find("Cart");
        head = GameObject.Find("Head");
        cam = GameObject.Find("Main Camera");
        cart_group = GameObject.Find("Cart_group");

        ui = GameObject.Find("UI");
        score = GameObject.Find("Score");
        blood = GameObject.Find("Blood");
        bloody_panel = GameObject.Find("Bloody_panel");
        heart_bar = GameObject.Find("Heart_bar");
        face = GameObject.Find("Face");
        // These four chain GetComponent onto Find, so each named object must exist and be active
        // when Awake runs.
        speedup_PS = GameObject.Find("Speedup_PS").GetComponent<ParticleSystem>();
        heart_PS = GameObject.Find("Heart_PS").GetComponent<ParticleSystem>();
        diamond_PS = GameObject.Find("Diamond_PS").GetComponent<ParticleSystem>();
        star_PS = GameObject.Find("Star_PS").GetComponent<ParticleSystem>();
        follower = GameObject.Find("Follower");
        level_up = GameObject.Find("Level_up");
        step_bar_light_0 = GameObject.Find("Step_bar_light_0");
        step_bar_light_1 = GameObject.Find("Step_bar_light_1");
        step_bar_light_2 = GameObject.Find("Step_bar_light_2");
        step_bar_light_3 = GameObject.Find("Step_bar_light_3");
        bar = GameObject.Find("Bar");
        random_event = GameObject.Find("Random_event");
        tutor_canvas = GameObject.Find("Tutor_canvas");
        cardboardMain = GameObject.Find("CardboardMain");
        headPos = GameObject.Find("HeadPos");
    }

    /// <summary>
    /// Linear scan by asset name with no early exit, so the last match wins when names repeat, and
    /// null comes back when none matches.
    /// </summary>
    public static Object FindPrefab(string str)
    {
        Object temp = null;

        for (int i = 0; i < prefab_arr.Length; i++)
        {
            if (prefab_arr[i].name == str)
            {
                temp = prefab_arr[i];
            }
        }

        return temp;
    }

    public static Material FindMaterial(string str)
    {
        Object temp = null;

        for (int i = 0; i < mat_arr.Length; i++)
        {
            if (mat_arr[i].name == str)
            {
                temp = mat_arr[i];
            }
        }

        // The as cast gives null both when no name matches and when the match is not a Material.
        return temp as Material;
    }

    public static AudioClip FindSound(string str)
    {
        Object temp = null;

        for (int i = 0; i < sound_arr.Length; i++)
        {
            if (sound_arr[i].name == str)
            {
                temp = sound_arr[i];
            }
        }

        // As in FindMaterial, null means either no match or a match that is not an AudioClip.
        return temp as AudioClip;
    }
}
