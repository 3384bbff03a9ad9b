using UnityEngine;

public class NewSwipeScript : MonoBehaviour
{
	#region Public Members
	public float MinswipesLength = 5f;
	#endregion
	#region Private Members

	Vector2 _firstPressPos;
	Vector2 _secondPressPos;
	Vector2 _currentSwipe;

	/// <summary>
	/// Static, so it holds the last direction from any instance.
	/// </summary>
	public static swipes swipeDirection;
	#endregion
	void Update()
	{
		Detectswipes();
	}
	public void Detectswipes()
	{
		// No input is taken once the level is completed or failed, or while usecontrol is off.
		if (GameManager._instance._state == gameState.levelCompleted || GameManager._instance._state == gameState.levelFailed)
			return;
		if (!GameManager.usecontrol)
			return;
		if (Input.touches.Length > 0)
		{
			// Only the first touch is read.
			Touch t = Input.GetTouch(0);
			if (t.phase == TouchPhase.Began)
			{
				//we step with a new event, save the start position
				_firstPressPos = new Vector2(t.position.x, t.position.y);
			}

			if (t.phase == TouchPhase.Ended)
			{
				//wesave the end position
				_secondPressPos = new Vector2(t.position.x, t.position.y);

				//create the swipe vector (direction)
				_currentSwipe = new Vector2(_secondPressPos.x - _firstPressPos.x, _secondPressPos.y - _firstPressPos.y);

				// A move shorter than MinswipesLength pixels counts as a tap. The side is picked
				// by screen half, and the exact middle counts as left.
				if (_currentSwipe.magnitude < MinswipesLength)
				{
					if (t.position.x > Screen.width / 2)
						swipeDirection = swipes.tapRight;
					else
						swipeDirection = swipes.tapLeft;
					CharacterControl._instance.TakeInputSwipe(swipeDirection);

					return;
				}


				//normalize the 2d vector
				_currentSwipe.Normalize();

				//swipe upwards
				if (Vector2.Dot(_currentSwipe, GetCardinalDirections.Up) > 0.5f)
				{
					// Up (dot > 0.5, within 60° of up) is tested first. A tilt past ±0.5 in x is
					// reported as left or right, with upAlso set.
					if(_currentSwipe.x > 0.5)
					{
						CharacterControl._instance.upAlso = true;
						swipeDirection = swipes.right;
					}
					else if(_currentSwipe.x < -0.5)
					{
						CharacterControl._instance.upAlso = true;
						swipeDirection = swipes.left;
					}
					else
					{
						swipeDirection = swipes.up;
					}
					CharacterControl._instance.TakeInputSwipe(swipeDirection);

				}
				//swipe down
				else if (Vector2.Dot(_currentSwipe, GetCardinalDirections.Down) > 0.25f)
				{
					// Down, left and right use a looser 0.25 (about 75°), so the order of these
					// tests decides overlapping cases.
					swipeDirection = swipes.down;
					CharacterControl._instance.TakeInputSwipe(swipeDirection);
				}
				//swipe left
				else if (Vector2.Dot(_currentSwipe, GetCardinalDirections.Left) > 0.25f)
				{
					swipeDirection = swipes.left;
					CharacterControl._instance.TakeInputSwipe(swipeDirection);
				}
				//swipe right
				else if (Vector2.Dot(_currentSwipe, GetCardinalDirections.Right) > 0.25f)
				{
					swipeDirection = swipes.right;
					CharacterControl._instance.TakeInputSwipe(swipeDirection);
				}

			}
		}
	}

	private class GetCardinalDirections
	{
		public static readonly Vector2 Up = new Vector2(0, 1);
		public static readonly Vector2 Down = new Vector2(0, -1);
		public static readonly Vector2 Right = new Vector2(1, 0);
		public static readonly Vector2 Left = new Vector2(-1, 0);
		public static readonly Vector2 UpRight = new Vector2(1, 1);
		public static readonly Vector2 UpLeft = new Vector2(-1, 1);
		public static readonly Vector2 DownRight = new Vector2(1, -1);
		public static readonly Vector2 DownLeft = new Vector2(-1, -1);
	}

}
