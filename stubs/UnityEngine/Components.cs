// Stand-in for the Unity engine: renderer, physics, audio, animation, camera and texture types.
// The renderer, physics, audio and animation are not rebuilt: these components keep the values
// they are given. Textures hold real pixels, and PNG encoding and decoding are real (BigGustave).
using System;
using System.Collections.Generic;
using System.IO;
using BigGustave;

namespace UnityEngine
{
    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool freezeRotation;
        public CollisionDetectionMode collisionDetectionMode;
        /// <summary>The forces added, summed; nothing integrates them.</summary>
        public Vector3 addedForce;
        public void AddForce(Vector3 force) { addedForce += force; }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public class Animator : Behaviour
    {
        public bool applyRootMotion;
        /// <summary>The state last played or cross-faded to.</summary>
        public string currentState;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Unlike Unity, Play only records the state name: layer and normalizedTime are ignored,
        /// and no animation or animation event runs.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { currentState = stateName; }
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f) { currentState = stateName; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f, pitch = 1f, spatialBlend;
        /// <summary>The clips played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        /// <summary>
        /// This stub only records the clip and ignores volumeScale, where Unity plays the clip at
        /// that scale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { played.Add(clip); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing sets isPlaying back to false, whereas Unity's turns false once a non-looping
        /// system has finished.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Projector : Behaviour { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>()) if (c.CompareTag("MainCamera") && c.enabled) return c;
                return null;
            }
        }
    }

    public class Canvas : Behaviour { }

    public class Sprite : Object { }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat { RGBA32 = 4 }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public Color[] GetPixels(int miplevel) { return GetPixels(); }
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }
        /// <summary>Coordinates outside the texture are clamped to its edge.</summary>
        public Color GetPixel(int x, int y)
        {
            x = Math.Clamp(x, 0, width - 1);
            y = Math.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }
        /// <summary>
        /// This does nothing because the pixels are already stored, whereas Unity uploads them to
        /// the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>The screen is blank: reads opaque black pixels. As in Unity, a region past the
        /// screen or the texture is an error and nothing is read.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            if (source.x < 0 || source.y < 0 || source.x + source.width > Screen.width || source.y + source.height > Screen.height
                || destX + source.width > width || destY + source.height > height)
            {
                Debug.LogError("Trying to read pixel out of bounds");
                return;
            }
            // This fills every pixel from (destX, destY) to the texture's far edges, not only a
            // region the size of source as Unity does.
            for (int y = destY; y < height; y++)
                for (int x = destX; x < width; x++) SetPixel(x, y, new Color(0, 0, 0, 1));
        }

        /// <summary>Row 0 is the bottom row, as in Unity; the PNG starts at the top.</summary>
        public byte[] EncodeToPNG()
        {
            var builder = PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    builder.SetPixel(new Pixel(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a), false), x, height - 1 - y);
                }
            using var stream = new MemoryStream();
            builder.Save(stream);
            return stream.ToArray();
        }

        public bool LoadImage(byte[] data)
        {
            Png png = Png.Open(new MemoryStream(data));
            width = png.Width;
            height = png.Height;
            pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Pixel p = png.GetPixel(x, height - 1 - y);
                    pixels[y * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
                }
            return true;
        }

        static byte ToByte(float v) { return (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255f); }
    }
}
