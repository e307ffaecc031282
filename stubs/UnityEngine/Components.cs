// A stand-in for the Unity engine: audio, animation, lights, renderers, particles, camera and GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second in this stub, unlike Unity, where length is the clip's real
        /// duration.
        /// </summary>
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying;
        internal float m_time;

        public void Play() { isPlaying = true; m_time = 0; }
        public void Stop() { isPlaying = false; m_time = 0; }
        public void Pause() { isPlaying = false; }

        // A clip that is not looped stops when its length has passed.
        internal void Advance(float dt)
        {
            if (!isPlaying) return;
            m_time += dt;
            if (!loop && clip != null && m_time >= clip.length) Stop();
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public float range = 10;
        public Color color = Color.white;
    }

    public class Texture : Object
    {
        /// <summary>
        /// Every texture is 1 by 1 in this stub, unlike Unity, where width and height are the
        /// image's real size.
        /// </summary>
        public int width = 1, height = 1;
    }

    public class Texture2D : Texture { }

    public class Font : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        Dictionary<string, float> m_floats = new Dictionary<string, float>();
        Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            m_floats = new Dictionary<string, float>(source.m_floats);
            m_colors = new Dictionary<string, Color>(source.m_colors);
            m_offsets = new Dictionary<string, Vector2>(source.m_offsets);
        }

        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public void SetTextureOffset(string name, Vector2 offset) { m_offsets[name] = offset; }
        public Vector2 GetTextureOffset(string name) { Vector2 v; return m_offsets.TryGetValue(name, out v) ? v : new Vector2(0, 0); }
        public void SetFloat(string name, float value) { m_floats[name] = value; }
        public float GetFloat(string name) { float v; return m_floats.TryGetValue(name, out v) ? v : 0; }
        public void SetColor(string name, Color value) { if (name == "_Color") color = value; else m_colors[name] = value; }
        public Color GetColor(string name) { Color c; return name == "_Color" ? color : m_colors.TryGetValue(name, out c) ? c : Color.white; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[] { new Material() };
        internal bool m_ownMaterials;

        // Each renderer works on its own copies once material or materials is read, as the engine does.
        public Material[] materials
        {
            get
            {
                if (!m_ownMaterials)
                {
                    sharedMaterials = Array.ConvertAll(sharedMaterials, m => new Material(m));
                    m_ownMaterials = true;
                }
                return sharedMaterials;
            }
            set { sharedMaterials = value; m_ownMaterials = true; }
        }
        public Material material { get { return materials[0]; } set { materials = new Material[] { value }; } }
        public Material sharedMaterial { get { return sharedMaterials[0]; } set { sharedMaterials = new Material[] { value }; m_ownMaterials = false; } }
    }

    public class MeshRenderer : Renderer { }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public struct AnimatorStateInfo
    {
        public int nameHash;
        public float normalizedTime;
    }

    public class Animator : Behaviour
    {
        // The host's controller: names the current state from the parameters (states last one second).
        public Func<Animator, string> controller;
        Dictionary<int, float> m_values = new Dictionary<int, float>();
        AnimatorStateInfo m_state;
        internal Dictionary<AvatarIKGoal, Vector3> m_ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        internal Dictionary<AvatarIKGoal, Quaternion> m_ikRotations = new Dictionary<AvatarIKGoal, Quaternion>();
        internal Dictionary<AvatarIKGoal, float> m_ikPositionWeights = new Dictionary<AvatarIKGoal, float>();
        internal Dictionary<AvatarIKGoal, float> m_ikRotationWeights = new Dictionary<AvatarIKGoal, float>();
        public bool playing = true;

        public static int StringToHash(string name)
        {
            int h = 17;
            // This hash gives other values than Unity's StringToHash, so ids must come from this
            // method and not from numbers taken from Unity.
            foreach (char ch in name) h = unchecked(h * 31 + ch);
            return h;
        }

        public void SetFloat(int id, float value) { m_values[id] = value; }
        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public float GetFloat(int id) { float v; return m_values.TryGetValue(id, out v) ? v : 0; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public void SetInteger(int id, int value) { m_values[id] = value; }
        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public int GetInteger(int id) { return (int)GetFloat(id); }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public void SetBool(int id, bool value) { m_values[id] = value ? 1 : 0; }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public bool GetBool(int id) { return GetFloat(id) != 0; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }

        public void ForceStateNormalizedTime(float time) { m_state.normalizedTime = time; }
        public void StopPlayback() { playing = true; }
        public void Play(string stateName) { m_state.nameHash = StringToHash(stateName); m_state.normalizedTime = 0; playing = true; }
        /// <summary>
        /// The layer is ignored and every layer shares the one state, unlike Unity, which keeps a
        /// state for each layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return m_state; }

        /// <summary>
        /// IK goals and weights are only stored here and no bones are moved, unlike Unity, which
        /// applies them to the avatar.
        /// </summary>
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { m_ikPositions[goal] = position; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) { m_ikRotations[goal] = rotation; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float weight) { m_ikPositionWeights[goal] = weight; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float weight) { m_ikRotationWeights[goal] = weight; }
        public float IKPositionWeight(AvatarIKGoal goal) { float w; return m_ikPositionWeights.TryGetValue(goal, out w) ? w : 0; }
        public Vector3 IKPosition(AvatarIKGoal goal) { Vector3 p; return m_ikPositions.TryGetValue(goal, out p) ? p : Vector3.zero; }

        internal void Advance(float dt)
        {
            if (!enabled || !playing) return;
            if (controller != null)
            {
                int hash = StringToHash(controller(this));
                if (hash != m_state.nameHash) { m_state.nameHash = hash; m_state.normalizedTime = 0; }
            }
            m_state.normalizedTime += dt;
        }
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position, velocity;
            public float lifetime;
        }

        public bool enableEmission = true;
        public bool isPlaying = true;
        public bool loop = true;
        public float duration = 1;
        float m_time;
        Particle[] m_particles = new Particle[0];

        public int particleCount { get { return m_particles.Length; } }
        public void Play() { isPlaying = true; m_time = 0; }

        // A system that does not loop stops playing when its duration has passed.
        internal void Advance(float dt)
        {
            if (!isPlaying) return;
            m_time += dt;
            if (!loop && m_time >= duration) isPlaying = false;
        }
        public void Stop() { isPlaying = false; }
        public void Emit(int count)
        {
            Particle[] more = new Particle[m_particles.Length + count];
            m_particles.CopyTo(more, 0);
            // New particles sit at the transform's position with zero velocity and are never moved
            // or removed. Unity instead simulates them and removes them when their lifetime ends.
            for (int i = m_particles.Length; i < more.Length; i++) { more[i].position = transform.position; more[i].lifetime = 1; }
            m_particles = more;
        }
        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, m_particles.Length);
            Array.Copy(m_particles, particles, n);
            return n;
        }
        public void SetParticles(Particle[] particles, int size)
        {
            m_particles = new Particle[size];
            Array.Copy(particles, m_particles, size);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        // A perspective projection: z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float halfHeight = p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float halfWidth = halfHeight * pixelWidth / pixelHeight;
            float x = (p.x / pixelWidth * 2 - 1) * halfWidth;
            float y = (p.y / pixelHeight * 2 - 1) * halfHeight;
            return transform.position + transform.right * x + transform.up * y + transform.forward * p.z;
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor = Color.white;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
        public Font font;
        public TextAnchor alignment;
    }

    // Draws nothing: each call is written to Engine.GuiDraws with the colour's alpha, for the host to show.
    public static class GUI
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        public static void DrawTexture(Rect position, Texture image)
        {
            Engine.GuiDraws.Add(string.Format("texture {0} alpha {1:0.00}{2}", image != null ? image.name : "none", color.a,
                matrix.rotation != 0 ? string.Format(" turned {0:0}", matrix.rotation) : ""));
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Engine.GuiDraws.Add(string.Format("label \"{0}\" alpha {1:0.00}", text, color.a * style.normal.textColor.a));
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            Matrix4x4 m = GUI.matrix;
            // Only the last pivot is kept and the angles are summed, so turns around different
            // pivots do not compose as they do in Unity.
            m.pivot = pivot;
            m.rotation += angle;
            GUI.matrix = m;
        }
    }
}
