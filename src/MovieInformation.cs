using UnityEngine;

// Not written: issue 5 did not fit the size ceiling.
public class MovieInformation : MonoBehaviour
{
    public static MovieInformation Instance;

    private void Awake() => Instance = this;

    public void SetNextVideo()
    {
    }

    public void SetPreviousVideo()
    {
    }
}
