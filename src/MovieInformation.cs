using System.Collections.Generic;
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
        MovieName.text = movie.name;
        MoviePlot.text = controller.currentMovieInfo.info.plot;
        controller.MovieIndex = CategoryMovies().FindIndex(m => m.stream_id == movie.stream_id);
        Play("movie", movie.stream_id + "." + movie.container_extension);
    }

    public void Play(string kind, string file)
    {
        user_info user = controller.CurrentUserData.user_info;
        controller.umpPlayerObj_Mov.SetActive(true);
        UniversalMediaPlayer player = controller.umpPlayerObj_Mov.GetComponent<UniversalMediaPlayer>();
        player.Path = controller.CreateClientUrl() + "/" + kind + "/" + user.username + "/" + user.password + "/" + file;
        player.Play();
    }

    List<AvailableChannel> CategoryMovies() => controller.CurrentUserChannels.available_channele_Movie.FindAll(m => m.category_id == controller.CurrentCategories.category_id);

    public void SetNextVideo() => PlayMovieAt(controller.MovieIndex + 1);

    public void SetPreviousVideo() => PlayMovieAt(controller.MovieIndex - 1);

    void PlayMovieAt(int index)
    {
        if (index >= 0 && index < CategoryMovies().Count)
        {
            controller.CallMovieInfo(CategoryMovies()[index].stream_id.ToString());
        }
    }
}
