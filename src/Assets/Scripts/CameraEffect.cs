/*
 * Holds the camera's target object and a static _instance that other scripts can reach while it is
 * enabled.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour
{
    public static CameraEffect _instance;
    public GameObject target;

    void OnEnable()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    void OnDisable()
    {
        if (_instance != null)
        {
            _instance = null;
        }
    }
}
