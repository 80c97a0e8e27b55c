/*
 * Holds one quad's centre, depth, rotation, size, colour and UV range, and turns them into corner
 * points for the mesh builder. ApplyMeshData in ManagedMesh2D pairs u0/v0 with the bottom-left
 * corner and u1/v1 with the top-right.
 */
using System;
using Extensions;
using UnityEngine;

namespace Modules.Mesh
{
    [Serializable]
    public class ManagedMeshInfo2D
    {
        public Vector2 pos = Vector2.zero;

        public float zOrder;

        public float angle;

        public Vector2 size = new Vector2(100f, 100f);

        public float u0;

        public float v1 = 1f;

        public Color color = Color.white;

        public float u1 = 1f;

        public float v0;

        public ManagedMeshInfo2D()
        {
        }

        /// <summary>
        /// Copies placement, size and colour only, so the new instance keeps its default UVs.
        /// </summary>
        public ManagedMeshInfo2D(ManagedMeshInfo2D origin)
        {
            pos = origin.pos;
            zOrder = origin.zOrder;
            angle = origin.angle;
            size = origin.size;
            color = origin.color;
        }

        public Rectangle2D ToMeshRectangle()
        {
            float extentX = size.x / 2f;
            float extentY = size.y / 2f;
            // The corners are found unrotated around pos and then turned by angle degrees about
            // pos.
            Vector2 topLeft = CalcScaleRotate(pos, new Vector2(pos.x - extentX, pos.y + extentY), angle);
            Vector2 bottomRight = CalcScaleRotate(pos, new Vector3(pos.x + extentX, pos.y - extentY), angle);
            return new Rectangle2D(topLeft, bottomRight);
        }

        /// <summary>
        /// Rotates point counter-clockwise about origin: with angle 90, an offset of (1, 0) becomes
        /// (0, 1).
        /// </summary>
        private static Vector2 CalcScaleRotate(Vector2 origin, Vector2 point, float angle)
        {
            float radian = angle * Mathf.Deg2Rad;
            float cos = Mathf.Cos(radian);
            float sin = Mathf.Sin(radian);
            float vecX = point.x - origin.x;
            float vecY = point.y - origin.y;
            float newX = vecX * cos - vecY * sin + origin.x;
            float newY = vecX * sin + vecY * cos + origin.y;
            return new Vector2(newX, newY);
        }
    }
}
