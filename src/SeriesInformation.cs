using UnityEngine;

public class SeriesInformation : MonoBehaviour
{
    public static SeriesInformation Instance;

    GameController controller => GameController.Instance;

    private void Awake() => Instance = this;

    public void SetVideo()
    {
        controller.currentEpisodes = controller.CurrentUserChannels.available_episodes[controller.EpisodeIndex];
        MovieInformation.Instance.Play("series", controller.currentEpisodes.id + "." + controller.currentEpisodes.container_extension);
    }

    public void SetNextVideo() => PlayEpisodeAt(controller.EpisodeIndex + 1);

    public void SetPreviousVideo() => PlayEpisodeAt(controller.EpisodeIndex - 1);

    void PlayEpisodeAt(int index)
    {
        if (index >= 0 && index < controller.CurrentUserChannels.available_episodes.Count)
        {
            controller.EpisodeIndex = index;
            SetVideo();
        }
    }
}
