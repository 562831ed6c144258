// Stand-in for Unity, the host engine, which does not run here: only what src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class HeaderAttribute(string header) : Attribute { }
    public class SerializeField : Attribute { }

    public class GameObject {
        public static readonly List<GameObject> scene = new();
        public string name, tag;
        internal readonly List<Component> components = new();

        public GameObject(string name, string tag = null) {
            this.name = name;
            this.tag  = tag;
            scene.Add(this);
        }

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => scene.Find(o => o.tag == tag);

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component {
        public GameObject gameObject;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component {
        private bool started;
        private readonly List<(IEnumerator routine, float due)> routines = new();

        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var behaviour in GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) {
                if (!behaviour.started) {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
                var due = behaviour.routines.FindAll(r => Time.time >= r.due);
                behaviour.routines.RemoveAll(due.Contains);
                due.ForEach(r => behaviour.Run(r.routine));
            }
        }

        public void StartCoroutine(string methodName) => Run((IEnumerator)Call(methodName));

        /// <summary>
        /// Only non-public methods are found, so a public Start, Update or coroutine method is
        /// silently skipped here, while Unity calls them whatever their access.
        /// </summary>
        private object Call(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);

        private void Run(IEnumerator routine) {
            if (routine.MoveNext()) {
                routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }
    }

    public class WaitForSeconds(float seconds) { public readonly float seconds = seconds; }
    public class AudioClip { public string name; }

    public class AudioSource : Component {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("♪ " + clip.name);
    }

    public static class Mathf {
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Time { public static float time, deltaTime; }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        /// <summary>
        /// Defaults to false and affects nothing here, unlike Unity, where a component is enabled
        /// when added.
        /// </summary>
        public bool enabled;
        private string value;

        public string text {
            get => value;
            set => Console.WriteLine(gameObject.name + ": " + (this.value = value));
        }
    }
}
