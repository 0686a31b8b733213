// Stand-in for the Unity engine (not the engine): the frame loop that Unity runs, and the scene's roots.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();

        // Live, active objects, parents before their children.
        internal static IEnumerable<GameObject> ActiveObjects()
        {
            var stack = new Stack<GameObject>(roots.Where(g => g.activeSelf).Reverse());
            while (stack.Count > 0)
            {
                var g = stack.Pop();
                yield return g;
                for (int i = g.transform.children.Count - 1; i >= 0; i--)
                {
                    var child = g.transform.children[i].gameObject;
                    if (child.activeSelf) stack.Push(child);
                }
            }
        }

        // One frame: Awake and Start once, then Update and LateUpdate on each active MonoBehaviour;
        // then the frame's Destroys take effect and the buttons' "down this frame" flags clear.
        public static void Frame()
        {
            var behaviours = ActiveObjects().ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in behaviours) Call(b, "Update");
            foreach (var b in behaviours) Call(b, "LateUpdate");
            foreach (var g in pendingDestroy.ToList()) DestroyNow(g);
            pendingDestroy.Clear();
            Input.EndFrame();
        }

        // Empties the scene and the input, for a new start.
        public static void Clear()
        {
            roots.Clear();
            pendingDestroy.Clear();
            Input.Clear();
        }

        private static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken)) Call(b, "OnDestroy", true);
            foreach (var c in g.components) c.destroyed = true;
            g.transform.parent = null;
            roots.Remove(g);
            g.destroyed = true;
        }

        private static void Call(MonoBehaviour b, string method, bool always = false)
        {
            if (!always && (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy || b.gameObject.destroyed)) return;
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                m?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
