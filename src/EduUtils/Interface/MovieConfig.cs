namespace EduUtils.Interface
{
    /// <summary>
    /// The movie to play next and the scene to go to after it; the chapter's next action uses it.
    /// </summary>
    public class MovieConfig
    {
        public enum MovieType
        {
            NORMAL
        }

        internal static MovieConfig Next;

        internal readonly string movie;
        internal readonly string scene;

        MovieConfig(string movie, string scene)
        {
            this.movie = movie;
            this.scene = scene;
        }

        /// <param name="playerOptions">The device player's settings (flags and a MovieType); the
        /// full-screen player here plays the file as it is.</param>
        public static MovieConfig Create(string movie, string scene, params object[] playerOptions)
        {
            Next = new MovieConfig(movie, scene);
            return Next;
        }
    }
}
