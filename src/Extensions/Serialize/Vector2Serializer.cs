namespace Extensions.Serialize
{
    using System;
    using UnityEngine;

    /// <summary>
    /// A Vector2 kept as two plain floats, so it serializes as data.
    /// </summary>
    [Serializable]
    public class Vector2Serializer
    {
        public float x;
        public float y;

        public Vector2Serializer(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public Vector2 ToVector2()
        {
            return new Vector2(x, y);
        }
    }
}
