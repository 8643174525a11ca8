/*
 * When the controller raises MovieInfoGetSuccesFully, which Awake subscribes to, shows the fetched
 * movie's name and plot and plays it on umpPlayerObj_Mov.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovieInformation : MonoBehaviour
{
    public static MovieInformation Instance;

    [SerializeField] private Text MovieName, MoviePlot;

    GameController controller => GameController.Instance;

    private void Awake()
    {
        Instance = this;
        controller.MovieInfoGetSuccesFully += ShowMovie;
    }

    void ShowMovie()
    {
        AvailableChannel movie = controller.currentMovieInfo.movie_data;
        user_info user = controller.CurrentUserData.user_info;
        MovieName.text = movie.name;
        MoviePlot.text = controller.currentMovieInfo.info.plot;
        controller.umpPlayerObj_Mov.SetActive(true);
        UniversalMediaPlayer player = controller.umpPlayerObj_Mov.GetComponent<UniversalMediaPlayer>();
        // The path is base/movie/user/password/id.extension, so stream_id 42 with extension mp4
        // ends in /42.mp4. The player object is shown first so it is active when playback starts.
        player.Path = controller.CreateClientUrl() + "/movie/" + System.Uri.EscapeDataString(user.username) + "/" + System.Uri.EscapeDataString(user.password) + "/" + movie.stream_id + "." + movie.container_extension;
        player.Play();
    }

    // Not written: see the README.
    public void SetNextVideo()
    {
    }

    public void SetPreviousVideo()
    {
    }
}
