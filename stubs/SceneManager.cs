// Stand-in for Unity's scene manager (namespace UnityEngine.SceneManagement) and its frame loop:
// the loaded scene's objects get Awake, then Start, then Update every frame; due Invokes run; a
// scene load takes effect at the end of the frame. The player (Player/) lays out each scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string sceneName;
        public static List<GameObject> objects = new List<GameObject>();
        /// <summary>Lays out a scene's objects when it loads; the player sets it.</summary>
        public static Action<string> build;
        internal static List<(MonoBehaviour script, string method, float time)> invokes =
            new List<(MonoBehaviour, string, float)>();
        static string pending;

        public static void LoadScene(string name) { pending = name; }

        /// <summary>Runs one frame; true when a scene loaded at its end.</summary>
        public static bool Frame()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> scripts = ActiveScripts();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.gameObject.activeSelf))
            {
                script.Call("Update");
            }
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                due.script.Call(due.method);
            }
            Input.keyDown = KeyCode.None;
            if (pending == null)
            {
                return false;
            }
            sceneName = pending;
            pending = null;
            objects.Clear();
            invokes.Clear();
            build(sceneName);
            ActiveScripts();
            return true;
        }

        /// <summary>The scripts of the active objects, each woken once before it first counts.</summary>
        static List<MonoBehaviour> ActiveScripts()
        {
            List<MonoBehaviour> scripts = objects.Where(o => o.activeSelf)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.awoken))
            {
                script.awoken = true;
                script.Call("Awake");
            }
            return scripts;
        }
    }
}
