// Stand-in for the Cardboard SDK (no headset): the host sets the user's head pose, and each frame,
// as the SDK's head tracking does, the scene's "Head" object is turned to it.
using UnityEngine;

public class Cardboard : MonoBehaviour
{
    public class Pose
    {
        public Quaternion Orientation = Quaternion.identity;
    }

    /// <summary>
    /// The user's head, the same from one scene to the next.
    /// </summary>
    public static readonly Pose user = new Pose();

    public static Cardboard SDK;

    private Transform head;

    public Pose HeadPose
    {
        get { return user; }
    }

    private void Awake()
    {
        SDK = this;
        head = GameObject.Find("Head").transform;
    }

    private void Update()
    {
        head.localRotation = HeadPose.Orientation;
    }
}
