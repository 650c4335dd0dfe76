// Stand-in for Unity's 2D physics (Rigidbody2D, Collider2D, BoxCollider2D, Collision2D, Physics2D):
// a plain step that moves each body by its velocity and turns it by its angular velocity (degrees a
// second), then tells both sides of each pair of enabled box colliders that have just come to
// overlap: OnTriggerEnter2D when either is a trigger, else OnCollisionEnter2D. Boxes are axis
// aligned and do not push each other apart.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;

        public Vector2 position => transform.position;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        internal static void Clear()
        {
            ignored.Clear();
            touching.Clear();
        }

        internal static void Step(float seconds)
        {
            var active = GameObject.Active.ToArray();
            foreach (var body in active.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.transform.position += (Vector3)(body.velocity * seconds);
                body.transform.eulerAngles += new Vector3(0, 0, body.angularVelocity * seconds);
            }

            var colliders = active.SelectMany(g => g.GetComponents<BoxCollider2D>()).Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(BoxCollider2D, BoxCollider2D)>();
            for (var i = 0; i < colliders.Length; i++)
            {
                for (var j = i + 1; j < colliders.Length; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (a.gameObject == b.gameObject || ignored.Contains((a, b)) || !Overlap(a, b)) continue;
                    // As in Unity, two colliders without a body never meet.
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    now.Add((a, b));
                    now.Add((b, a));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            }
            touching = now;

            foreach (var (a, b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    SendTo(a.gameObject, "OnTriggerEnter2D", b);
                    SendTo(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    SendTo(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                    SendTo(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            var distance = (Vector2)a.transform.position - (Vector2)b.transform.position;
            return System.Math.Abs(distance.x) * 2 < a.size.x + b.size.x && System.Math.Abs(distance.y) * 2 < a.size.y + b.size.y;
        }

        static void SendTo(GameObject target, string message, object argument)
        {
            foreach (var component in target.GetComponents<MonoBehaviour>()) EngineLoop.Send(component, message, argument);
        }
    }
}
