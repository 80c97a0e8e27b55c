namespace Extensions
{
    using UnityEngine;

    public static class RectTransformExtensions
    {
        /// <summary>
        /// The size the rect has on screen (anchors' stretch included).
        /// </summary>
        public static Vector2 GetSize(this RectTransform self)
        {
            return self.rect.size;
        }

        /// <summary>
        /// Gives the rect this size on screen, keeping its anchors.
        /// </summary>
        public static void SetSize(this RectTransform self, Vector2 size)
        {
            self.sizeDelta += size - self.rect.size;
        }

        public static float GetHeight(this RectTransform self)
        {
            return self.rect.height;
        }

        public static void SetHeight(this RectTransform self, float height)
        {
            self.SetSize(new Vector2(self.rect.width, height));
        }

        /// <summary>
        /// Lays this rect out as the source is: anchors, pivot, size, position, rotation and scale.
        /// </summary>
        public static void Copy(this RectTransform self, RectTransform source)
        {
            self.anchorMin = source.anchorMin;
            self.anchorMax = source.anchorMax;
            self.pivot = source.pivot;
            self.sizeDelta = source.sizeDelta;
            self.anchoredPosition = source.anchoredPosition;
            self.localRotation = source.localRotation;
            self.localScale = source.localScale;
        }
    }
}
