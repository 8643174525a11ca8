using UnityEngine;

public class SeriesInformation : MonoBehaviour
{
    public static SeriesInformation Instance;

    private void Awake() => Instance = this;

    public void SetVideo()
    {
        GameController controller = GameController.Instance;
        controller.currentEpisodes = controller.CurrentUserChannels.available_episodes[controller.EpisodeIndex];
        MovieInformation.Instance.Play("series", controller.currentEpisodes.id + "." + controller.currentEpisodes.container_extension);
    }

    public void SetNextVideo() => PlayEpisodeAt(GameController.Instance.EpisodeIndex + 1);

    public void SetPreviousVideo() => PlayEpisodeAt(GameController.Instance.EpisodeIndex - 1);

    void PlayEpisodeAt(int index)
    {
        if (index >= 0 && index < GameController.Instance.CurrentUserChannels.available_episodes.Count)
        {
            GameController.Instance.EpisodeIndex = index;
            SetVideo();
        }
    }
}
