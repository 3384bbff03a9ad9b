using UnityEngine;

public class NewSwipeScript : MonoBehaviour
{
	#region Public Members
	public float MinswipesLength = 5f;
	#endregion
	#region Private Members

	Vector2 _firstPressPos;
	Vector2 _secondPressPos;
	Vector2 _currentswipes;

	public static swipes swipesDirection;
	#endregion
	void Update()
	{
		Detectswipes();
	}
	public void Detectswipes()
	{
		if (GameManager._instance._state == gameState.levelCompleted || GameManager._instance._state == gameState.levelFailed)
			return;
		if (!GameManager.usecontrol)
			return;
		if (Input.touches.Length > 0)
		{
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

				//create the swipes vector (direction)
				_currentswipes = new Vector2(_secondPressPos.x - _firstPressPos.x, _secondPressPos.y - _firstPressPos.y);

				if (_currentswipes.magnitude < MinswipesLength)
				{
					if (t.position.x > Screen.width / 2)
						swipesDirection = swipes.tapRight;
					else
						swipesDirection = swipes.tapLeft;
					CharacterControl._instance.TakeInputSwipe(swipesDirection);

					return;
				}


				//normalize the 2d vector
				_currentswipes.Normalize();

				//swipe upwards
				if (Vector2.Dot(_currentswipes, GetCardinalDirections.Up) > 0.5f)
				{
					if(_currentswipes.x > 0.5)
					{
						CharacterControl._instance.upAlso = true;
						swipesDirection = swipes.right;
					}
					else if(_currentswipes.x < -0.5)
					{
						CharacterControl._instance.upAlso = true;
						swipesDirection = swipes.left;
					}
					else
					{
						swipesDirection = swipes.up;
					}
					CharacterControl._instance.TakeInputSwipe(swipesDirection);

				}
				//swipe down
				else if (Vector2.Dot(_currentswipes, GetCardinalDirections.Down) > 0.25f)
				{
					swipesDirection = swipes.down;
					CharacterControl._instance.TakeInputSwipe(swipesDirection);
				}
				//swipe left
				else if (Vector2.Dot(_currentswipes, GetCardinalDirections.Left) > 0.25f)
				{
					swipesDirection = swipes.left;
					CharacterControl._instance.TakeInputSwipe(swipesDirection);
				}
				//swipe right
				else if (Vector2.Dot(_currentswipes, GetCardinalDirections.Right) > 0.25f)
				{
					swipesDirection = swipes.right;
					CharacterControl._instance.TakeInputSwipe(swipesDirection);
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
