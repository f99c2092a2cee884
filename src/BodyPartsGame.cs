/*
 * Runs the body-part levels in `_levels` in order, activating each one and listening to its ask,
 * select and complete events. An ask registers and plays the voice clip for the asked part. A
 * selection plays the good or bad sound. A finished level shows the stars effect for two seconds,
 * then the next level starts or the game ends with die(1).
 */
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class BodyPartsGame : ZooMainGameScript
{
    public AudioClip[] _firstLevelAudioClips;
    public AudioClip[] _secondLevelAudioClips;
    public AudioClip _badFXClip;
    public AudioClip _goodFXClip;
    public GameObject _relistenButton;
    public GameObject _starsEffect;
    public BodyPartsLevel[] _levels;

    public BodyPartsLevel _currentLevel;
    public int _levelIndex = 0;

    private SoundManager _sManager;
    private SoundClip _goodFXSoundClip;
    private SoundClip _badFXSoundClip;
    private SoundClip _playingSoundClip;
    /// <summary>
    /// SoundManager.reset runs before getInstance, and the sounds are registered before ShowLevel,
    /// because the first level asks right away and OnAsk needs `_sManager`.
    /// </summary>
    private void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _goodFXSoundClip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundClip = _sManager.addSound(_badFXClip, "SFX");
        _relistenButton.AddComponent<MouseEventSystem>().MouseEvent += PlaySound;

        ShowLevel();
    }
    private void PlaySound(GameObject target, MouseEventType type)
    {
        // `_playingSoundClip` stays null until the first ask, and the relisten button does not
        // restart a prompt that is still playing.
        if (type == MouseEventType.CLICK && _playingSoundClip != null)
        {
            if (!_sManager.IsPlaying(_playingSoundClip))
            {
                _playingSoundClip.Play();
            }
        }
    }

    private void ShowLevel()
    {
        _currentLevel = _levels[_levelIndex];
        _currentLevel.gameObject.SetActive(true);
        _currentLevel.OnAsk += OnAsk;
        _currentLevel.OnSelect += OnSelect;
        _currentLevel.OnLevelComplete += OnLevelComplete;
        _currentLevel.StartLevel();
    }

    private void OnSelect(bool good)
    {
        if (good)
        {
            _goodFXSoundClip.Play();
        }else
        {
            _badFXSoundClip.Play();
        }
    }

    private void OnAsk(int partIndex)
    {
        Debug.Log("Asking");
        // Level 0 reads `_firstLevelAudioClips` and every later level reads
        // `_secondLevelAudioClips`, both indexed by part index, so clip order must follow that
        // level's `_clickableParts`; for example, `_levelIndex` 1 with partIndex 2 plays
        // `_secondLevelAudioClips[2]`.
        _playingSoundClip = _sManager.addSound(_levelIndex == 0 ? _firstLevelAudioClips[partIndex] : _secondLevelAudioClips[partIndex], "VOICE");
        Debug.Log(_playingSoundClip.Name);
        PlaySound(null, MouseEventType.CLICK);
    }

    private void OnLevelComplete(Transform t)
    {
        _starsEffect.SetActive(true);
        Invoke("EffectDone", 2f);
    }

    private void EffectDone()
    {
        _starsEffect.SetActive(false);
        // With two levels, finishing level 0 moves on to level 1, while finishing level 1 fails
        // the test 1 < 1 and ends the game.
        if (_levelIndex < _levels.Length - 1)
        {
            _levelIndex++;
            _currentLevel.gameObject.SetActive(false);
            ShowLevel();
        }
        else
        {
            Debug.Log("You win!");
            die(1);
        }
    }
}
