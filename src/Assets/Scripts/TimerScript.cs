using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour
{
    public static TimerScript myScript;
    public float TimerTimeInSec;
    int min;
    int sec;
    public Text Text_Time;

    private void Awake()
    {
        myScript = this;
        DontDestroyOnLoad(this);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        TimerTimeInSec += Time.deltaTime;

        min = Mathf.CeilToInt(TimerTimeInSec) / 60; //Divide by 60 to get the minutes.
        sec = Mathf.CeilToInt(TimerTimeInSec) % 60; //Use the euclidean division for the seconds.
        Text_Time.text = min + ":" + sec.ToString("00");
    }


}
