/*
 * Data classes read from the panel's JSON answers and from saved files. JsonUtility matches public
 * fields to JSON keys by name, so renaming a field stops that key from being read.
 */
using System.Collections.Generic;

public class USERDATA
{
    public user_info user_info;
    public server_info server_info;
}

public class user_info
{
    /// <summary>
    /// auth 0 marks rejected credentials; exp_date holds Unix seconds as text, which
    /// UIController.SetExpDate parses.
    /// </summary>
    public string username, password, nickName, message, status, exp_date;
    public int auth;
}

public class server_info
{
    public string url, port, server_protocol, time_now;
}

public class Categories
{
    public string category_id, category_name;
}

public class AvailableChannel
{
    public string name, category_id, container_extension;
    public int stream_id;
}

public class AvailableChannel_Stream
{
    public string name, category_id;
    public int series_id;
}

public class Episode
{
}

public class Movie_INFO
{
    public MovieDetails info;
    public AvailableChannel movie_data;
}

public class MovieDetails
{
    public string plot;
}

public class ServerAPIDATA
{
    public string username;
    /// <summary>
    /// The lists start empty, so a new ServerAPIDATA never holds null lists.
    /// </summary>
    public List<Categories> categories_LiveStream = new(), categories_Movie = new(), categories_Series = new(), categories_Seasons = new();
    public List<AvailableChannel> available_channele_LiveStream = new(), available_channele_Movie = new();
    public List<AvailableChannel_Stream> available_channels_SeriesStream = new();
    public List<Episode> available_episodes = new();
}

public class JsonList<T>
{
    /// <summary>
    /// Wraps a list so that a JSON array can be read or written as an object.
    /// </summary>
    public List<T> items = new();
}

public class FAVDATA
{
}

public enum TypeOfChannels
{
    LiveStream,
    Movies,
    Series
}
