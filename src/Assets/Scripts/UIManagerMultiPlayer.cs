using UnityEngine;
using UnityEngine.UI;

public class UIManagerMultiPlayer : MonoBehaviour
{
    public static UIManagerMultiPlayer _instance;
    public Slider p1;
    public Slider p2;

	public bool itisServer;
	private void OnEnable()
	{
		if(_instance==null)
		{
			_instance = this;

		}
	}
	private void OnDisable()
	{
		if (_instance != null)
		{
			_instance = null;

		}
	}
	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// p1 is always the local player's bar, so server hits drain p1 on the server and p2 on the
    /// client; each hit removes 0.1.
    /// </summary>
    public void SetHealth(bool fromServer)
    {
		if(itisServer)
		{
			if(fromServer)
				p1.value -= 0.1f;
			else
				p2.value -= 0.1f;
		}
		else
		{
			if (fromServer)
				p2.value -= 0.1f;
			else
				p1.value -= 0.1f;
		}
    }
}
