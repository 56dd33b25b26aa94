/*
 * Keeps this object across scene loads and starts the Tapstream SDK in Start, except in Amazon
 * builds.
 */
using System;
using UnityEngine;

public class TapStreamManager : MonoBehaviour
{
    private void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
    }

    private void Start()
    {
        if (!Constants.isAmazonBuild)
        {
            Tapstream.Config config = new Tapstream.Config();
            Tapstream.Create("Brilaro", "TAPSTREAM_SDK_SECRET_PLACEHOLDER", config);
        }
    }
}
