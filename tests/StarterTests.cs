/*
 * Each test starts scene 1 and gazes at the start button: the Button sound comes between 1.9 and
 * 2.1 seconds, and scene 2 loads within a further half second.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StarterTests : Play
{
    [Fact]
    public void Two_seconds_of_gaze_at_the_start_button_starts_the_ride()
    {
        Scenes.Start(1);
        Engine.Play(1.9f);
        Assert.DoesNotContain("sound: Button", Output);

        Engine.Play(0.2f);
        Assert.Contains("sound: Button", Output);
        Engine.Play(0.5f);

        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void Looking_away_empties_the_icon()
    {
        Scenes.Start(1);
        Engine.Play(1);
        Image icon = GameObject.Find("Start_icon").GetComponent<Image>();
        // After 1 second the icon's fill is already over 0.4.
        Assert.True(icon.fillAmount > 0.4f);

        // Turning 90 degrees away for 3 seconds drains the fill to 0, and the fade ends fully
        // clear.
        Look(0, 90, 0);
        Engine.Play(3);

        Assert.Equal(0, icon.fillAmount);
        Assert.Equal(0, GameObject.Find("Fadein").GetComponent<Image>().color.a);
    }
}
