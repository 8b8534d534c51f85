// Stand-in for the Unity player on a phone VR headset: loads scene 0, then plays the frames that
// the user's typed commands ask for, one command a line on standard input.
using System.Globalization;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string usage = "usage: look PITCH YAW ROLL | wait SECONDS | close | seed N | status";

    public static void Main()
    {
        // Frames advance only when a wait command asks for them, unlike the Unity player, which
        // runs frames on its own in real time.
        Scenes.Start();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            if (!Command(line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)))
            {
                Engine.Print(usage);
            }
        }
    }

    static bool Command(string[] words)
    {
        float[] numbers = new float[words.Length];
        for (int i = 1; i < words.Length; i++)
        {
            if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
            {
                return false;
            }
        }
        switch (words.Length == 0 ? "" : words[0] + " " + (words.Length - 1))
        {
            case "look 3":
                // Pitch > 0 looks down, roll > 0 tilts the head to the left.
                Cardboard.user.Orientation = Quaternion.Euler(numbers[1], numbers[2], numbers[3]);
                return true;
            case "wait 1":
                Engine.Play(numbers[1]);
                return true;
            case "close 0":
                if (InterstitialAd.shown != null)
                {
                    InterstitialAd.shown.Close();
                }
                return true;
            case "seed 1":
                UnityEngine.Random.InitState((int)numbers[1]);
                return true;
            case "status 0":
                Status();
                return true;
        }
        return false;
    }

    static void Status()
    {
        Engine.Print("scene " + Engine.scene);
        Engine.Print(string.Format(CultureInfo.InvariantCulture, "score {0} level {1} hp {2}/{3} speed {4:F2} speeding_up {5} ducking {6} game_over {7}",
            global::Status.score, global::Status.level, global::Status.hp, global::Status.max_hp, global::Status.cart_speed,
            global::Status.speeding_up, global::Status.ducking, global::Status.gameOver));
        Engine.Print(string.Format("prefs Coins {0} Score {1} BS {2} Upgrade_0 {3} Upgrade_1 {4}", PlayerPrefs.GetInt("Coins"),
            PlayerPrefs.GetInt("Score"), PlayerPrefs.GetInt("BS"), PlayerPrefs.GetInt("Upgrade_0"), PlayerPrefs.GetInt("Upgrade_1")));
        if (Engine.scene == 3)
        {
            Engine.Print(string.Format("labels BS {0} Score {1} Coins {2} Price_0 {3} Price_1 {4}", Label("BS"), Label("Score"), Label("Coins"),
                GameObject.Find("Price_0").GetComponent<Text>().text, GameObject.Find("Price_1").GetComponent<Text>().text));
        }
    }

    static string Label(string name)
    {
        return GameObject.Find(name).transform.GetChild(0).GetComponent<Text>().text;
    }
}
