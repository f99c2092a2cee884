/*
 * Steps through the CakeLevel stages in order. Each stage is activated and initialised, and its
 * selection advances to the next stage. After the last stage the effects appear and die(1) runs
 * 1.5 s later. The shape chosen in the first stage is kept and given to every later stage as its
 * _shapeIndex.
 */
using EduUtils.Sound;
using UnityEngine;

public class MakingCakeGame : ZooMainGameScript
{
    public AudioClip _clickFXClip;
    public GameObject _effectsContainer;
    public CakeLevel[] _cakeLevels;

    private int _levelIndex;
    private int _selectedShape = -1;
    private CakeLevel _currentLevel;
    
    private SoundClip _clickFXSoundClip;
    
    private void Start()
    {
        _clickFXSoundClip = SoundManager.getInstance().addSound(_clickFXClip, "SFX");

        ShowLevel();
    }

    private void ShowLevel()
    {
        _currentLevel = _cakeLevels[_levelIndex];
        _currentLevel.gameObject.SetActive(true);
        _currentLevel.Init();

        if (_levelIndex > 0)
        {
            // Set after Init, which is fine because CakeLevel reads _shapeIndex only when a shape
            // is clicked.
            _currentLevel._shapeIndex = _selectedShape;
        }

        _currentLevel.ElementSelected += OnLevelElementSelected;
        _currentLevel.OnElementClick += OnClick; 
    }

    private void OnClick()
    {
        _clickFXSoundClip.Play();
    }

    private void OnLevelElementSelected(int shapeIndex)
    {
        // Only the first stage's choice is kept; later stages report indexes inside that shape's
        // layer.
        if (_selectedShape == -1)
        {
            _selectedShape = shapeIndex;
        }

        _currentLevel.HideElements();

        _levelIndex++;
        if (_levelIndex > (_cakeLevels.Length - 1))
        {
            Debug.Log("Game Done");
            _effectsContainer.SetActive(true);
            // Invoke finds OnCakeComplete by name, so renaming that method would stop the game
            // from ending.
            this.Invoke("OnCakeComplete", 1.5f);
        }
        else
        {
            ShowLevel();
        }
    }

    private void OnCakeComplete()
    {
        die(1);
    }
}
