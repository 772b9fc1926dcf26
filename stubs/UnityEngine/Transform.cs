// Stand-in for the Unity engine: Transform, a hierarchy of local positions, rotations and scales.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform paiInterno;
        [NonSerialized] internal readonly List<Transform> filhos = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return paiInterno; }
            set
            {
                // As in Unity, the world position, rotation and scale stay where they were.
                Vector3 p = position;
                Quaternion r = rotation;
                Vector3 s = lossyScale;
                bool antes = gameObject.activeInHierarchy;
                paiInterno?.filhos.Remove(this);
                paiInterno = value;
                value?.filhos.Add(this);
                position = p;
                rotation = r;
                localScale = Dividir(s, value != null ? value.lossyScale : Vector3.one);
                if (!antes && gameObject.activeInHierarchy)
                {
                    gameObject.Ativar();
                }
                else if (antes && !gameObject.activeInHierarchy)
                {
                    gameObject.Desativar();
                }
            }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 posicao = localPosition;
            Quaternion rotacao = localRotation;
            Vector3 escala = localScale;
            parent = p;
            if (!worldPositionStays)
            {
                localPosition = posicao;
                localRotation = rotacao;
                localScale = escala;
            }
        }

        static Vector3 Dividir(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        public Vector3 lossyScale
        {
            get { return paiInterno == null ? localScale : Vector3.Scale(paiInterno.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return paiInterno == null ? localPosition : paiInterno.TransformPoint(localPosition); }
            set { localPosition = paiInterno == null ? value : paiInterno.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return paiInterno == null ? localRotation : paiInterno.rotation * localRotation; }
            set { localRotation = paiInterno == null ? value : Quaternion.Inverse(paiInterno.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            // This stub builds points from the world rotation and the component-wise lossy scale.
            // Unity uses the full local-to-world matrix, so under a non-uniformly scaled parent
            // with a rotated child Unity shears the result and this stub does not.
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            return Dividir(Quaternion.Inverse(rotation) * (p - position), lossyScale);
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }
    }
}
