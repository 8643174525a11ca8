// Stand-in for the Universal Media Player asset, with no renderer: Play prints what it plays.
using UnityEngine;

public class UniversalMediaPlayer : MonoBehaviour
{
    public string Path;

    public void Play()
    {
        Engine.Print(this, "playing " + Path);
    }
}
