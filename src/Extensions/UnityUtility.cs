namespace Extensions
{
    using UnityEngine;

    /// <summary>
    /// Short forms of the usual GameObject work: activate, instantiate under a parent, find.
    /// </summary>
    public static class UnityUtility
    {
        public static void SetActive(GameObject gameObject, bool active)
        {
            gameObject.SetActive(active);
        }

        public static void SetActive<T>(this T component, bool active) where T : Component
        {
            SetActive(component.gameObject, active);
        }

        /// <summary>
        /// Active in the hierarchy, so an object under an inactive parent is not active.
        /// </summary>
        public static bool IsActive(GameObject gameObject)
        {
            return gameObject.activeInHierarchy;
        }

        /// <summary>
        /// A copy of prefab placed under parent; instantiateInWorldSpace keeps the prefab's world
        /// position instead of its local layout.
        /// </summary>
        public static GameObject Instantiate(this GameObject parent, GameObject prefab, bool instantiateInWorldSpace = false)
        {
            GameObject instance = Object.Instantiate(prefab);
            instance.transform.SetParent(parent.transform, instantiateInWorldSpace);
            return instance;
        }

        public static T Instantiate<T>(this GameObject parent, GameObject prefab, bool instantiateInWorldSpace = false) where T : Component
        {
            return Instantiate(parent, prefab, instantiateInWorldSpace).GetComponent<T>();
        }

        /// <summary>
        /// A new object named name, under parent unless parent is null, carrying a new T.
        /// </summary>
        public static T CreateGameObject<T>(GameObject parent, string name) where T : Component
        {
            GameObject gameObject = new GameObject(name);
            if (parent != null)
            {
                gameObject.transform.SetParent(parent.transform, false);
            }
            return gameObject.AddComponent<T>();
        }

        public static T GetComponent<T>(GameObject gameObject) where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Object.FindObjectOfType(typeof(T)) as T;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Object.FindObjectsOfType<T>();
        }
    }
}
