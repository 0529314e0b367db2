// Plain stand-ins for Unity (URP, UI), DOTween and RFUniverse's player: only what src/ and example/ call.
using System.Text.Json;

namespace UnityEngine
{
    public class GameObject
    {
        List<Component> components = new();
        public Transform transform;
        public bool activeSelf = true;
        public GameObject() => transform = AddComponent<Transform>();
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
    }
    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }
    public class MonoBehaviour : Component;
    /// <summary>
    /// Position, local position and forward are separate fields here, unlike Unity, where they are
    /// linked through the transform's rotation and parent.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localPosition;
        public Vector3 forward;
    }
    public record struct Vector3(float x, float y, float z)
    {
        public Vector3(float x, float y) : this(x, y, 0)
        {
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float b) => new Vector3(a.x * b, a.y * b, a.z * b);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }
    public enum Color
    {
        red,
        white
    }
    public class Camera : Component
    {
        /// <summary>
        /// Unlike Unity, which uses the camera's rotation, field of view and pixel size, this stub
        /// ignores rotation and projects onto a fixed 1920 by 1080 screen with a 60° vertical view.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            var view = point - transform.position;
            var scale = 540 / MathF.Tan(MathF.PI / 6) / view.z;
            return new Vector3(960 + view.x * scale, 540 + view.y * scale, view.z);
        }
    }
    public class Material
    {
        public string name;
        Dictionary<string, Vector3> vectors = new();
        public void SetVector(string name, Vector3 value) => vectors[name] = value;
        public Vector3 GetVector(string name) => vectors[name];
    }
    public static class Input
    {
        public static Vector3 mousePosition;
    }
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class ScriptableRendererFeature
    {
        public string name;
    }
    public class ScriptableRenderer(List<ScriptableRendererFeature> features)
    {
        List<ScriptableRendererFeature> rendererFeatures => features;
    }
    public class UniversalAdditionalCameraData : Component
    {
        public ScriptableRenderer scriptableRenderer;
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class RenderObjects : UnityEngine.Rendering.Universal.ScriptableRendererFeature
    {
        public RenderObjectsSettings settings = new();
        public class RenderObjectsSettings
        {
            public Material overrideMaterial;
        }
    }
}

namespace DG.Tweening
{
    using UnityEngine;

    public enum Ease
    {
        Linear
    }
    public class Tween(Transform target, Vector3 end, float value)
    {
        Vector3 start = target.localPosition;
        float time;
        TaskCompletionSource done = new();
        /// <summary>
        /// The ease is ignored and motion stays linear, unlike DOTween, which applies it.
        /// </summary>
        public Tween SetEase(Ease ease) => this;
        public Tween SetSpeedBased()
        {
            var path = end - start;
            value = MathF.Sqrt(path.x * path.x + path.y * path.y + path.z * path.z) / value;
            return this;
        }
        public Task AsyncWaitForCompletion() => done.Task;
        public bool Advance(float seconds)
        {
            time += seconds;
            var t = Math.Min(time / value, 1);
            target.localPosition = start + (end - start) * t;
            if (t == 1)
            {
                done.SetResult();
            }
            return t == 1;
        }
    }
    public static class DOTween
    {
        static List<Tween> tweens = new();
        public static Tween DOLocalMove(this Transform target, Vector3 end, float value)
        {
            var tween = new Tween(target, end, value);
            tweens.Add(tween);
            return tween;
        }
        /// <summary>
        /// Tweens move only when Step is called, unlike DOTween, which updates them each frame on
        /// its own.
        /// </summary>
        public static void Step(float seconds)
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.Advance(seconds))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }
}

namespace RFUniverse
{
    public class SingletonMono<T> where T : new()
    {
        public static T Instance { get; } = new T();
    }
    public class PlayerMain : SingletonMono<PlayerMain>
    {
        Dictionary<string, Action<object[]>> listeners = new();
        public Action<string, object[]> client;
        public void AddListenerObject(string head, Action<object[]> action) => listeners[head] = action;
        public void ReceiveObject(string head, params object[] data) => listeners[head](data);
        public void SendObject(string head, params object[] data) => client(head, data);
    }
    public static class RFUniverseUtility
    {
        public static T ConvertType<T>(object value) => JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(value));
    }
}
