/*
 * A bare Status component is added so its Awake reads Upgrade_0.
 */
using UnityEngine;
using Xunit;

public class StatusTests : Play
{
    [Fact]
    public void Awake_gives_a_heart_for_each_upgrade_and_the_level_0_speeds()
    {
        PlayerPrefs.SetInt("Upgrade_0", 2);

        new GameObject("Status").AddComponent<Status>();

        // An Upgrade_0 of 2 gives 3 hearts, which is one plus one for each upgrade.
        Assert.Equal(3, Status.max_hp);
        Assert.Equal(3, Status.hp);
        Assert.Equal(0, Status.level);
        Assert.Equal(5f, Status.cart_speed);
        Assert.Equal(8.75f, Status.cart_high_speed);
    }
}
