// Stand-in for the ad service (not rebuilt): there is no ad network here, so no ad is ever ready.
using UnityEngine;

public class AdsUnityController : MonoBehaviour
{
    public static AdsUnityController instance;

    void Awake()
    {
        instance = this;
    }

    public void AdCheck()
    {
        Debug.Log("ads: no ad ready (no ad network here)");
    }
}
