using EduUtils.Interface.Navigation;
using UnityEngine;

namespace EduUtils.Interface
{
    /// <summary>
    /// The chapters of the game: which one is played, and its next action.
    /// </summary>
    public class InterfacePlayList
    {
        public static readonly InterfacePlayList ActionList = new InterfacePlayList();

        public int currentChapterIndex;

        InterfacePlayList()
        {
            currentChapter = new Chapter(this);
        }

        public Chapter currentChapter { get; }

        public class Chapter
        {
            readonly InterfacePlayList _list;

            internal Chapter(InterfacePlayList list)
            {
                _list = list;
            }

            /// <summary>
            /// Ends the running game with its outcome: plays the movie that MovieConfig set up,
            /// then goes to that config's scene.
            /// </summary>
            public void ProccessAction(bool success)
            {
                Debug.Log("Chapter " + (_list.currentChapterIndex + 1) + (success ? ": game won" : ": game lost"));
                MovieConfig config = MovieConfig.Next;
                if (config == null)
                {
                    Debug.LogWarning("No movie set up for the chapter's next action");
                    return;
                }
                MovieConfig.Next = null;
                Handheld.PlayFullScreenMovie(config.movie);
                Navigator.getInstance().LoadLevel(config.scene);
            }
        }
    }
}
