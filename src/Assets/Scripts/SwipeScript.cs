using UnityEngine;
using UnityEngine.EventSystems;



public class SwipeScript : MonoBehaviour
{
	/// <summary>
	/// One start position and one flag serve all fingers, so a second finger's Began overwrites the
	/// first finger's.
	/// </summary>
	private Vector2 fingerStartPos = Vector2.zero;
	private float fingerStartTime = 0.0f;
	private bool isSwipe = false;
	private float minSwipeDist = 10.0f;
	private float maxSwipeTime = 0.5f;



	void Update()
	{

		if (GameManager._instance._state == gameState.levelCompleted || GameManager._instance._state == gameState.levelFailed)
			return;


		if (Input.touchCount > 0) // is anyone touching the screen?
		{
			foreach (Touch touch in Input.touches)
			{

				// A touch is skipped only when it is over UI and something is also selected.
				if (IsPointerOverGameObject(touch.fingerId))
					continue;

				 

				switch (touch.phase)
				{
					// this touch was in contact with screen this frame
					case TouchPhase.Began:
						isSwipe = true;
						fingerStartTime = Time.time;
						fingerStartPos = touch.position;
						break;
					case TouchPhase.Canceled:
						isSwipe = false;
						break;
					case TouchPhase.Moved:
						float gestureTime = Time.time - fingerStartTime;
						float gestureDist = (touch.position - fingerStartPos).magnitude;

						// A swipe fires during Moved once the finger is more than 10 px away
						// within 0.5 s. isSwipe is then cleared, so each touch gives at most one
						// swipe.
						if (gestureDist > minSwipeDist && isSwipe && gestureTime < maxSwipeTime)
						{
							Vector2 direction = touch.position - fingerStartPos;
							Vector2 swipeType = Vector2.zero;

							// When |x| equals |y|, the swipe counts as vertical.
							if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
							{
								// the swipe is horizontal:
								swipeType = Vector2.right * Mathf.Sign(direction.x);
							}
							else
							{
								// the swipe is vertical:
								swipeType = Vector2.up * Mathf.Sign(direction.y);
							}

							if (swipeType.x != 0.0f)
							{
								if (swipeType.x > 0.0f)
								{
									// A horizontal swipe has a normalized y below about 0.707, so
									// this catches swipes between 30° and 45° above horizontal.
									if (direction.normalized.y > 0.5f)
									{
										CharacterControl._instance.upAlso = true;
									}
									CharacterControl._instance.TakeInputSwipe(swipes.right);
								}
								else
								{
									if (direction.normalized.y > 0.5f)
									{
										CharacterControl._instance.upAlso = true;
									}
									CharacterControl._instance.TakeInputSwipe(swipes.left);
								}
							}

							if (swipeType.y != 0.0f)
							{
								if (swipeType.y > 0.0f)
								{
									CharacterControl._instance.TakeInputSwipe(swipes.up);
									// Vertical swipes also turn the character to face -90 or 90
									// degrees, chosen by screen half.
									if(touch.position.x < Screen.width/2)
									{
										CharacterControl._instance.transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
									}
									else
									{
										CharacterControl._instance.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));

									}

								}
								else
								{
									CharacterControl._instance.TakeInputSwipe(swipes.down);
									if (touch.position.x < Screen.width / 2)
									{

										CharacterControl._instance.transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
									}
									else
									{

										CharacterControl._instance.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));

									}
								}
							}
							isSwipe = false;
						}
						break;
					case TouchPhase.Ended:
						gestureTime = Time.time - fingerStartTime;
						gestureDist = (touch.position - fingerStartPos).magnitude;
						// An Ended touch under 10 px is a tap, with no time limit. A touch exactly
						// at the middle is neither a left nor a right tap.
						if(gestureDist < minSwipeDist)
						{
							if (touch.position.x < Screen.width / 2)
							{
								CharacterControl._instance.TakeInputSwipe(swipes.tapLeft);
							}
							else if(touch.position.x > Screen.width / 2)
							{
								CharacterControl._instance.TakeInputSwipe(swipes.tapRight);
							}
						}
						break;
				}

			}
		}
	}
	private bool IsPointerOverGameObject(int fingerId)
	{
		EventSystem eventSystem = EventSystem.current;
		return (eventSystem.IsPointerOverGameObject(fingerId) && eventSystem.currentSelectedGameObject != null);
	}
}
