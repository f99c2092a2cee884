using EduUtils.GameUtil;
using EduUtils.Visual.FadeScreen;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the crosswalk levels in order, fading between them, and shows fireworks after the last.
/// </summary>
public class CrosswalkAnimalsGame : ZooMainGameScript
{
    public CrosswalkLevel[] _levels;
    public GameObject _fireworks;
    
    public int _currentLevel;
    FadeScreen _fsScreen;
    private CrosswalkLevel _currentSpawnedLevel;

    // Start is called before the first frame update
    void Start()
    {           
        // Starts invisible, so the first level shows at once without a fade.
        _fsScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Layer9");
        _fsScreen.FadeEvent += OnFadeDone;        
        ShowLevel();
    }

    private void OnFadeDone(FadeScreen target, FadeState state)
    {
        // FadeInOut reports VISIBLE once the screen is fully covered, and the level swap happens
        // then, before it comes back to INVISIBLE.
        if (state == FadeState.VISIBLE)
            ShowLevel();
    }

    void ShowLevel()
    {
        if(_currentSpawnedLevel != null)
        {
            foreach(Crosswalk crosswalk in _currentSpawnedLevel._crosswalks)
            {
                // Cars are cleared explicitly before the level object is destroyed.
                crosswalk.Clear();
            }
            Destroy(_currentSpawnedLevel.gameObject);
        }
        _currentSpawnedLevel = Instantiate(_levels[_currentLevel]);
        _currentSpawnedLevel.gameObject.SetActive(true);
        _currentSpawnedLevel.OnLevelComplete += OnLevelCompleted;
    }

    private void OnLevelCompleted()
    {          
        _currentLevel++;
        if(_currentLevel >= _levels.Length)
        {
            Debug.Log("GAME DONE!");            
            _fireworks.SetActive(true);
            // The delay leaves the fireworks on screen for 2.5 seconds before the game ends.
            Invoke("OnEnd", 2.5f);           
        }        
        else
        {
            // No new level is spawned here; OnFadeDone calls ShowLevel when the screen is covered.
            _fsScreen.FadeInOut(0.7f, 0.5f);
        }
    }

    private void OnEnd()
    {
        die(1);
    }
}
