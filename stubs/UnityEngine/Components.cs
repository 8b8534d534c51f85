// Stand-in for the Unity engine's components and services (not the engine): renderers, particles,
// sound, text, UI, box colliders with their raycast, PlayerPrefs and WWW. What a player would see
// or hear is printed, a line each.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public float characterSize = 1;
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;

        public void Play()
        {
            Engine.Print("particles: " + name);
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Engine.Print("sound: " + clip.name);
        }
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// A box of size around center, in its object's own axes.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The distance along the ray to the box, or -1 when the ray misses it.
        /// </summary>
        internal float Hit(Vector3 origin, Vector3 direction)
        {
            Vector3 o = transform.InverseTransformPoint(origin) - center;
            Vector3 d = transform.InverseTransformVector(direction.normalized);
            float near = 0;
            float far = float.MaxValue;
            float[] os = { o.x, o.y, o.z };
            float[] ds = { d.x, d.y, d.z };
            float[] half = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (ds[i] == 0)
                {
                    if (System.MathF.Abs(os[i]) > half[i])
                    {
                        return -1;
                    }
                    continue;
                }
                float t1 = (-half[i] - os[i]) / ds[i];
                float t2 = (half[i] - os[i]) / ds[i];
                near = System.MathF.Max(near, System.MathF.Min(t1, t2));
                far = System.MathF.Min(far, System.MathF.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active collider that the ray meets.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject obj in Engine.ActiveObjects())
            {
                BoxCollider collider = obj.GetComponent<BoxCollider>();
                float distance = collider != null ? collider.Hit(origin, direction) : -1;
                if (distance >= 0 && distance < nearest)
                {
                    nearest = distance;
                    hit.collider = collider;
                }
            }
            return hit.collider != null;
        }
    }

    /// <summary>
    /// Kept in a file, so that they last from one run to the next: the PLAYERPREFS setting names
    /// it, else ~/.vrminecart-playerprefs.
    /// </summary>
    public static class PlayerPrefs
    {
        static string loaded_path;
        static Dictionary<string, int> prefs;

        static string path
        {
            get
            {
                string setting = System.Environment.GetEnvironmentVariable("PLAYERPREFS");
                return string.IsNullOrEmpty(setting) ? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ".vrminecart-playerprefs") : setting;
            }
        }

        static Dictionary<string, int> Prefs()
        {
            if (loaded_path != path)
            {
                loaded_path = path;
                prefs = new Dictionary<string, int>();
                if (File.Exists(loaded_path))
                {
                    foreach (string line in File.ReadAllLines(loaded_path))
                    {
                        string[] pair = line.Split('=');
                        prefs[pair[0]] = int.Parse(pair[1]);
                    }
                }
            }
            return prefs;
        }

        /// <summary>
        /// 0 for a missing key.
        /// </summary>
        public static int GetInt(string key)
        {
            return Prefs().TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Prefs()[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pref in prefs)
            {
                lines.Add(pref.Key + "=" + pref.Value);
            }
            File.WriteAllLines(loaded_path, lines);
        }
    }

    /// <summary>
    /// A real HTTP GET, done when it is made; text is "" when the request fails. A url without a
    /// scheme is http, and the WWW_SERVER setting (as http://127.0.0.1:8000) takes the place of its
    /// scheme, host and port.
    /// </summary>
    public class WWW
    {
        public string text { get; private set; }

        public WWW(string url)
        {
            System.Uri uri = new System.Uri(url.Contains("://") ? url : "http://" + url);
            string server = System.Environment.GetEnvironmentVariable("WWW_SERVER");
            if (!string.IsNullOrEmpty(server))
            {
                uri = new System.Uri(new System.Uri(server), uri.PathAndQuery);
            }
            try
            {
                using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
                {
                    client.Timeout = System.TimeSpan.FromSeconds(5);
                    text = client.GetStringAsync(uri).Result;
                }
            }
            catch (System.Exception)
            {
                text = "";
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
