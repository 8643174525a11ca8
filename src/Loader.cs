/*
 * Shows and hides a shared loading overlay through the static Instance, either at once or after a
 * delay run as a coroutine on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Loader : MonoBehaviour
{

    public static Loader Instance;

    [SerializeField]
    private GameObject LoaderObj;

    private void Awake()
    {
        Instance = this;
    }

    public void LoaderActivation()
    {
        LoaderObj.SetActive(true);
    }

    public void Loaderdeactivation()
    {
        LoaderObj.SetActive(false);
    }

    public void Loaderdeactivation(float delayTime)
    {
        
        StartCoroutine(LoaderDeactivation(delayTime));
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a timeScale of 0 keeps the overlay up.
    /// </summary>
    IEnumerator LoaderDeactivation(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        LoaderObj.SetActive(false);
    }

}
