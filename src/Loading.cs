/*
 * Scene-wide singleton holding the four loading overlays, so other code reaches them through
 * Loading.Instance, as ApiLoading does to check SceneLoading.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading: SingletonMonoBehaviour<Loading>
{
    [SerializeField]
    FewLoading _fewLoading;

    [SerializeField]
    SceneLoading _sceneLoading;

    [SerializeField]
    BootLoading _bootLoading;

    [SerializeField]
    ApiLoading _apiLoading;

    public FewLoading _getFewLoading { get { return _fewLoading;} }

    public SceneLoading _getSceneLoading { get { return _sceneLoading; } }

    public BootLoading _getBootLoading { get{ return _bootLoading; } }

    public ApiLoading _getApiLoading { get { return _apiLoading; } }

}
