/*
 * Drives the matching game across the _levels prefabs. Start resets the sound manager, registers
 * the error sound, builds a randomizer over the shape instance's children and shows level 0. Each
 * level is a fresh clone whose results play either the error sound or the vegetable clip for the
 * matched index. Finishing a level shows the next one; after the last, the fireworks appear and
 * die(1) is called 2.5 seconds later.
 */
using System.Collections.Generic;
using EduUtils.GameUtil;
using EduUtils.Sound;
using UnityEngine;

public class VegetableGameMain : ZooMainGameScript
{
    public AudioClip[] _vegetableAudioClips;
    public AudioClip _badFXClip, _goodFXClip;
    private SoundClip _badFXSoundClip;

    public ClickableShape _shapeInstance;
    public VegetablesLevel[] _levels;

    public GameObject _fireworks;

    private VegetablesLevel _currentLevel;
    private Randomizer _shapeRandom;

    private int _levelIndex;
    private SoundManager _sManager;
    private SoundClip _playingSoundClip;

    private void Start()
    {
        SoundManager.reset();

        _sManager = SoundManager.getInstance();
        _badFXSoundClip = _sManager.addSound(_badFXClip, "SFX");

        _shapeRandom = new Randomizer(_shapeInstance.children);

        ShowLevel();
    }

    private void ShowLevel()
    {
        if (_currentLevel != null)
        {
            Destroy(_currentLevel.gameObject);
        }

        _currentLevel = Instantiate(_levels[_levelIndex]);
        _currentLevel.gameObject.SetActive(true);

        _currentLevel.OnLevelComplete += LevelCompleted;
        _currentLevel.GroupSelected += GroupSelected;

        List<int> shapeIndexes = new List<int>();
        // Level index n asks for n+1 pairs, because each pass adds getRandom's value followed by
        // randomRule.getLastBlock(); level index 2, for example, gets six entries.
        for (int i = 0; i < _levelIndex + 1; i++)
        {
            // The rule is reset once it runs out, so draws can continue past the number of
            // children.
            if (!_shapeRandom.randomRule.hasNumbersLeft())
            {
                _shapeRandom.randomRule.Reset();
            }

            shapeIndexes.Add(_shapeRandom.getRandom(false));
            shapeIndexes.Add(_shapeRandom.randomRule.getLastBlock());
        }

        _currentLevel.StartLevel(shapeIndexes.ToArray());
    }

    private void GroupSelected(bool good, int soundIndex)
    {
        if (!good)
        {
            _badFXSoundClip.Play();
        }
        else
        {
            _sManager.CleanUp();
            _sManager.addSound(_vegetableAudioClips[soundIndex], "VOICE").Play();
        }
    }

    private void LevelCompleted()
    {
        Debug.Log("Level done!");

        _levelIndex++;

        if (_levelIndex >= _levels.Length)
        {
            _fireworks.SetActive(true);
            Invoke("OnGameDone", 2.5f);
        }
        else
        {
            ShowLevel();
        }
    }

    private void OnGameDone()
    {
        die(1);
    }
}
