/*
 * Runs a listen-and-pick game: it registers the effect and animal voice clips with the sound
 * manager, wires a relisten button, and creates level prefabs one at a time, giving each a random
 * animal index. Clicks inside a level play the good or bad effect. When a level completes, the
 * relisten button stops responding, and after 2 seconds the next level is shown. Each prefab is
 * played twice before the index advances. After the last prefab, fireworks are shown and die(1) is
 * called 2.5 seconds later.
 */
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.GameUtil;
using System.Collections.Generic;
using UnityEngine;

public class AnimalRecognizesBySound : ZooMainGameScript
{
    private bool _canClick = true;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    private SoundClip _goodFXSoundClip;
    private SoundClip _badFXSoundClip;
    public GameObject _fireworks;
    public GameObject _relistenButton;
    public AudioClip[] _animalsClips;
    /// <summary>
    /// Counts the levels left on the current prefab; ShowNextLevel decrements it and resets it to 2
    /// when the index advances.
    /// </summary>
    private int _levelCount = 2;

    #region level variables

    private int _currentLevelIndex = 0;

    private RecognizesLevel currentRecognizesLevel;
    public RecognizesLevel[] recognizesLevels;

    #endregion level variables

    private SoundManager _sManager;
    private List<SoundClip> _animalsSoundClipsList;
    private SoundClip _currentClip;

    private Randomizer _animalRandom;

    private void Start()
    {
        SoundManager.reset();

        _sManager = SoundManager.getInstance();
        _goodFXSoundClip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundClip = _sManager.addSound(_badFXClip, "SFX");

        _animalsSoundClipsList = _sManager.addSounds(_animalsClips, "VOICE");
        _relistenButton.AddComponent<MouseEventSystem>().MouseEvent += PlaySound;

        // The index this returns becomes the level's SelectedAnimalIndex, which PlaySound uses to
        // pick a clip from _animalsSoundClipsList.
        _animalRandom = new Randomizer(_animalsClips);
        ShowLevel();
    }

    private void ShowLevel()
    {
        // The previous level is destroyed first, so only one level instance lives under this
        // transform.
        if (currentRecognizesLevel != null)
        {
            Destroy(currentRecognizesLevel.gameObject);
        }
        // _currentLevelIndex must be below recognizesLevels.Length, which ShowNextLevel checks
        // before calling here.
        currentRecognizesLevel = Instantiate(recognizesLevels[_currentLevelIndex], transform);
        currentRecognizesLevel.gameObject.SetActive(true);
        // StartLevel's coroutine sets SelectedAnimalIndex before its first yield, so the PlaySound
        // call below already sees the new animal.
        currentRecognizesLevel.StartLevel(_animalRandom.getRandom());
        currentRecognizesLevel.OnLevelComplete += OnLevelComplete;
        currentRecognizesLevel.OnClick += CurrentRecognizesLevel_OnClick;
        // Undoes the lock set in OnLevelComplete so the relisten button works again.
        _canClick = true;
        // Plays the new animal's voice once, with a null target standing in for a button click.
        PlaySound(null, MouseEventType.CLICK);
    }

    private void CurrentRecognizesLevel_OnClick(bool good)
    {
        if (good)
        {
            _goodFXSoundClip.Play();
        }
        else
        {
            _badFXSoundClip.Play();
        }
    }

    private void PlaySound(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (_canClick)
            {
                // -1 is the level's value before it has been given an animal.
                if (currentRecognizesLevel.SelectedAnimalIndex == -1)
                    return;

                // A clip that is already playing is not restarted, and the button animation is
                // rebound and replayed only when playback actually starts.
                if (!_sManager.IsPlaying(_animalsSoundClipsList[currentRecognizesLevel.SelectedAnimalIndex]))
                {
                    Animator animator = _relistenButton.GetComponent<Animator>();
                    animator.Rebind();
                    animator.Play("sound");
                    _sManager.Play(_animalsSoundClipsList[currentRecognizesLevel.SelectedAnimalIndex]);
                }
            }
        }
    }

    private void OnLevelComplete()
    {
        _canClick = false;
        // Invoke finds the method by name, so this string must match ShowNextLevel.
        Invoke("ShowNextLevel", 2f);
    }

    private void ShowNextLevel()
    {
        // Starting from 2, the first completion leaves 1 and replays the same prefab with a new
        // random animal; the second leaves 0, which resets the count to 2 and moves to the next
        // prefab.
        _levelCount--;
        if (_levelCount <= 0)
        {
            _levelCount = 2;
            _currentLevelIndex++;
        }

        // The game ends once the index passes the last prefab. For example, with 3 prefabs,
        // each is played twice, for 6 levels in total.
        if (_currentLevelIndex < recognizesLevels.Length)
        {
            ShowLevel();
        }
        else
        {
            _fireworks.SetActive(true);
            Debug.Log("You win!");
            // GameOver calls die(1) after the 2.5 second delay.
            Invoke("GameOver", 2.5f);
        }
    }

    private void GameOver()
    {
        die(1);
    }
}
