using UnityEngine;

public class ScoreParticle : MonoBehaviour
{
	/// <summary>
	/// Static, so set it before spawning; each instance reads it once in Start.
	/// </summary>
	public static int val;
	TextMesh text;
	Color _color;
	void Start()
	{
		text = GetComponent<TextMesh>();
		_color = text.color;
		text.text ="+" + val.ToString();
		iTween.MoveAdd(gameObject, iTween.Hash("y", 1, "easetype", iTween.EaseType.linear, "time", 1));
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "onupdate", "updateVal", "time", 0.8));
	}

	void updateVal(float val)
	{
		text.color = new Color(_color.r, _color.g, _color.b, val);
		// The particle is destroyed only when the fade reaches exactly 0.
		if (val == 0)
			Destroy(gameObject);
	}
}
