/*
 * Base for games that end through die: it ignores a second call, stops all sounds and sends a
 * gameOver analytics event with the scene name and state. It then queues the chapter's outcome
 * movie, dispatches a navigation start event for a movie and has the current chapter process its
 * action.
 */
using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.Interface.Events;
using EduUtils.Sound;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class ZooMainGameScript : MonoBehaviour
{
    protected bool gameIsDead;
    public virtual void die(int state)
    {
        if (gameIsDead)
        {
            Debug.LogWarning("Cannot call die more than 1 time!!!");
            return;
        }

        gameIsDead = true;
        SoundManager.getInstance().StopAll();

        var eventData = new Dictionary<string, object>();
        eventData.Add("game", SceneManager.GetActiveScene().name);
        eventData.Add("state", state);

        Analytics.CustomEvent("gameOver", eventData);

        int chap = (InterfacePlayList.ActionList.currentChapterIndex + 1);
        int game = 1;
        // Example: at chapter index 0 with state 1 the movie is "c1o1g.mp4"; any state other than
        // 1 gets the "b" suffix.
        string movieName = "c" + chap + "o" + game;
        if (state == 1)
            movieName += "g";
        else
            movieName += "b";

        MovieConfig.Create(movieName + ".mp4",
            "Interface_Capitol", "",
            true, true, false, true, false, MovieConfig.MovieType.NORMAL, false);

        NavigationEventParams navigationEvent = new NavigationEventParams(
            NavigationEventParams.EventType.START
            , NavigationEventParams.NavigationTargetType.MOVIE
            , "");
        NavigationEventSystem.getInstance().dispatchNavivigationStartEvent(navigationEvent);

        InterfacePlayList.ActionList.currentChapter.ProccessAction(true);
    }    
}
