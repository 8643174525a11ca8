using UnityEngine;

// Not written (issue 5): see the README.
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
