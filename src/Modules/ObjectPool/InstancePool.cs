namespace Modules.ObjectPool
{
    using System;
    using Extensions;
    using System.Collections.Generic;
    using UniRx;
    using UnityEngine;

    /// <summary>
    /// Reuses instances of a prefab. Released instances wait under root for the next Get; owners
    /// show and hide them through the Get and Release events.
    /// </summary>
    public class InstancePool<T> where T : Component
    {
        private readonly GameObject root;
        private readonly GameObject prefab;
        private readonly string instanceName;
        private readonly bool instantiateInWorldSpace;
        private readonly Stack<T> cache = new Stack<T>();
        private readonly Subject<T> onCreateInstance = new Subject<T>();
        private readonly Subject<T> onGetInstance = new Subject<T>();
        private readonly Subject<T> onReleaseInstance = new Subject<T>();

        public InstancePool(GameObject root, GameObject prefab, string instanceName, bool instantiateInWorldSpace = false)
        {
            this.root = root;
            this.prefab = prefab;
            this.instanceName = instanceName;
            this.instantiateInWorldSpace = instantiateInWorldSpace;
        }

        /// <summary>
        /// Fired once per new instance, before it is first handed out.
        /// </summary>
        public IObservable<T> OnCreateInstanceAsObservable()
        {
            return onCreateInstance;
        }

        public IObservable<T> OnGetInstanceAsObservable()
        {
            return onGetInstance;
        }

        public IObservable<T> OnReleaseInstanceAsObservable()
        {
            return onReleaseInstance;
        }

        /// <summary>
        /// A waiting instance, or a new one when none waits, moved under parent.
        /// </summary>
        public T Get(GameObject parent, bool worldPositionStays = false)
        {
            T instance = cache.Count > 0 ? cache.Pop() : Create();
            instance.transform.SetParent(parent.transform, worldPositionStays);
            onGetInstance.OnNext(instance);
            return instance;
        }

        public void Release(T instance, bool worldPositionStays = false)
        {
            instance.transform.SetParent(root.transform, worldPositionStays);
            cache.Push(instance);
            onReleaseInstance.OnNext(instance);
        }

        /// <summary>
        /// Makes one instance ahead of time; it waits hidden until a Get.
        /// </summary>
        public void Prepar()
        {
            T instance = Create();
            UnityUtility.SetActive(instance.gameObject, false);
            cache.Push(instance);
        }

        private T Create()
        {
            T instance = UnityUtility.Instantiate<T>(root, prefab, instantiateInWorldSpace);
            instance.name = instanceName;
            onCreateInstance.OnNext(instance);
            return instance;
        }
    }
}
