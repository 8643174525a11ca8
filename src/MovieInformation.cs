using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MovieInformation : MonoBehaviour
{
    public static MovieInformation Instance;

    [SerializeField] private Text MovieName, MoviePlot;

    private void Awake()
    {
        Instance = this;
        GameController.Instance.MovieInfoGetSuccesFully += ShowMovie;
    }

    void ShowMovie()
    {
        AvailableChannel movie = GameController.Instance.currentMovieInfo.movie_data;
        MovieName.text = movie.name;
        MoviePlot.text = GameController.Instance.currentMovieInfo.info.plot;
        GameController.Instance.MovieIndex = CategoryMovies().FindIndex(m => m.stream_id == movie.stream_id);
        Play("movie", movie.stream_id + "." + movie.container_extension);
    }

    // Plays <server>/<kind>/<username>/<password>/<file> on the movie player.
    public void Play(string kind, string file)
    {
        user_info user = GameController.Instance.CurrentUserData.user_info;
        GameController.Instance.umpPlayerObj_Mov.SetActive(true);
        UniversalMediaPlayer player = GameController.Instance.umpPlayerObj_Mov.GetComponent<UniversalMediaPlayer>();
        player.Path = GameController.Instance.CreateClientUrl() + "/" + kind + "/" + user.username + "/" + user.password + "/" + file;
        player.Play();
    }

    List<AvailableChannel> CategoryMovies() => GameController.Instance.CurrentUserChannels.available_channele_Movie.FindAll(m => m.category_id == GameController.Instance.CurrentCategories.category_id);

    public void SetNextVideo() => PlayMovieAt(GameController.Instance.MovieIndex + 1);

    public void SetPreviousVideo() => PlayMovieAt(GameController.Instance.MovieIndex - 1);

    void PlayMovieAt(int index)
    {
        List<AvailableChannel> movies = CategoryMovies();
        if (index >= 0 && index < movies.Count)
        {
            GameController.Instance.CallMovieInfo(movies[index].stream_id.ToString());
        }
    }
}
