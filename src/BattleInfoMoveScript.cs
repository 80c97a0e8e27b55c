/*
 * Slides the object 300 units left over about one second once startMove is called, interpolating x
 * each frame while y and z stay put.
 */
using UnityEngine;

public class BattleInfoMoveScript : MonoBehaviour
{
	private bool _isMove;
	private float _moveNum; //移動
	private float _posX;	//移動前の位置
	private float _currentPosX;	//移動後の位置

	void Update()
	{
		if(_isMove)
		{
			_moveNum += Time.deltaTime;

			// Mathf.Lerp clamps values past 1, so the last frame lands exactly on the target.
			if(_moveNum >= 1.0f)
			{
				_isMove = false;
			}

			gameObject.transform.localPosition =
										new Vector3(Mathf.Lerp(_posX , _currentPosX,_moveNum)
																				,gameObject.transform.localPosition.y
																				,gameObject.transform.localPosition.z);
		}
	}

	public void startMove()
	{
		//自分自身を左に300持ってくる
		_isMove = true;
		_moveNum = 0;
		_posX = gameObject.transform.localPosition.x;
		_currentPosX = gameObject.transform.localPosition.x - 300.0f;	//暫定的に300固定
	}
}
