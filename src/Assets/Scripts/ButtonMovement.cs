/*
 * Slides a UI element in each time it is enabled. OnEnable moves its anchored position by half the
 * screen along the axes that are switched on, then starts an iTween local move to a target chosen
 * from the pivot.
 */
using UnityEngine;

public class ButtonMovement : MonoBehaviour {
	
	public bool xDir;
	public bool fromLeft;
	public bool yDir;
	public bool fromTop;
	public bool alphaTexture;
	public float delay;
	public float time;
	public iTween.EaseType _easeType;

	float AddVal,xval,yval;
	RectTransform _thisRECT;
	
	void OnEnable () {
		_thisRECT = transform.GetComponent<RectTransform>();
		Vector2 _tempos = _thisRECT.anchoredPosition;
		if (xDir)
		{
			if (fromLeft)
            {
				// Screen.width / 2 is integer division, so a 1081-pixel-wide screen shifts the
				// element by 540.
				_tempos.x -= Screen.width / 2;
			}
			else
			{
				_tempos.x += Screen.width / 2;
			}
		}
		if (yDir)
		{
			if (fromTop)
			{
				_tempos.y -= Screen.height / 2;
				
			}
			else
			{
				_tempos.y += Screen.height / 2;
			}
		}
		_thisRECT.anchoredPosition = _tempos;

		Vector2 _pivot = _thisRECT.pivot;
		// When the pivot is exactly 1, the target is half the screen size. Otherwise the target is
		// the anchored coordinate read back after the shift above.
		if(_pivot.x == 1.0f)
		{
			xval = Screen.width / 2;
		}
		else
		{
			xval = _thisRECT.anchoredPosition.x;
		}
		if(_pivot.y == 1.0f)
		{
			yval = (Screen.height / 2);
		}
		else
		{
			yval = _thisRECT.anchoredPosition.y;
		}

		iTween.MoveTo(this.gameObject, iTween.Hash("x", xval, "y", yval, "easetype", _easeType, "delay", delay, "time", time, "islocal", true));
	}
	
	void Start () {
	}

	void Update()
	{
	}
}
