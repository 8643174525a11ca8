using UnityEngine;

// Not written (issue 5): see the README.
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
