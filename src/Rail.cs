/*
 * Builds one segment of a track that keeps extending. When a rail starts, it tints its tunnel for
 * the current level and fills three lanes with ores, boxes, stones, bombs and pickups. These are
 * drawn at random, with odds that grow with a stored upgrade. Each rail watches its distance to
 * GameRefs.cart_group, spawns the next Rail 16 units ahead once the group comes within 32 units,
 * and destroys itself once the group is more than 48 units away. Content is placed on child slots
 * indexed by lane and step, which the Rail prefab must provide.
 */
using UnityEngine;

public class Rail : MonoBehaviour
{
    /// <summary>
    /// When set, Start skips the tinting and content and leaves the rail empty. The rail still
    /// spawns its successor and removes itself.
    /// </summary>
    public bool start_rail;

    /// <summary>
    /// True until this rail has spawned its successor. After that, Update only checks for removal.
    /// </summary>
    bool mGenable = true;

    /// <summary>
    /// Multiplier on the item and bomb odds, set by CheckLuck.
    /// </summary>
    float luck;

    void CheckLuck()
    {
        // Upgrade levels 0 to 4 give 1 to 3 in steps of 0.5. Any other stored value leaves luck at
        // 0, which removes items and leaves a 2.5% bomb chance.
        switch (PlayerPrefs.GetInt("Upgrade_1"))
        {
            case 0:
                luck = 1;
                break;
            case 1:
                luck = 1.5f;
                break;
            case 2:
                luck = 2f;
                break;
            case 3:
                luck = 2.5f;
                break;
            case 4:
                luck = 3f;
                break;
        }
    }

