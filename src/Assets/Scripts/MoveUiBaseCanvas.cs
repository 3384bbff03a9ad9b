/*
 * Slides, fades, radially fills or scales a UI element into view and back out. Start records the
 * element's laid-out position and works out an entry target from its pivot and the root canvas
 * size. It then pushes the element away by addValue, or zeroes its alpha, fill or scale. Call
 * tweens it in with iTween using the forward timing, and Reverse tweens it back out with the rev
 * timing and easing. Call runs at once when directPlay is set, and the C and R keys trigger Call
 * and Reverse at any time.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveUiBaseCanvas : MonoBehaviour {

	/// <summary>
	/// Distance in canvas units the element is pushed off before entering; Start negates it for
	/// right and up so that Reverse can always subtract it from the entry target.
	/// </summary>
	public float addValue=400;
	public EffectType effect;
	public bool directPlay;
	public float time,revTime;
	public float delay,revdelay;
	float _valX,_valY,_colorValue;
	float _revValX,_revValY;
	public iTween.EaseType effectType,revEffectType;
	public iTween.LoopType loopType;
	bool xDir,yDir;
	bool leftAnchor,rightAnchor,upAnchor,downAnchor;
	RectTransform _thisTrans;
	float parentHeight,parentWidth;
	RectTransform _parent;
	Vector3 temp;

	void Awake()
	{
		// The root's RectTransform supplies the canvas size used in Start; Awake runs before any
		// Start, so it is set by then.
		_parent = transform.root.GetComponent<RectTransform> ();
	}
	void Start () {
		if (effect == EffectType.alphaFade || effect==EffectType.clockRadius) {
			_img = GetComponent<Image> ();
		}
		_thisTrans = gameObject.GetComponent<RectTransform> ();

        parentHeight = _parent.rect.height;
        parentWidth = _parent.rect.width;
        // A zero width or height falls back to 1280 or 800, so the half-size offsets below are
        // never zero.
        parentWidth = parentWidth == 0 ? 1280 : parentWidth;
        parentHeight = parentHeight == 0 ? 800 : parentHeight;
        Debug.Log(parentWidth);
        // A zero forward duration becomes one second; revTime gets no such default.
        time = time == 0 ? 1 : time;
		if (effect == EffectType.left || effect == EffectType.right)
        {
			xDir = true;
        }
        else
        {
			xDir = false;
        }
		if (effect == EffectType.up || effect == EffectType.down)
        {
			yDir = true;
        }
        else
        {
			yDir = false;
			
        }
		temp = _thisTrans.anchoredPosition;
		// Only an exact pivot of 0 or 1 sets an anchor flag; a pivot such as 0.5 leaves both flags
		// false, so the matching target keeps its default of 0.
		if (_thisTrans.pivot.x==1)
        {
			rightAnchor = true;
			leftAnchor = false;
        }
		if (_thisTrans.pivot.x == 0)
        {
			rightAnchor = false;
			leftAnchor = true;
        }
		if (_thisTrans.pivot.y==0)
        {
			downAnchor = true;
			upAnchor = false;
        }
		if (_thisTrans.pivot.y==1)
        {
			downAnchor = false;
			upAnchor = true;
        }
		if (leftAnchor) {
			// Example: width 1280 and x 100 give _valX = 100 - 640 = -540.
			_valX = temp.x-(parentWidth/2);
			_revValX = temp.x+(parentWidth/2);

        }
		if(rightAnchor)
        {
			_valX = (parentWidth/2)- temp.x;
			_revValX = (parentWidth/2)+ temp.x;
        }
		if (downAnchor) {
			_valY = temp.y - (parentHeight/2);
			_revValY = temp.y + (parentHeight/2);
		}
		if (upAnchor) {
			_valY = temp.y + (parentHeight/2);
			_revValY = temp.y - (parentHeight/2);
		}
		// A slide starts displaced from its laid-out spot so that Call can bring it in; for
		// example, left with addValue 400 moves x from 100 to -300.
		if (effect == EffectType.left) {
			temp.x = temp.x - addValue; 
		}
		if (effect == EffectType.right) {
			temp.x = temp.x + addValue; 
			// Flipping the sign makes Reverse's target (_valX - addValue) fall on the same side
			// the element entered from.
			addValue = -addValue;
		}
		if (effect == EffectType.up) {
			temp.y = temp.y + addValue; 
			addValue = -addValue;
		}
		if (effect == EffectType.down) {
			temp.y = temp.y - addValue;
		}
		if (effect == EffectType.alphaFade) {
			_img.color = new Color (1, 1, 1, 0);
		}
		if (effect == EffectType.clockRadius) {
			_img.fillAmount = 0.0f;
		}
        if (effect == EffectType.scale)
        {
            _thisTrans.localScale = Vector3.zero;
        }
        _thisTrans.anchoredPosition = temp; 
		if (directPlay) {
			Call();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.R)) {
			Reverse ();
		}
		if (Input.GetKeyDown (KeyCode.C)) {
			Call ();
		}
	}
	public void Call()
    {
		if (xDir) {
			// Tweens the local x to the pivot-derived target with the forward time, ease, delay
			// and loop settings.
			iTween.MoveTo (gameObject, iTween.Hash ("x", _valX, "looptype", loopType, "time", time, "easeType", effectType, "delay", delay,"islocal",true));
		}
		if (yDir) {
			iTween.MoveTo (gameObject, iTween.Hash ("y", _valY, "looptype", loopType, "time", time, "easeType", effectType, "delay", delay,"islocal",true));
		}
		if (effect == EffectType.alphaFade || effect==EffectType.clockRadius) {
			// Drives a value from 0 to 1; iTween calls ChangeVal by name on each update, so
			// renaming that method stops the fade and fill effects.
			iTween.ValueTo (gameObject, iTween.Hash ("from", 0,"to",1, "looptype", loopType, "time", time, "easeType", effectType, "delay", delay,"onupdate","ChangeVal"));
		}
        if (effect == EffectType.scale)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", time, "easetype", effectType, "delay", delay));
        }

    }
	void ChangeVal(float newVal)
    {
		if (effect == EffectType.alphaFade) {
			_img.color = new Color (1,1,1,newVal);
		}
		if (effect == EffectType.clockRadius) {
			_img.fillAmount = newVal;
		}
    }
	Image _img;
	public void Reverse()
    {
		if (xDir) {
			// The exit target is the entry coordinate shifted by addValue, back toward the side
			// the slide came in from.
			iTween.MoveTo (gameObject, iTween.Hash ("x", (_valX - addValue), "looptype", loopType, "time", revTime, "easeType", revEffectType, "delay", revdelay,"islocal",true));
		}
		if (yDir) {
			iTween.MoveTo (gameObject, iTween.Hash ("y", (_valY - addValue), "looptype", loopType, "time", revTime, "easeType", revEffectType, "delay", revdelay,"islocal",true));
		}
		if (effect == EffectType.alphaFade || effect==EffectType.clockRadius) {
			iTween.ValueTo (gameObject, iTween.Hash ("from", 1,"to",0, "looptype", loopType, "time", revTime, "easeType", revEffectType, "delay", revdelay,"onupdate","ChangeVal"));
		}
        if (effect == EffectType.scale)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", revTime, "easetype", revEffectType, "delay", revdelay));
        }
    }
	public enum EffectType
    {
		left,right,up,down,alphaFade,directPlay,scale,clockRadius
    }
}
