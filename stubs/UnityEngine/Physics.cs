// Stand-in for the Unity engine: colliders (sphere, box, capsule), Ray, RaycastHit and the Physics queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin { get; }

        // Unit length (zero stays zero).
        public Vector3 direction { get; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = Physics.Normalize(direction);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    // Shapes live in world space through their transform's position, rotation and scale.
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        // The radius around the world centre that holds the shape, s being the absolute lossyScale.
        internal abstract float Reach(Vector3 s);

        // The distance from a world point to the shape (0 inside; convex, so one minimum along a line).
        internal abstract Func<Vector3, float> Shape(Vector3 c, Vector3 s);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Reach(Vector3 s)
        {
            return radius * Math.Max(s.x, Math.Max(s.y, s.z));
        }

        internal override Func<Vector3, float> Shape(Vector3 c, Vector3 s)
        {
            float r = Reach(s);
            return p => Math.Max(0f, Physics.Length(p - c) - r);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal override float Reach(Vector3 s)
        {
            return Physics.Length(new Vector3(size.x * s.x, size.y * s.y, size.z * s.z) / 2f);
        }

        internal override Func<Vector3, float> Shape(Vector3 c, Vector3 s)
        {
            Vector3 h = new Vector3(size.x * s.x, size.y * s.y, size.z * s.z) / 2f;
            Vector3 x = transform.right;
            Vector3 y = transform.up;
            Vector3 z = transform.forward;
            return p =>
            {
                Vector3 d = p - c;
                float ox = Math.Max(0f, Math.Abs(Physics.Dot(d, x)) - h.x);
                float oy = Math.Max(0f, Math.Abs(Physics.Dot(d, y)) - h.y);
                float oz = Math.Max(0f, Math.Abs(Physics.Dot(d, z)) - h.z);
                return (float)Math.Sqrt(ox * ox + oy * oy + oz * oz);
            };
        }
    }

    // direction: the axis of the height, 0 x, 1 y, 2 z.
    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        float Radius(float[] scale)
        {
            return radius * Math.Max(scale[(direction + 1) % 3], scale[(direction + 2) % 3]);
        }

        float Half(float[] scale)
        {
            return Math.Max(0f, height * scale[direction] / 2f - Radius(scale));
        }

        internal override float Reach(Vector3 s)
        {
            float[] scale = { s.x, s.y, s.z };
            return Half(scale) + Radius(scale);
        }

        internal override Func<Vector3, float> Shape(Vector3 c, Vector3 s)
        {
            float[] scale = { s.x, s.y, s.z };
            float r = Radius(scale);
            float half = Half(scale);
            Vector3 axis = direction == 0 ? transform.right : direction == 2 ? transform.forward : transform.up;
            return p =>
            {
                Vector3 d = p - c;
                float along = Math.Max(-half, Math.Min(half, Physics.Dot(d, axis)));
                return Math.Max(0f, Physics.Length(d - axis * along) - r);
            };
        }
    }

    public static class Physics
    {
        const float Touch = 1e-4f;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        }

        // The nearest enabled collider the ray enters within maxDistance; one holding the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = Normalize(direction);
            if (Length(d) == 0f)
            {
                return false;
            }
            float best = float.PositiveInfinity;
            foreach (Collider c in Registry.Live<Collider>())
            {
                float end;
                Func<Vector3, float> shape = InReach(c, origin, d, 0f, out end);
                if (shape == null || shape(origin) <= Touch)
                {
                    continue;
                }
                float near = Closest(shape, origin, d, Math.Min(end, maxDistance));
                if (shape(origin + d * near) > Touch)
                {
                    continue;
                }
                // The distance falls towards the minimum, so the entry is found by halving.
                float lo = 0f;
                for (int i = 0; i < 40; i++)
                {
                    float mid = (lo + near) / 2f;
                    if (shape(origin + d * mid) <= Touch)
                    {
                        near = mid;
                    }
                    else
                    {
                        lo = mid;
                    }
                }
                if (near < best)
                {
                    best = near;
                    hitInfo.point = origin + d * near;
                    hitInfo.transform = c.transform;
                }
            }
            return best <= maxDistance;
        }

        // The last sweep of this frame: NPCMotion repeats the same one for every hit it reads.
        static (Vector3, float, Vector3, float, float) ultimaVarredura;
        static RaycastHit[] ultimosToques;

        // Every enabled collider the sphere touches where it starts or along its sweep, endless unless
        // a distance is given; a zero direction does not sweep.
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity)
        {
            var chave = (origin, radius, direction, maxDistance, Time.tempo);
            if (ultimosToques != null && chave.Equals(ultimaVarredura))
            {
                return ultimosToques;
            }
            Vector3 d = Normalize(direction);
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Registry.Live<Collider>())
            {
                float end;
                Func<Vector3, float> shape = InReach(c, origin, d, radius, out end);
                if (shape != null && shape(origin + d * Closest(shape, origin, d, Math.Min(end, maxDistance))) <= radius + Touch)
                {
                    hits.Add(new RaycastHit { point = origin, transform = c.transform });
                }
            }
            ultimaVarredura = chave;
            return ultimosToques = hits.ToArray();
        }

        // The shape of an enabled collider whose bounding sphere the swept sphere can reach, else null;
        // end is the last useful step along d.
        static Func<Vector3, float> InReach(Collider c, Vector3 origin, Vector3 d, float radius, out float end)
        {
            end = 0f;
            if (!c.enabled)
            {
                return null;
            }
            Vector3 s = c.transform.lossyScale;
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            Vector3 centre = c.transform.TransformPoint(c.center);
            float reach = c.Reach(s);
            Vector3 toCentre = centre - origin;
            float along = Math.Max(0f, Dot(toCentre, d));
            end = along + reach;
            return Length(toCentre - d * along) <= reach + radius + Touch ? c.Shape(centre, s) : null;
        }

        // A step in [0, end] where the distance to the shape is smallest (ternary search: it is convex).
        static float Closest(Func<Vector3, float> shape, Vector3 origin, Vector3 d, float end)
        {
            float a = 0f;
            float b = Math.Max(0f, end);
            for (int i = 0; i < 50; i++)
            {
                float m1 = a + (b - a) / 3f;
                float m2 = b - (b - a) / 3f;
                if (shape(origin + d * m1) <= shape(origin + d * m2))
                {
                    b = m2;
                }
                else
                {
                    a = m1;
                }
            }
            return (a + b) / 2f;
        }

        internal static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        internal static float Length(Vector3 v)
        {
            return (float)Math.Sqrt(Dot(v, v));
        }

        internal static Vector3 Normalize(Vector3 v)
        {
            float length = Length(v);
            return length > 1e-5f ? v / length : new Vector3(0f, 0f, 0f);
        }
    }
}
