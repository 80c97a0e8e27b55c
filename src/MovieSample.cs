/*
 * Registers click listeners on three serialized buttons at start, sending them to the play, pause
 * and stop handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Movie sample.
/// </summary>
public class MovieSample : MonoBehaviour {

    /// <summary>
    /// The play.
    /// </summary>
    [SerializeField]
    Button _play;

    /// <summary>
    /// The stop.
    /// </summary>
    [SerializeField]
    Button _stop;

    /// <summary>
    /// The pause.
    /// </summary>
    [SerializeField]
    Button _pause;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {

        //クリック時の処理を追加
        _play.onClick.AddListener(PlayMovie);
        _pause.onClick.AddListener(pause);
        _stop.onClick.AddListener(stop);

	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	
	}

    /// <summary>
    /// Plaies the movie.
    /// </summary>
    public void PlayMovie()
    {

        // GetComponent gives null when the component is absent, and Unity's bool conversion also
        // treats a destroyed component as false.
        RawImage image = gameObject.GetComponent<RawImage>();


        if (image)
        {
        }

    }

    /// <summary>
    /// Plaies the movie.
    /// </summary>
    void play()
    {
    }


    /// <summary>
    /// Pause this instance.
    /// </summary>
    void pause()
    {
    }

    /// <summary>
    /// Stop this instance.
    /// </summary>
    void stop()
    {
    }

    /// <summary>
    /// Wait the specified duration.
    /// </summary>
    /// <param name="duration">Duration.</param>
    IEnumerator wait(float duration)
    {

        // WaitForSeconds counts scaled game time, so the delay stretches or shrinks with
        // Time.timeScale.
        yield return new WaitForSeconds(duration);

        Lg.d("終わりました。");


    }

}
