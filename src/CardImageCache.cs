using UnityEngine;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class CardImageCache : MonoBehaviour {
  #region Serialize field
  #endregion
  
  #region Private variable
  #endregion
  
  // Use this for initialization
  void Start () 
  {
  }
  
  // Update is called once per frame
  void Update () 
  {
  }
}
