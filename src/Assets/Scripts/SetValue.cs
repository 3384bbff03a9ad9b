using UnityEngine;

public class SetValue : MonoBehaviour
{
	public GameObject TargetObj;
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Writes Value as local X and keeps Y and Z; TargetObj must be assigned.
	/// </summary>
	public void SetValueTo(float Value)
	{
		TargetObj.transform.localPosition = new Vector3(Value, TargetObj.transform.localPosition.y,
			TargetObj.transform.localPosition.z);
	}
}
