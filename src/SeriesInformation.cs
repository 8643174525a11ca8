/*
 * Makes the last awakened instance reachable through the static Instance field.
 */
using UnityEngine;

// Not written: see the README.
public class SeriesInformation : MonoBehaviour
{
    public static SeriesInformation Instance;

    private void Awake() => Instance = this;

    public void SetVideo()
    {
    }

    public void SetNextVideo()
    {
    }

    public void SetPreviousVideo()
    {
    }
}