    void Start()
    {
        CheckLuck();

        if (!start_rail)
        {
            // Levels 1 to 5 set the material of the tunnel's second child. Other levels keep the
            // prefab's own material.
            switch (Status.level)
            {
                case 1:
                    transform.FindChild("Tunnel").GetChild(1).GetComponent<MeshRenderer>().material = GameRefs.FindMaterial("Ruby");
                    break;
                case 2:
                    transform.FindChild("Tunnel").GetChild(1).GetComponent<MeshRenderer>().material = GameRefs.FindMaterial("Emenald");
                    break;
                case 3:
                    transform.FindChild("Tunnel").GetChild(1).GetComponent<MeshRenderer>().material = GameRefs.FindMaterial("Gold");
                    break;
                case 4:
                    transform.FindChild("Tunnel").GetChild(1).GetComponent<MeshRenderer>().material = GameRefs.FindMaterial("Diamond");
                    break;
                case 5:
                    transform.FindChild("Tunnel").GetChild(1).GetComponent<MeshRenderer>().material = GameRefs.FindMaterial("Star");
                    break;
            }

            // Index of the next slot along a lane. Each pass uses three slots, and a big stone
            // uses nine slots over three passes. So the five passes reach at most slot 14, and
            // each lane needs 15 slot children.
            int step = 0;

            for (int i = 0; i < 5; i++)
            {
                string temp_str = "Gold";
                string temp_mode = "Ore";

                // Each test below draws a fresh Random.value, so the odds chain. With luck 1 the
                // item chance is 2.5%, and with luck 3 it is 7.5%. Among items, Diamond takes 50%,
                // Star 47.5% and Heart 2.5%.
                if (Random.value > 1f - 0.025f * luck)
                {
                    if (Random.value > 0.5f)
                    {
                        temp_mode = "Item";
                        temp_str = "Diamond";
                    }
                    else if (Random.value > 0.05f)
                    {
                        temp_mode = "Item";
                        temp_str = "Star";
                    }
                    else
                    {
                        temp_mode = "Item";
                        temp_str = "Heart";
                    }
                }
                else if (Random.value > 1f - 0.025f * luck - 0.025f)
                {
                    temp_mode = "Bomb";
                    temp_str = "Bomb";
                }
                else if (Random.value > 0.7f)
                {
                    if (Random.value > 0.9f && i < 2)
                    {
                        temp_mode = "Big_stone";
                        temp_str = "Big_stone";
                    }
                    else if (Random.value > 0.6f)
                    {
                        temp_mode = "Stone";
                        temp_str = "Stone";
                    }
                    else
                    {
                        temp_mode = "Box";
                        temp_str = "Box";
                    }
                }
                else
                {
                    temp_mode = "Ore";

                    // The ore type follows the level. At level 5 the chained draws give Ruby 10%,
                    // Emenald 18%, Gold 21.6% and Diamond 50.4%. Levels above 5 keep the default
                    // Gold.
                    switch (Status.level)
                    {
                        case 0:
                            temp_str = "Ruby";
                            break;
                        case 1:
                            if (Random.value > 0.5f)
                            {
                                temp_str = "Ruby";
                            }
                            else
                            {
                                temp_str = "Emenald";
                            }
                            break;
                        case 2:
                            temp_str = "Emenald";
                            break;
                        case 3:
                            if (Random.value > 0.5f)
                            {
                                temp_str = "Emenald";
                            }
                            else
                            {
                                temp_str = "Gold";
                            }
                            break;
                        case 4:
                            temp_str = "Gold";
                            break;
                        case 5:
                            if(Random.value > 0.9f)
                            {
                                temp_str = "Ruby";
                            }
                            else if(Random.value > 0.8f)
                            {
                                temp_str = "Emenald";
                            }
                            else if (Random.value > 0.7f)
                            {
                                temp_str = "Gold";
                            }
                            else
                            {
                                temp_str = "Diamond";
                            }
                            break;
                    }
                }

                switch (temp_mode)
                {
                    case "Ore":
                        // An ore vein fills three consecutive slots of one random lane.
                        switch (Random.Range(0, 3))
                        {
                            case 0:
                                for (int h = 0; h < 3; h++)
                                {
                                    Gen_object(temp_str, 0, step, Quaternion.identity);
                                    step++;
                                }
                                break;
                            case 1:
                                for (int h = 0; h < 3; h++)
                                {
                                    Gen_object(temp_str, 1, step, Quaternion.identity);
                                    step++;
                                }
                                break;
                            case 2:
                                for (int h = 0; h < 3; h++)
                                {
                                    Gen_object(temp_str, 2, step, Quaternion.identity);
                                    step++;
                                }
                                break;
                        }
                        break;
                    case "Box":
                        // Leaves one empty slot before the box row and two after it.
                        step++;

                        // Of the 16 outcomes, 9 put a box in one lane, 6 in two lanes and 1 in all
                        // three.
                        switch (Random.Range(0, 16))
                        {
                            case 0:
                            case 1:
                            case 2:
                                Gen_object(temp_str, 0, step, Quaternion.identity);
                                break;
                            case 3:
                            case 4:
                            case 5:
                                Gen_object(temp_str, 1, step, Quaternion.identity);
                                break;
                            case 6:
                            case 7:
                            case 8:
                                Gen_object(temp_str, 2, step, Quaternion.identity);
                                break;
                            case 9:
                            case 10:
                                Gen_object(temp_str, 0, step, Quaternion.identity);
                                Gen_object(temp_str, 1, step, Quaternion.identity);
                                break;
                            case 11:
                            case 12:
                                Gen_object(temp_str, 1, step, Quaternion.identity);
                                Gen_object(temp_str, 2, step, Quaternion.identity);
                                break;
                            case 13:
                            case 14:
                                Gen_object(temp_str, 0, step, Quaternion.identity);
                                Gen_object(temp_str, 2, step, Quaternion.identity);
                                break;
                            case 15:
                                Gen_object(temp_str, 0, step, Quaternion.identity);
                                Gen_object(temp_str, 1, step, Quaternion.identity);
                                Gen_object(temp_str, 2, step, Quaternion.identity);
                                break;
                        }
                        step++;
                        step++;
                        break;
                    case "Bomb":
                        step++;
                        // Bombs and diamonds are tilted 12.25 degrees about x; other items stand
                        // upright.
                        Gen_object(temp_str, Random.Range(0, 3), step, Quaternion.Euler(12.25f, 0, 0));
                        step++;
                        step++;
                        break;
                    case "Item":
                        step++;

                        if (temp_str != "Diamond")
                        {
                            Gen_object(temp_str, Random.Range(0, 3), step, Quaternion.identity);
                        }
                        else
                        {
                            Gen_object(temp_str, Random.Range(0, 3), step, Quaternion.Euler(12.25f, 0, 0));
                        }
                        step++;
                        step++;
                        break;
                    case "Stone":
                        step++;

                        // Stones go only in the outer lanes, 0 or 2, with a random yaw.
                        switch (Random.Range(0, 2))
                        {
                            case 0:
                                Gen_object(temp_str, 0, step, Quaternion.Euler(0, Random.Range(0, 360), 0));
                                break;
                            case 1:
                                Gen_object(temp_str, 2, step, Quaternion.Euler(0, Random.Range(0, 360), 0));
                                break;
                        }
                        step++;
                        step++;
                        break;
                    case "Big_stone":
                        // A big stone sits in the middle lane after four empty slots, with five
                        // more after it. The extra i += 2 makes it count as three passes. For
                        // example, at i = 0 it lands in slot 4, step becomes 9, and the loop
                        // resumes at i = 3.
                        step += 4;
                        Gen_object(temp_str, 1, step, Quaternion.Euler(0, Random.Range(0, 360), 0));
                        step += 5;
                        i += 2;
                        break;
                }
            }

            // One rail in ten, on average, gets a speed-up strip, and only while no speed-up is
            // active.
            if (Random.value > 0.9f && !Status.speeding_up)
            {
                GameObject temp = Instantiate(GameRefs.FindPrefab("Speedup_rail"), transform.position, Quaternion.identity) as GameObject;
                temp.transform.parent = transform;
                // The random z from 0 to 1 is in the rail's local units. Unparenting afterwards
                // keeps that world position and stops the strip from being destroyed along with
                // this rail.
                temp.transform.localPosition = new Vector3(0, 0, Random.Range(0f, 1f));
                temp.transform.parent = null;
            }
        }
    }

    /// <summary>
    /// Parents the new object to its slot, so it moves and is destroyed with the rail.
    /// </summary>
    void Gen_object(string str, int child_pos, int step, Quaternion quaternion)
    {
        GameObject temp = Instantiate(GameRefs.FindPrefab(str), transform.GetChild(child_pos).GetChild(step).position, quaternion) as GameObject;
        temp.transform.parent = transform.GetChild(child_pos).GetChild(step);
    }

    void Update()
    {
        if (mGenable)
        {
            // Spawns the next rail only once. That rail repeats the check, so the track keeps
            // extending ahead of the cart group.
            if (Vector3.Distance(GameRefs.cart_group.transform.position, transform.position) < 32)
            {
                mGenable = false;
                Instantiate(GameRefs.FindPrefab("Rail"), transform.position + new Vector3(0, 0, 16), Quaternion.identity);
            }
        }
        else
        {
            if (Vector3.Distance(GameRefs.cart_group.transform.position, transform.position) > 48)
            {
                // Destroying the rail also removes every object parented to its slots.
                Destroy(gameObject);
            }
        }
    }
}
