using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.Interface.Events;
using EduUtils.Sound;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

/// <summary>
/// Base for the games: die ends a game once and hands over to the chapter movie.
/// </summary>
public class ZooMainGameScript : MonoBehaviour
{
    protected bool gameIsDead;
    /// <summary>
    /// State 1 means success and selects the "g" movie; any other value selects "b".
    /// </summary>
    public virtual void die(int state)
    {
        if (gameIsDead)
        {
            Debug.LogWarning("Cannot call die more than 1 time!!!");
            return;
        }

        gameIsDead = true;
        // Stops game sounds before the movie plays.
        SoundManager.getInstance().StopAll();

        var k = "gameOver";
        var v = new Dictionary<string, object>();
        v.Add("game", SceneManager.GetActiveScene().name);
        v.Add("state", state);

        Analytics.CustomEvent(k, v);

        int chap = (InterfacePlayList.ActionList.currentChapterIndex + 1);
        int game = 1;
        // For chapter index 0 with state 1, this gives "c1o1g.mp4".
        string movieName = "c" + chap + "o" + game;
        if (state == 1)
            movieName += "g";
        else
            movieName += "b";

        MovieConfig.Create(movieName + ".mp4",
            "Interface_Capitol", "",
            true, true, false, true, false, MovieConfig.MovieType.NORMAL, false);

        NavigationEventParams event1 = new NavigationEventParams(
            NavigationEventParams.EventType.START
            , NavigationEventParams.NavigationTargetType.MOVIE
            , "");
        NavigationEventSystem.getInstance().dispatchNavivigationStartEvent(event1);

        // Continues the chapter's action list after the movie has been set up.
        InterfacePlayList.ActionList.currentChapter.ProccessAction(true);
    }    
}
