/*
 * Each test starts scene 2 and then checks the cart's motion, the track laid ahead and removed
 * behind, the tilt from head roll, ducking, the timed tutorial and random events, and the speed-up
 * pad.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RideTests : Play
{
    /// <summary>
    /// xUnit builds a new instance for each Fact, so every test begins from a freshly started
    /// scene.
    /// </summary>
    public RideTests()
    {
        Scenes.Start(2);
    }

    /// <summary>
    /// The z of each piece of track, found one at a time.
    /// </summary>
    static List<float> Rails()
    {
        List<GameObject> rails = new List<GameObject>();
        // GameObject.Find returns only active objects, so each rail it finds is hidden and the
        // loop runs until Find returns null.
        for (GameObject rail = GameObject.Find("Rail(Clone)"); rail != null; rail = GameObject.Find("Rail(Clone)"))
        {
            rails.Add(rail);
            rail.SetActive(false);
        }
        // The rails are shown again so that counting them leaves the scene as it was.
        rails.ForEach(rail => rail.SetActive(true));
        return rails.ConvertAll(rail => rail.transform.position.z);
    }

    [Fact]
    public void The_cart_runs_at_5_a_second_on_track_laid_ahead_and_removed_behind()
    {
        Engine.Play(2);
        // At 5 units a second, 2 seconds take the cart to z 10.
        Assert.Equal(10, GameRefs.cart_group.transform.position.z, 0.2f);
        Assert.Equal(48, Rails().Max());

        Status.hp = 99;
        Engine.Play(12);

        float cart = GameRefs.cart_group.transform.position.z;
        Assert.Null(GameObject.Find("Start_rail"));
        // Every rail that is left lies less than 64 behind the cart, and at least one lies more
        // than 16 ahead of it.
        Assert.All(Rails(), z => Assert.True(z > cart - 48 - 16));
        Assert.Contains(Rails(), z => z > cart + 16);
        Assert.Equal(0, GameObject.Find("Fadein").GetComponent<UnityEngine.UI.Image>().color.a);
    }

    [Fact]
    public void A_head_roll_tilts_the_cart_up_to_36_degrees()
    {
        Look(0, 0, -8);
        Engine.Step();
        // For a roll of -8 degrees, Quaternion.Euler gives z = sin(-4°) ≈ -0.0698, and 202.5 ×
        // 0.0698 ≈ 14.13, so the expected tilt is about 345.87, which is -14.13 wrapped.
        Assert.Equal(360 - 202.5f * Mathf.Abs(Quaternion.Euler(0, 0, -8).z), GameRefs.cart_group.transform.localEulerAngles.z, 0.01f);

        Look(0, 0, 40);
        Engine.Step();
        // A roll of 40 degrees gives 202.5 × sin(20°) ≈ 69.3, which is capped at 36.
        Assert.Equal(36, GameRefs.cart_group.transform.localEulerAngles.z, 0.01f);
    }

    [Fact]
    public void Looking_down_past_17_5_degrees_ducks()
    {
        Look(15, 0, 0);
        Engine.Step();
        Assert.False(Status.ducking);

        // The threshold lies between 15 and 20 degrees, and looking up at -30 degrees never ducks.
        Look(20, 0, 0);
        Engine.Step();
        Assert.True(Status.ducking);

        Look(-30, 0, 0);
        Engine.Step();
        Assert.False(Status.ducking);
    }

    [Fact]
    public void The_tutorial_hides_after_6_seconds_and_a_random_event_comes_15_to_29_seconds_in()
    {
        Status.pause = true;
        Engine.Play(5.9f);
        Assert.True(GameRefs.tutor_canvas.activeSelf);
        // The tutorial is still shown at 5.9 seconds and hidden by 6.1 seconds.
        Engine.Play(0.2f);
        Assert.False(GameRefs.tutor_canvas.activeSelf);

        Engine.Play(8.8f);
        Assert.DoesNotContain("particles: Bat", Output);
        Assert.DoesNotContain("particles: Earthquake", Output);

        // No event has come by 14.9 seconds, and by 29.9 seconds one particle line followed
        // straight away by its matching sound line has appeared.
        Engine.Play(15);
        Assert.True(Output.Contains("particles: Bat\nsound: Bat") || Output.Contains("particles: Earthquake\nsound: Earthquake"));
    }

    [Fact]
    public void A_speed_up_pad_raises_the_speed_for_7_5_seconds()
    {
        // The pad is placed at z 1, just ahead of where the cart starts.
        Object.Instantiate(GameRefs.FindPrefab("Speedup_rail"), new Vector3(0, 0, 1), Quaternion.identity);
        Status.hp = 99;
        Engine.Play(1);
        Assert.Contains("sound: Speed_up", Output);
        Assert.True(Status.speeding_up);

        Engine.Play(2);
        // After 3 seconds the speed has reached 8.75, which is 5 × 1.75, the cart_high_speed that
        // StatusTests expects.
        Assert.Equal(8.75f, Status.cart_speed, 0.1f);

        Engine.Play(5);
        // By 8 seconds, past 7.5, the speed-up has ended, and by 10 seconds the speed is back to
        // 5.
        Assert.False(Status.speeding_up);
        Engine.Play(2);
        Assert.Equal(5, Status.cart_speed, 0.1f);
    }
}
