namespace Extensions
{
    using UnityEngine;

    /// <summary>
    /// Circle on the xy plane.
    /// </summary>
    public struct Circle2D
    {
        public Vector2 Center { get; private set; }
        public float Radius { get; private set; }

        public Circle2D(Vector2 center, float radius) : this()
        {
            Center = center;
            Radius = radius;
        }
    }
}
