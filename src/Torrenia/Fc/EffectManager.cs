/*
 * Keeps one process-wide registry of effect controllers, keyed by Unity instance ID, so that
 * pause, resume and stop can be applied to all of them at once. CreateInstance must run before
 * Register. Otherwise registration and the bulk calls silently do nothing. Each registered
 * controller removes itself from the registry when its GameObject is destroyed. ReleaseInstance
 * disposes those destroy subscriptions and drops the registry, so the manager must be created
 * again before further use.
 */
namespace Torrenia.Fc
{
    using System.Collections.Generic;
    using Extensions;
    using UniRx;
    using UniRx.Triggers;
    using UnityEngine;

    /// <summary>
    /// EffectManagerクラス.
    /// </summary>
    public class EffectManager : LifetimeDisposable
    {
        private static EffectManager instance;
        /// <summary>
        /// Keyed by GetInstanceID. Dictionary.Add in Register throws if the same controller is
        /// registered a second time while it is still alive.
        /// </summary>
        private Dictionary<int, global::Modules.Effect.EffectController> effects = new Dictionary<int, global::Modules.Effect.EffectController>();

        /// <summary>
        /// Initializes a new instance of the <see cref="EffectManager" /> class.
        /// </summary>
        private EffectManager()
        {
        }

        /// <summary>
        /// インスタンスを作成する.
        /// </summary>
        public static void CreateInstance()
        {
            if (instance == null)
            {
                instance = new EffectManager();
            }
        }

        /// <summary>
        /// インスタンスを解放する.
        /// </summary>
        public static void ReleaseInstance()
        {
            if (instance != null)
            {
                // Disposing LifetimeDisposables cancels every per-controller destroy subscription
                // added in Register before the registry is discarded.
                instance.LifetimeDisposables.Dispose();
                instance = null;
            }
        }

        /// <summary>
        /// EffectControllerを登録.
        /// </summary>
        /// <param name="effectController">登録するコントローラー</param>
        public static void Register(global::Modules.Effect.EffectController effectController)
        {
            if (instance == null)
            {
                return; 
            }
            instance.effects.Add(effectController.GetInstanceID(), effectController);
            // The removal is added to the manager's lifetime disposables, so it stops firing once
            // ReleaseInstance runs.
            effectController.OnDestroyAsObservable().Subscribe(_ =>
            {
                instance.effects.Remove(effectController.GetInstanceID());
            }).AddTo(instance.LifetimeDisposables);
        }

        /// <summary>
        /// ポーズ.
        /// </summary>
        public static void Pause()
        {
            if (instance == null)
            {
                return;
            }
            foreach (var effect in instance.effects)
            {
                effect.Value.Pause = true;
            }
        }

        /// <summary>
        /// ポーズ再開.
        /// </summary>
        public static void Resume()
        {
            if (instance == null)
            {
                return;
            }
            foreach (var effect in instance.effects)
            {
                // Only controllers that are currently paused are changed. Running ones are left
                // untouched.
                if (effect.Value.Pause)
                {
                    effect.Value.Pause = false;
                }
            }
        }

        /// <summary>
        /// 停止.
        /// </summary>
        public static void Stop()
        {
            if (instance == null)
            {
                return;
            }
            foreach (var effect in instance.effects)
            {
                effect.Value.Stop();
            }
        }
    }
}
