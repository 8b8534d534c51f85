/*
 * Checks scoring, levels, hearts and game over by starting scene 2 and placing item prefabs ahead
 * of the cart. Place puts a prefab at x equal to lane times Scenes.lane_spacing. Shows tells
 * whether a digit object under a slot of the score display is active.
 */
using UnityEngine;
using Xunit;

public class PickupTests : Play
{
    public PickupTests()
    {
        Scenes.Start(2);
    }

    static void Place(string item, float lane, float z)
    {
        Object.Instantiate(GameRefs.FindPrefab(item), new Vector3(lane * Scenes.lane_spacing, 0, z), Quaternion.identity);
    }

    static bool Shows(int slot, int digit)
    {
        return GameRefs.score.transform.GetChild(slot).GetChild(digit).gameObject.activeSelf;
    }

    [Fact]
    public void Gems_in_the_carts_lane_score_and_others_do_not()
    {
        // Only the two gems in lane 0 count toward the score of 7. The Ruby in lane -1 is passed
        // by.
        Place("Emenald", 0, 1);
        Place("Ruby", -1, 1.5f);
        Place("Diamond", 0, 2);
        Engine.Play(1);

        Assert.Equal(7, Status.score);
        Assert.Equal(7, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(7, PlayerPrefs.GetInt("Score"));
        // A score of 7 reads as digit 7 in slot 4 and 0 in slot 3, with slot 4's 0 hidden.
        Assert.True(Shows(4, 7) && Shows(3, 0) && !Shows(4, 0));
        Assert.Contains("particles: Diamond_PS", Output);

        // With the head rolled 20 degrees, the Gold in lane -1 is picked up and raises the score
        // by 3 to 10.
        Look(0, 0, 20);
        Place("Gold", -1, 8);
        Engine.Play(1);
        Assert.Equal(10, Status.score);
    }

    [Fact]
    public void Levels_bring_speed_medals_and_the_carts_colours()
    {
        Engine.Step();
        Game.add_score(50);
        Engine.Step();
        Assert.Equal(1, Status.level);
        Assert.Equal(6.25f, Status.cart_normal_speed);
        Assert.Contains("Medal: Ruby", GoogleAnalyticsV4.events);
        Assert.Equal("Cart_0", GameRefs.cart.GetComponent<MeshRenderer>().material.name);

        // Setting the score to each threshold in turn, with one Step for each, takes the level
        // from 1 to 5.
        foreach (int score in new[] { 150, 500, 1000, 3000 })
        {
            Game.add_score(score - Status.score);
            Engine.Step();
        }
        Assert.Equal(5, Status.level);
        Assert.Contains("Medal: Star", GoogleAnalyticsV4.events);
        Assert.True(GameObject.Find("Star_medal") != null);
        Assert.Equal("Cart_4", GameRefs.cart.GetComponent<MeshRenderer>().material.name);
    }

    [Fact]
    public void An_obstacle_costs_a_heart_and_a_heart_gives_one_back_up_to_max_hp()
    {
        // The scene is started again after the pref is set. The Box then leaves 1 hp, and two
        // Hearts bring it back to only 2.
        PlayerPrefs.SetInt("Upgrade_0", 1);
        Scenes.Start(2);
        Place("Box", 0, 1);
        Engine.Play(0.5f);
        Assert.Equal(1, Status.hp);
        Assert.Equal("Black_heart", GameRefs.heart_bar.transform.GetChild(1).GetComponent<Renderer>().material.name);

        Place("Heart", 0, 4);
        Place("Heart", 0, 5);
        Engine.Play(1);

        Assert.Equal(2, Status.hp);
        Assert.Equal("Heart", GameRefs.heart_bar.transform.GetChild(1).GetComponent<Renderer>().material.name);
    }

    [Fact]
    public void The_last_heart_lost_ends_the_ride_in_the_retry_scene()
    {
        // The Ruby first makes the score 1, which the "Score: 1" event reports, and then the Stone
        // takes the last heart.
        Place("Ruby", 0, 1);
        Place("Stone", 0, 2);
        Engine.Play(1);
        Assert.True(Status.gameOver);
        Assert.Contains("sound: GameOver", Output);
        Assert.Contains("particles: Blood", Output);
        Assert.Contains("Score: 1", GoogleAnalyticsV4.events);
        Assert.Contains("Play: GameOver", GoogleAnalyticsV4.events);

        // After three more seconds the game has moved to scene 3.
        Engine.Play(3);
        Assert.Equal(3, Engine.scene);
    }
}
