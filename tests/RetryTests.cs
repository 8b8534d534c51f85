/*
 * Each test seeds PlayerPrefs, sets the view with Look, starts scene 3, advances time through
 * Engine, and then checks the stored values, the UI text and the logged Output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RetryTests : Play
{
    [Fact]
    public void A_new_best_score_is_kept_and_an_affordable_upgrade_is_bought()
    {
        // Score 120 is above the stored BS of 100, so a single Step is enough for BS to take the
        // new score.
        PlayerPrefs.SetInt("Score", 120);
        PlayerPrefs.SetInt("BS", 100);
        PlayerPrefs.SetInt("Coins", 250);
        Look(0, -31, 0);
        Scenes.Start(3);
        Engine.Step();
        Assert.Equal(120, PlayerPrefs.GetInt("BS"));

        Engine.Play(2.1f);

        // The coins fall from 250 to 50, so the purchase cost 200, and the Price_0 label then
        // shows a new price.
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Upgrade_0"));
        Assert.Equal("$1000", GameObject.Find("Price_0").GetComponent<Text>().text);
        Assert.Contains("sound: Purchase", Output);
        Assert.Contains("Upgrade Heart: 2", GoogleAnalyticsV4.events);
    }

    [Fact]
    public void Too_few_coins_buy_nothing()
    {
        // 99 coins are one short of the $100 shown on Price_1, so three seconds of gaze leave the
        // coins, the upgrade level and the label unchanged.
        PlayerPrefs.SetInt("Coins", 99);
        Look(0, 31, 0);
        Scenes.Start(3);

        Engine.Play(3);

        Assert.Equal(99, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("Upgrade_1"));
        Assert.Equal("$100", GameObject.Find("Price_1").GetComponent<Text>().text);
    }

    [Fact]
    public void The_fade_clears_and_then_the_button_sounds()
    {
        Look(60, 0, 0);
        Scenes.Start(3);

        Engine.Play(4);

        Assert.Equal(0, GameObject.Find("Fadein").GetComponent<Image>().color.a);
        Assert.Contains("sound: Button", Output);
    }

    [Fact]
    public void Two_seconds_of_gaze_at_retry_clears_the_score_and_rides_again()
    {
        // No Look call is made, so the default view is used, and 2.7 seconds covers the gaze and
        // the scene change.
        PlayerPrefs.SetInt("Score", 120);
        Scenes.Start(3);

        Engine.Play(2.7f);

        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        // Scene 2 is the scene that RideTests starts.
        Assert.Equal(2, Engine.scene);
    }
}
