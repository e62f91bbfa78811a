// Stand-in for the Unity engine: the engine's own side, which the host program (example/, tests/)
// drives. It builds and loads the registered scenes, sends the scripts' messages as Unity does,
// runs the frames with coroutines and a plain physics step, and takes the device's input.
// Not Unity's code: written from what the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>What the game asked of the host, as "scene N NAME", "url ADDRESS" and "quit".</summary>
        public static readonly List<string> Log = new();
        public static bool Online = true;
        public static ShowResult AdResult = ShowResult.Finished;
        public static bool AdAvailable = true;

        internal static readonly List<GameObject> objects = new();
        internal static bool live;
        internal static int frame;
        internal static float time => frame * Time.deltaTime;
        internal static Scene scene;
        internal static int sceneToLoad = -1;
        internal static readonly List<(string name, Action build)> scenes = new();
        static readonly List<Routine> routines = new();
        static readonly Dictionary<int, Vector2> fingers = new();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new();

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal int dueFrame;
            internal float dueTime;
        }

        /// <summary>Adds a scene to the build: its build index is the order of adding.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static IReadOnlyDictionary<string, int> Prefs => PlayerPrefs.values;

        /// <summary>Builds the scene now; its scripts get Awake and OnEnable once all of it is built.</summary>
        public static void Load(int buildIndex)
        {
            objects.Clear();
            routines.Clear();
            sceneToLoad = -1;
            live = false;
            scene = new Scene { buildIndex = buildIndex, name = scenes[buildIndex].name };
            Log.Add($"scene {buildIndex} {scene.name}");
            scenes[buildIndex].build();
            live = true;
            foreach (var gameObject in objects.ToArray())
                if (!gameObject.transform.parent && gameObject.activeSelf) Enable(gameObject);
        }

        public static GameObject Find(string name) => objects.Find(o => o.name == name);

        /// <summary>A touch given here is seen in the next frame only; its delta is from the finger's last place.</summary>
        public static void Touch(int fingerId, TouchPhase phase, Vector2 position)
        {
            var delta = phase != TouchPhase.Began && fingers.TryGetValue(fingerId, out var last) ? position - last : Vector2.zero;
            fingers[fingerId] = position;
            Input.nextTouches.Add(new Touch { fingerId = fingerId, phase = phase, position = position, deltaPosition = delta });
        }

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        /// <summary>Both objects' scripts get OnCollisionEnter, each with the other's collider.</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            var toA = new Collision { collider = b.GetComponent<Collider>() };
            var toB = new Collision { collider = a.GetComponent<Collider>() };
            foreach (var component in a.components.ToArray()) Call(component, "OnCollisionEnter", toA);
            foreach (var component in b.components.ToArray()) Call(component, "OnCollisionEnter", toB);
        }

        /// <summary>Runs frames for the given seconds of game time, at least one.</summary>
        public static void Run(float seconds)
        {
            int count = Math.Max(1, (int)MathF.Round(seconds / Time.deltaTime));
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>One frame: Start where due, FixedUpdate, physics, Update, coroutines, OnGUI, then a scene load asked for.</summary>
        public static void Frame()
        {
            frame++;
            Input.touches = Input.nextTouches.ToArray();
            Input.nextTouches.Clear();
            foreach (var component in Components()) Due(component);
            foreach (var component in Components()) Call(component, "FixedUpdate");
            PhysicsStep();
            foreach (var component in Components()) Call(component, "Update");
            var due = routines.FindAll(r => frame >= r.dueFrame && time >= r.dueTime - 1e-4f);
            routines.RemoveAll(due.Contains);
            foreach (var routine in due)
                if (routine.owner.gameObject.activeInHierarchy) Step(routine);
            foreach (var component in Components()) Call(component, "OnGUI");
            Input.touches = new Touch[0];
            if (sceneToLoad >= 0) Load(sceneToLoad);
        }

        /// <summary>Clears what a process keeps between scenes: preferences, ads, volume, the device and its input, the build and the log.</summary>
        public static void Reset()
        {
            PlayerPrefs.values.Clear();
            Advertisement.isInitialized = false;
            AdResult = ShowResult.Finished;
            AdAvailable = true;
            Application.platform = RuntimePlatform.Android;
            Debug.isDebugBuild = true;
            AudioListener.volume = 1;
            Online = true;
            Input.axes.Clear();
            Input.nextTouches.Clear();
            Input.acceleration = Vector3.zero;
            fingers.Clear();
            Screen.width = 800;
            Screen.height = 480;
            Log.Clear();
        }

        static List<Component> Components()
        {
            var list = new List<Component>();
            foreach (var gameObject in objects.ToArray())
                if (gameObject.activeInHierarchy) list.AddRange(gameObject.components);
            return list;
        }

        internal static void Enable(GameObject gameObject)
        {
            foreach (var component in gameObject.components.ToArray()) Enable(component);
            foreach (var child in gameObject.transform.children.ToArray())
                if (child.gameObject.activeSelf) Enable(child.gameObject);
        }

        internal static void Enable(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Send(component, "Awake");
            }
            Send(component, "OnEnable");
        }

        static void Due(Component component)
        {
            if (component.started || !component.gameObject.activeInHierarchy) return;
            component.started = true;
            Send(component, "Start");
        }

        static void Call(Component component, string message, params object[] args)
        {
            if (!component.gameObject.activeInHierarchy) return;
            Due(component);
            Send(component, message, args);
        }

        /// <summary>The scripts declare their messages as methods of their own, so they are found by name.</summary>
        static void Send(Component component, string message, params object[] args)
        {
            var key = (component.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Step(Routine routine)
        {
            if (!routine.body.MoveNext()) return;
            routine.dueFrame = frame + 1;
            routine.dueTime = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            routines.Add(routine);
        }

        /// <summary>Moves each shown Rigidbody that has wheels along its forward by their torques, brakes and drag.</summary>
        static void PhysicsStep()
        {
            float dt = Time.deltaTime;
            foreach (var component in Components())
            {
                if (component is not Rigidbody body) continue;
                var wheels = new List<WheelCollider>();
                Wheels(body.transform, wheels);
                if (wheels.Count == 0) continue;
                var forward = body.transform.forward;
                float speed = Vector3.Dot(body.velocity, forward), brake = 0;
                foreach (var wheel in wheels)
                {
                    speed += wheel.motorTorque / wheel.radius / body.mass * dt;
                    brake += wheel.brakeTorque / wheel.radius / body.mass * dt;
                }
                speed = Mathf.MoveTowards(speed, 0, brake) * (1 - body.drag * dt);
                body.velocity = forward * speed;
                body.transform.position += body.velocity * dt;
                foreach (var wheel in wheels) wheel.rpm = speed / (2 * MathF.PI * wheel.radius) * 60;
            }
        }

        static void Wheels(Transform transform, List<WheelCollider> wheels)
        {
            foreach (var child in transform.children)
            {
                if (!child.gameObject.activeSelf) continue;
                if (child.GetComponent<WheelCollider>() is WheelCollider wheel) wheels.Add(wheel);
                Wheels(child, wheels);
            }
        }
    }
}
