namespace Extensions
{
    using UnityEngine;

    /// <summary>
    /// Axis-aligned rectangle on the xy plane, with y growing upwards.
    /// </summary>
    public struct Rectangle2D
    {
        public float xMin { get; private set; }
        public float xMax { get; private set; }
        public float yMin { get; private set; }
        public float yMax { get; private set; }

        public float width
        {
            get { return xMax - xMin; }
        }

        public float height
        {
            get { return yMax - yMin; }
        }

        public Vector2 center { get { return new Vector2((xMin + xMax) * 0.5f, (yMin + yMax) * 0.5f); } }

        public Vector2 topLeft { get { return new Vector2(xMin, yMax); } }
        public Vector2 topRight { get { return new Vector2(xMax, yMax); } }
        public Vector2 bottomLeft { get { return new Vector2(xMin, yMin); } }
        public Vector2 bottomRight { get { return new Vector2(xMax, yMin); } }

        /// <summary>
        /// position is the centre.
        /// </summary>
        public Rectangle2D(Vector2 position, float width, float height) : this()
        {
            xMin = position.x - width * 0.5f;
            xMax = position.x + width * 0.5f;
            yMin = position.y - height * 0.5f;
            yMax = position.y + height * 0.5f;
        }

        /// <summary>
        /// The corners may come in any order; the bounds are taken from both.
        /// </summary>
        public Rectangle2D(Vector2 topLeft, Vector2 bottomRight) : this()
        {
            xMin = Mathf.Min(topLeft.x, bottomRight.x);
            xMax = Mathf.Max(topLeft.x, bottomRight.x);
            yMin = Mathf.Min(topLeft.y, bottomRight.y);
            yMax = Mathf.Max(topLeft.y, bottomRight.y);
        }
    }
}
