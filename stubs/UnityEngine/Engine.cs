// Stand-in for the Unity engine, not Unity: the host side. It steps frames of 0.02 s (Start, Update,
// a simple 2D physics step, end-of-frame destroys), clears the scene and prints one line per active
// object in place of a renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, float due)> doomed = new List<(GameObject, float)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        public static float time { get; private set; }

        public static void Clear()
        {
            objects.Clear();
            doomed.Clear();
            contacts.Clear();
            Input.axes.Clear();
            Input.keysDown.Clear();
            time = 0;
        }

        // Messages by name, public or private, only on active objects.
        internal static void Send(Component c, string message, params object[] args)
        {
            // Only activeSelf is checked, since this MonoBehaviour has no enabled flag, unlike
            // Unity, which also skips Start and Update on a disabled behaviour.
            if (c is MonoBehaviour && c.gameObject.activeSelf)
                c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
        }

        static void SendAll(GameObject o, string message, object arg)
        {
            foreach (var c in o.components.ToList()) Send(c, message, arg);
        }

        /// <summary>
        /// Each frame runs Start, then Update, then physics with its trigger and collision
        /// messages, unlike Unity, which runs the physics step and its callbacks before Update.
        /// </summary>
        public static void Step()
        {
            var live = objects.ToList();
            foreach (var o in live)
                foreach (var c in o.components.ToList())
                    if (!c.started && o.activeSelf) { c.started = true; Send(c, "Start"); }
            foreach (var o in live)
                foreach (var c in o.components.ToList())
                    if (c.started) Send(c, "Update");
            Physics(objects.Where(o => o.activeSelf && o.GetComponent<Rigidbody2D>()?.simulated != false).ToList());
            time += Time.deltaTime;
            foreach (var d in doomed.Where(d => d.due <= time + 0.001f).ToList())
            {
                doomed.Remove(d);
                d.obj.destroyed = true;
                objects.Remove(d.obj);
            }
            Input.keysDown.Clear();
        }

        // Bodies fall and land on solid boxes without a body; a new touch sends OnTriggerEnter2D when
        // either box is a trigger, else OnCollisionEnter2D. Bodies are not pushed apart. An object whose
        // body is not simulated is left out, boxes and all.
        static void Physics(List<GameObject> live)
        {
            var boxes = live.SelectMany(o => o.components.OfType<BoxCollider2D>()).ToList();
            var onBodies = boxes.Where(b => b.GetComponent<Rigidbody2D>() != null).ToHashSet();
            var solid = boxes.Where(g => !g.isTrigger && !onBodies.Contains(g)).ToList();
            foreach (var body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                var t = body.transform;
                float before = t.position.y;
                body.velocity.y -= 9.81f * Time.deltaTime;
                t.position.x += body.velocity.x * Time.deltaTime;
                t.position.y += body.velocity.y * Time.deltaTime;
                var own = body.GetComponent<BoxCollider2D>();
                if (own == null || body.velocity.y > 0) continue;
                foreach (var g in solid)
                {
                    float top = g.transform.position.y + g.size.y / 2, half = own.size.y / 2;
                    if (Math.Abs(t.position.x - g.transform.position.x) < (own.size.x + g.size.x) / 2
                        && before - half >= top - 0.001f && t.position.y - half < top)
                    {
                        t.position.y = top + half;
                        body.velocity.y = 0;
                    }
                }
            }
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i];
                    var b = boxes[j];
                    if (!onBodies.Contains(a) && !onBodies.Contains(b) || !Touch(a, b)) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a.gameObject, "OnTriggerEnter2D", b);
                        SendAll(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                        SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                }
            contacts = now;
        }

        static bool Touch(BoxCollider2D a, BoxCollider2D b) =>
            Math.Abs(a.transform.position.x - b.transform.position.x) <= (a.size.x + b.size.x) / 2 + 0.02f
            && Math.Abs(a.transform.position.y - b.transform.position.y) <= (a.size.y + b.size.y) / 2 + 0.02f;

        // The stand-in renderer, for active objects whose sprite is not turned off: name, position,
        // facing, animator parameters, slider value.
        public static IEnumerable<string> Render() => objects.Where(o => o.activeSelf && o.GetComponent<SpriteRenderer>()?.enabled != false).Select(o =>
        {
            var p = o.transform.position;
            var line = FormattableString.Invariant($"{o.name} ({p.x:0.00}, {p.y:0.00}, {p.z:0.00}) {(o.transform.localScale.x < 0 ? "left" : "right")}");
            var anim = o.GetComponent<Animator>();
            if (anim != null) foreach (var kv in anim.parameters) line += FormattableString.Invariant($" {kv.Key}={kv.Value}");
            var slider = o.GetComponent<UI.Slider>();
            if (slider != null) line += FormattableString.Invariant($" value={slider.value}/{slider.maxValue}");
            return line;
        });
    }
}
