/*
 * Coroutines for short effects: a billboard text that swells and then shrinks, a two-glyph 3D
 * number that rises while it swells and shrinks, and a one-shot sound. Each one builds its objects
 * from prefabs or clips found through GameRefs and animates them frame by frame. Each one also
 * destroys what it created, so a caller only has to start it with StartCoroutine on some
 * MonoBehaviour. All three need GameRefs.Awake to have run, and the text effects also need
 * GameRefs.cam.
 */
using UnityEngine;
using System.Collections;

public class Plib : MonoBehaviour
{
    public static IEnumerator Pop_text2D(string str, GameObject parent, Vector3 pos, float size, Color color, float speed)
    {
        // The Pop_text2D prefab must carry a TextMesh. Its character size starts at size.
        GameObject temp_text = Instantiate(GameRefs.FindPrefab("Pop_text2D"), pos, Quaternion.identity) as GameObject;

        TextMesh temp_textmesh = temp_text.GetComponent<TextMesh>();
        temp_textmesh.text = str;
        temp_textmesh.color = color;
        temp_textmesh.characterSize = size;

        // Parenting happens after placing the text at pos, so the text keeps that world position
        // and then moves with parent.
        if (parent)
        {
            temp_text.transform.parent = parent.transform;
        }

        // The lerp target, 1.25 times size, lies past the 1.2 exit mark, so the loop ends. With
        // size 1, speed 5 and 0.02 s frames, each step closes 10% of the gap to 1.25 and passes
        // 1.2 after about 16 frames.
        while (temp_textmesh.characterSize < size * 1.2f)
        {
            // Points the text's forward axis away from the camera every frame so it stays turned
            // toward the view as the camera moves.
            temp_text.transform.rotation = Quaternion.LookRotation(temp_text.transform.position - GameRefs.cam.transform.position);

            temp_textmesh.characterSize = Mathf.Lerp(temp_textmesh.characterSize, size * 1.25f, speed * Time.deltaTime);

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.1f);

        // Shrinks toward 0 at 3.75 times the grow rate. The loop stops at a fixed character size
        // of 0.5, because lerping toward 0 never reaches it.
        while (temp_textmesh.characterSize > 0.5f)
        {
            temp_text.transform.rotation = Quaternion.LookRotation(temp_text.transform.position - GameRefs.cam.transform.position);

            temp_textmesh.characterSize = Mathf.Lerp(temp_textmesh.characterSize, 0, speed * 3.75f * Time.deltaTime);

            yield return new WaitForEndOfFrame();
        }

        Destroy(temp_text);
    }

    public static IEnumerator Pop_text3D(int i, GameObject parent, Vector3 pos, float size, Material mat, float speed)
    {
        GameObject temp_text = Instantiate(GameRefs.FindPrefab("Pop_text3D"), pos, Quaternion.identity) as GameObject;

        GameObject num_0;
        GameObject num_1;

        // For a two-digit value, its first and second characters name digit prefabs. For a single
        // digit, a "+" prefab comes before the digit. Values of 100 or more show only their first
        // two digits.
        if (i > 9)
        {
            num_0 = Instantiate(GameRefs.FindPrefab(i.ToString().Substring(0, 1)), temp_text.transform.GetChild(0).position, Quaternion.identity) as GameObject;
            num_0.transform.parent = temp_text.transform.GetChild(0);

            num_1 = Instantiate(GameRefs.FindPrefab(i.ToString().Substring(1, 1)), temp_text.transform.GetChild(1).position, Quaternion.identity) as GameObject;
            num_1.transform.parent = temp_text.transform.GetChild(1);
        }
        else
        {
            num_0 = Instantiate(GameRefs.FindPrefab("+"), temp_text.transform.GetChild(0).position, Quaternion.identity) as GameObject;
            num_0.transform.parent = temp_text.transform.GetChild(0);

            num_1 = Instantiate(GameRefs.FindPrefab(i.ToString()), temp_text.transform.GetChild(1).position, Quaternion.identity) as GameObject;
            num_1.transform.parent = temp_text.transform.GetChild(1);
        }

        // The renderer that takes mat sits on the first child of each digit prefab.
        num_0.transform.GetChild(0).GetComponent<Renderer>().material = mat;
        num_1.transform.GetChild(0).GetComponent<Renderer>().material = mat;

        num_0.transform.localScale = new Vector3(1, 1, 1);
        num_1.transform.localScale = new Vector3(1, 1, 1);

        temp_text.transform.localScale = new Vector3(size, size, size);

        if (parent)
        {
            temp_text.transform.parent = parent.transform;
        }

        // This is read after parenting, so the 0.375 rise is measured in the parent's local space.
        float startPosY = temp_text.transform.localPosition.y;

        // Uses the same grow-then-shrink scheme as Pop_text2D, driven by localScale.x. Meanwhile
        // the height eases toward the raised target at a fixed rate of 2.5.
        while (temp_text.transform.localScale.x < size * 1.2f)
        {
            temp_text.transform.localPosition = Vector3.Lerp(temp_text.transform.localPosition, new Vector3(temp_text.transform.localPosition.x, startPosY + 0.375f, temp_text.transform.localPosition.z), 2.5f * Time.deltaTime);

            temp_text.transform.localScale = Vector3.Lerp(temp_text.transform.localScale, new Vector3(size, size, size) * 1.25f, speed * Time.deltaTime);

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.1f);

        // Ends at half of size rather than zero, since the lerp toward zero only approaches it.
        while (temp_text.transform.localScale.x > size * 0.5f)
        {
            temp_text.transform.localPosition = Vector3.Lerp(temp_text.transform.localPosition, new Vector3(temp_text.transform.localPosition.x, startPosY + 0.375f, temp_text.transform.localPosition.z), 2.5f * Time.deltaTime);

            temp_text.transform.localScale = Vector3.Lerp(temp_text.transform.localScale, new Vector3(0, 0, 0), speed * 3.75f * Time.deltaTime);

            yield return new WaitForEndOfFrame();
        }

        Destroy(temp_text);
    }

    public static IEnumerator SoundEffect(string SoundName)
    { 
        AudioClip temp_clip = GameRefs.FindSound(SoundName);

        // Each call adds its own AudioSource to the camera, so overlapping sounds do not cut each
        // other off. The source is removed after the clip's length has passed.
        AudioSource temp_source = GameRefs.cam.AddComponent<AudioSource>();
        temp_source.clip = temp_clip;
        temp_source.Play();

        yield return new WaitForSeconds(temp_clip.length);
        Destroy(temp_source);
    }
}
