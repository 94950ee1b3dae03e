// A stand-in for the Unity engine: box colliders that are never turned, the top-down camera's ray,
// the sphere sweep, and agents that walk straight across an open floor.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        // Host: the box's size, centred on its object.
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) =>
            Cast(ray, size * 0.5f, maxDistance, out hit);

        internal bool Overlaps(Collider other)
        {
            Vector3 d = other.transform.position - transform.position, reach = (size + other.size) * 0.5f;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }

        // How far a point is from the box.
        internal float Distance(Vector3 point)
        {
            Vector3 d = point - transform.position;
            return new Vector3(Outside(d.x, size.x), Outside(d.y, size.y), Outside(d.z, size.z)).magnitude;
        }

        static float Outside(float d, float size) => Math.Max(0, Math.Abs(d) - size / 2);

        // Where the ray first meets the box of half-sizes half around this object, within max.
        internal bool Cast(Ray ray, Vector3 half, float max, out RaycastHit hit)
        {
            Vector3 start = ray.origin - transform.position, way = ray.direction;
            float near = 0, far = max;
            void Slab(float from, float along, float extent)
            {
                if (along == 0)
                {
                    if (Math.Abs(from) > extent) far = -1;
                    return;
                }
                float a = (-extent - from) / along, b = (extent - from) / along;
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            Slab(start.x, way.x, half.x);
            Slab(start.y, way.y, half.y);
            Slab(start.z, way.z, half.z);
            hit = new RaycastHit { collider = this, point = ray.origin + ray.direction * near };
            return near <= far;
        }
    }

    public class Collision
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest collider that the sphere meets as it sweeps, leaving out those it starts in; the
        // sphere is taken as a box of its width, so it reaches a little further at a box's edges.
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit)
        {
            hit = default;
            bool found = false;
            var ray = new Ray(origin, direction);
            foreach (var collider in Engine.Live<Collider>().Where(c => c.Distance(origin) > radius))
            {
                var half = collider.size * 0.5f + new Vector3(radius, radius, radius);
                if (collider.Cast(ray, half, float.MaxValue, out var next) &&
                    (!found || (next.point - origin).magnitude < (hit.point - origin).magnitude))
                {
                    hit = next;
                    found = true;
                }
            }
            return found;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Live<Camera>().FirstOrDefault();

        // The camera looks straight down: the screen point (x, y) is the world point under it.
        public Ray ScreenPointToRay(Vector3 point)
        {
            Vector3 at = transform.position;
            return new Ray(new Vector3(at.x + point.x, at.y, at.z + point.y), new Vector3(0, -1, 0));
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? target;

        public Vector3 destination
        {
            get => target ?? transform.position;
            set => target = value;
        }

        // No navmesh is baked and the floor is open: the agent walks straight, keeping its height.
        internal void Walk(float seconds)
        {
            if (target == null) return;
            Vector3 way = target.Value - transform.position;
            way.y = 0;
            float length = way.magnitude, step = speed * seconds;
            transform.position += length <= step ? way : way * (step / length);
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // On the open floor the nearest point of the navmesh is the point itself.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }
}
