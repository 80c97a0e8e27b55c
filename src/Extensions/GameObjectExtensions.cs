namespace Extensions
{
    using UnityEngine;

    public static class GameObjectExtensions
    {
        /// <summary>
        /// Destroys the object; an object already gone is left alone.
        /// </summary>
        public static void SafeDelete(this GameObject self)
        {
            if (self != null)
            {
                Object.Destroy(self);
            }
        }

        /// <summary>
        /// Puts target on this object's layer, with all its children when withChildren is set.
        /// </summary>
        public static void SetLayer(this GameObject self, GameObject target, bool withChildren = false)
        {
            target.layer = self.layer;
            if (withChildren)
            {
                foreach (Transform child in target.transform)
                {
                    self.SetLayer(child.gameObject, true);
                }
            }
        }

        /// <summary>
        /// An empty object under this one, on its layer.
        /// </summary>
        public static GameObject CreateEmptyGameObject(this GameObject self, string name, bool worldPositionStays = false)
        {
            GameObject gameObject = new GameObject(name);
            gameObject.transform.SetParent(self.transform, worldPositionStays);
            gameObject.layer = self.layer;
            return gameObject;
        }

        /// <summary>
        /// SetParent that also moves the object and its children to the parent's layer.
        /// </summary>
        public static void SetParentEx(this Transform self, Transform parent, bool worldPositionStays)
        {
            self.SetParent(parent, worldPositionStays);
            parent.gameObject.SetLayer(self.gameObject, true);
        }

        /// <summary>
        /// Every T on this object and under it, inactive ones too.
        /// </summary>
        public static T[] GetChildObject<T>(this GameObject self) where T : Component
        {
            return self.GetComponentsInChildren<T>(true);
        }

        /// <summary>
        /// Null as Unity counts it: never set, or destroyed.
        /// </summary>
        public static bool IsNull(this Object self)
        {
            return self == null;
        }

        public static bool IsActive(this GameObject self)
        {
            return self.activeSelf;
        }
    }
}
