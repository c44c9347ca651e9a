using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdsTimer : MonoBehaviour
{
    public bool loop = true;
    public float delay = 45;

    // Use this for initialization
    void Start()
    {
        // Started by name so StopCoroutine("Looper") can end it.
        StartCoroutine("Looper");
    }

    // Do the looping.
    IEnumerator Looper()
    {
        while (true)
        {
            // The first request comes only after one full delay, by default 45 seconds.
            yield return new WaitForSeconds(delay);

            // Each tick is only a request; AdmobManager decides by count and time whether to
            // display.
            AdmobManager.instance.ShowRequetedInterstita();

            if (!loop)
                yield break;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
