/*
 * Steps a loading icon's animation backward through eight rotation states on each changeRotation
 * call.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class LoadingAnimation : MonoBehaviour
{
    Animator _animator;

    private void Start()
    {
        _animator = gameObject.GetComponent<Animator>();
    }

    public void changeRotation()
    {
        int rotation = _animator.GetInteger("RotationNo");
        rotation -= 1;
        // RotationNo counts down and wraps from below 1 to 8. So 1 jumps to state
        // RotationAnimation08, and 5 goes to RotationAnimation04.
        if (rotation < 1)
        {
            rotation = 8;
        }
        _animator.SetInteger("RotationNo", rotation);

        _animator.CrossFade("RotationAnimation" + rotation.ToString().PadLeft(2,'0'), 0);
    }
}
