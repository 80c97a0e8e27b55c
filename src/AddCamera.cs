using UnityEngine;

public class AddCamera : MonoBehaviour
{
    [SerializeField] private Canvas _canvas;
    
    // Start is called before the first frame update
    void Start()
    {
        _canvas.worldCamera = SingletonMonoBehaviour<SceneManager>.Instance.gameObject.GetComponentInChildren<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
