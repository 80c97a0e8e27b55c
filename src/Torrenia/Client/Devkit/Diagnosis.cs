/*
 * Sets up debug-only diagnostics: an FPS display, an SRDiagnosis panel and logging of every
 * exception reported through Unity's log. ApplicationLogCallback turns
 * Application.logMessageReceived into an observable stream. Diagnosis subscribes to that stream
 * for exceptions and instantiates both overlays, routing their canvases to a dedicated camera.
 * Only the first Diagnosis in a debug build stays alive and survives scene loads; any later one
 * destroys every other Diagnosis, itself included, and returns.
 */
using System;
using System.Collections;
using Extensions;
using UniRx;
using UnityEngine;

namespace Torrenia.Client.Devkit
{
    public class UnityGlobalLog
    {
        public string Condition { get; private set; }
        public string StackTrace { get; private set; }
        public LogType LogType { get; private set; }

        public UnityGlobalLog(string condition, string stackTrace, LogType logType)
        {
            Condition = condition;
            StackTrace = stackTrace;
            LogType = logType;
        }
    }

    /// <summary>
    /// The static constructor runs on first use of the class, normally the first read of Listener,
    /// so messages logged before then are never published. The Subject keeps no history, so a
    /// subscriber only sees messages logged after it subscribed.
    /// </summary>
    public static class ApplicationLogCallback
    {
        private static readonly Subject<UnityGlobalLog> publisher = new Subject<UnityGlobalLog>();
        public static IObservable<UnityGlobalLog> Listener => publisher.AsObservable();

        static ApplicationLogCallback()
        {
            RegisterLogCallback();
        }

        private static Application.LogCallback callback;
        private static void RegisterLogCallback()
        {
            // The delegate is kept in a field, so the stored instance is the one added to
            // logMessageReceived.
            if (callback == null)
            {
                callback = (condition, stackTrace, type) => publisher.OnNext(new UnityGlobalLog(condition, stackTrace, type));
            }

            Application.logMessageReceived += callback;
        }
    }

    public class Diagnosis : MonoBehaviour
    {
        [SerializeField] private GameObject fpsStatsPrefab;
        [SerializeField] private GameObject diagnosisPrefab;
        [SerializeField] private Camera diagnosisCamera;

        private static Diagnosis instance = null;

        public FpsStats FpsStats { get; private set; }
        public SRDiagnosis SRDiagnosis { get; private set; }

        private void Start()
        {
            // A Diagnosis already exists, so every other Diagnosis, this one included, is
            // destroyed.
            if (instance != null)
            {
                DeleteInHierarchy(instance);
                return;
            }

            if (Debug.isDebugBuild)
            {
                instance = this;

                // DontDestroyOnLoad runs only after Initialize completes, which is after the
                // end-of-frame wait that follows creating both overlays.
                Observable.FromCoroutine(Initialize)
                    .Subscribe(_ =>
                    {
                        DontDestroyOnLoad(instance);
                        Debug.Log("Diagnosis start.");
                    })
                    .AddTo(this);
            }

            // In release builds this line is still reached, so the diagnostics camera is switched
            // off.
            UnityUtility.SetActive(diagnosisCamera.gameObject, Debug.isDebugBuild);
        }

        IEnumerator Initialize()
        {
            if (Debug.isDebugBuild)
            {
                RegisterExceptionCallback();

                CreateFpsDrawer();

                CreateSRDiagnosis();
                yield return new WaitForEndOfFrame();
            }
        }

        private void RegisterExceptionCallback()
        {
            ApplicationLogCallback.Listener.Where(x => x.LogType == LogType.Exception)
                .Subscribe(x => Debug.LogError($"EXCEPTION: {x.Condition}\n{x.StackTrace}"))
                .AddTo(this);
        }

        private void CreateFpsDrawer()
        {
            // On the first call the property is still null, so every FpsStats in the scene is
            // destroyed before a new one is made.
            DeleteInHierarchy(FpsStats);

            FpsStats = gameObject.Instantiate<FpsStats>(fpsStatsPrefab, true);
            FpsStats.Initialize();
            ApplyCamera(FpsStats.gameObject, diagnosisCamera);
        }

        private void CreateSRDiagnosis()
        {
            DeleteInHierarchy(SRDiagnosis);

            SRDiagnosis = gameObject.Instantiate<SRDiagnosis>(diagnosisPrefab, true);
            SRDiagnosis.Initialize();
            ApplyCamera(SRDiagnosis.gameObject, diagnosisCamera);
        }

        private static void DeleteInHierarchy<T>(T current) where T : Component
        {
            var instances = UnityUtility.FindObjectsOfType<T>();

            foreach (var instance in instances)
            {
                if (current == instance) continue;

                Destroy(instance.gameObject);
            }
        }

        private void ApplyCamera(GameObject rootObject, Camera camera)
        {
            var canvases = rootObject.GetChildObject<Canvas>();

            foreach (var canvas in canvases)
            {
                var currentCamera = canvas.worldCamera;

                // This uses Unity layer bits; a canvas on layer 5 gives 1 << 5 = 32. The camera
                // takes over only canvases whose layer is in its culling mask.
                var layerBit = 1 << canvas.gameObject.layer;
                if ((layerBit & camera.cullingMask) != 0)
                {
                    canvas.worldCamera = camera;
                    canvas.renderMode = RenderMode.ScreenSpaceCamera;
                }

                // Warns only for canvases that had no camera before this call and now have one,
                // when planeDistance lies outside that camera's near and far clip planes.
                if (currentCamera == null && canvas.worldCamera != null)
                {
                    var distance = canvas.planeDistance;

                    if (distance < canvas.worldCamera.nearClipPlane ||
                        canvas.worldCamera.farClipPlane < distance)
                    {
                        Debug.LogWarning("Out of Range Canvas PanelDistance.");
                    }
                }
            }
        }
    }
}
