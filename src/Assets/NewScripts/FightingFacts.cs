/*
 * Panel that shows a random fact and a random share reward each time it is enabled, and credits
 * that reward on request. ReleaseReward moves the panel away and shows RewardObj. ReleaseHere adds
 * ShareReward to the total score and saves it.
 */
using UnityEngine;
using UnityEngine.UI;


public class FightingFacts : MonoBehaviour 
{
	#region public Variables

	public static FightingFacts myScript;
	public Text MyFact;
	public Text RewarsText;
	public Text RewardCollectText;
	public int ShareReward;
	public GameObject RewardObj;

	#endregion

	#region Private Variables

	/// <summary>
	/// All six entries are equal, so the drawn reward is currently always 200.
	/// </summary>
	public int[] Rewards = new int[]{200,200,200,200,200,200};
	string[] Facts=new string[]{"UFC is the largets Fighting Promotion Company in the World.",
		"Ultimate Fighting Championship is the Full Form Of UFC",
		"The first Ultimate Fighting Championship event was held on November 12, 1993 at the McNichols Sports Arena in Denver, Colorado.",
		"First UFC used an eight-man tournament format, with the winner receiving $50,000.",
		"Royce Gracie won the first UFC tournament by defeating Gerard Gordeau.",
		"The Ultimate Fighter is an American reality television series and MMA competition produced by Fox Sports 1 and the UFC.",
		"The first Episode of The Ultimate Fighter Series named as, The Quest Begins ,debuted on January 17, 2005.",
		"Forrest Griffin, the winner of first season of The Ultimate Fighter, was a former Georgia police officer."};


	#endregion


	void Start () 
	{
		myScript = this;
	}
	void OnEnable ()
	{
		// The reward is drawn again on each enable, so ReleaseHere credits the value from the
		// latest enable.
		ShareReward = Rewards [Random.Range (0, Rewards.Length)];
		RewarsText.text = "Share and Get        " + ShareReward + "!";
		RewardCollectText.text = "Collect the Reward of\n" + ShareReward;
		MyFact.text = Facts [Random.Range (0, Facts.Length)];
	}

	//--------Releases Here
	public void ReleaseReward()
	{
		// The panel is moved off-screen instead of deactivated, so it stays enabled and
		// ShareReward is not redrawn.
		gameObject.transform.position = new Vector3 (10000f,10000f,10000f);
		RewardObj.gameObject.SetActive (true);
	}

	public void ReleaseHere()
	{
		StaticVariables.totalScore += ShareReward;
		// Keeps the saved total in step with StaticVariables.totalScore.
		PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(),StaticVariables.totalScore);
	}
	void Update () 
	{
	}
}
