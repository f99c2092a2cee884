/*
 * Defines per-character sentence data and runs a game in which a character speaks a sentence and
 * the player clicks the room it points to. The character is chosen once at start, or anew for each
 * question when `_useRandomCharacters` is set. The drawn sentence index doubles as the room index,
 * so each character's `_sentences` must follow the order of `_clickableAreas` and `_roomChars`. A
 * correct click shows the character in that room with a dark overlay and stars; when the stars
 * finish, EffectDone either asks again or, once the sentence draws run out, shows fireworks and
 * ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

[Serializable]
public class RoomDefinitions
{
    public string _charName;
    public List<SentenceDefinition> _sentences;
}

[Serializable]
public class SentenceDefinition
{
    public string _senctence;
    public AudioClip _sentenceClip;
    public RoomType _roomType;
}

public class ChooseTheRightRoomGame : ZooMainGameScript
{
    public GameObject _fireworks;
    public ParticleSystemCleaner _starsEffect;
    public List<RoomDefinitions> _roomDefinitions;

    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    SoundClip _goodFXSoundClip;
    SoundClip _badFXSoundClip;
    public GameObject _fireworksHolder;
    public GameObject _relistenButton;
    public ObjectSequence[] _roomChars;
    public ObjectSequence _characterSequence;
    public ObjectSequence _blackSequence;
    public GameObject[] _clickableAreas;
    public bool _useRandomCharacters = false;
    private Randomizer _charRandom;
    private Randomizer _charSentenceRandom;

    private RoomDefinitions _currentDefinition;
    private int _characterIndex = 0;

    private SpriteRenderer[] _roomClickableRenderers;

    private bool _canClick = true;
    private int _askedRoom;

    private SoundClip _currentClip;
    private Coroutine _talkCoroutine;

    private List<GameObject> _clickedRooms;

    private void Start()
    {
        SoundManager.reset();
        _goodFXSoundClip = SoundManager.getInstance().addSound(_goodFXClip, "SFX");
        _badFXSoundClip = SoundManager.getInstance().addSound(_badFXClip, "SFX");
        // The character draw runs over the children of `_characterSequence`, while its result
        // indexes `_roomDefinitions`, so both lists must be in the same order.
        _charRandom = new Randomizer(_characterSequence.children, false);
        foreach (var obj in _clickableAreas)
        {
            obj.AddComponent<MouseEventSystem>().MouseEvent += OnAreaClick;
        }

        _roomClickableRenderers = new SpriteRenderer[_clickableAreas.Length];
        for (int i = 0; i < _clickableAreas.Length; i++)
        {
            _roomClickableRenderers[i] = _clickableAreas[i].GetComponent<SpriteRenderer>();
        }

        if (!_useRandomCharacters)
        {
            _characterIndex = _charRandom.getRandom();
            _currentDefinition = _roomDefinitions[_characterIndex];
            _characterSequence.setCurrentChildIndex(_characterIndex);
        }
        // Sentence draws are sized by the first definition's list, so every definition needs at
        // least that many sentences.
        _charSentenceRandom = new Randomizer(_roomDefinitions[0]._sentences, false);
        _relistenButton.AddComponent<MouseEventSystem>().MouseEvent += PlaySound;

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        DoAsk();
    }

    private void PlaySound(GameObject target, MouseEventType type)
    {
        // Relistening works only while answers are open, so after a correct click the button is
        // silent until the next question; each play also starts TalkRoutine so the character talks
        // along.
        if (type == MouseEventType.CLICK && _canClick)
        {
            if (!SoundManager.getInstance().IsPlaying(_currentClip))
            {
                SoundManager.getInstance().Play(_currentClip);
                StartCoroutine(TalkRoutine());
            }

        }
    }

    private void DoAsk()
    {
        if (_useRandomCharacters)
        {
            _characterIndex = _charRandom.getRandom();
            _currentDefinition = _roomDefinitions[_characterIndex];
            _characterSequence.setCurrentChildIndex(_characterIndex);
        }
        int qIndex = _charSentenceRandom.getRandom();
        _askedRoom = qIndex;
        Debug.Log(string.Format("Ask: {0}  {1}", _currentDefinition._sentences[qIndex]._senctence, qIndex));
        _canClick = true;
        SoundManager.getInstance().CleanUp();
        _currentClip = SoundManager.getInstance().addSound(_currentDefinition._sentences[_charSentenceRandom.randomRule.getLastBlock()]._sentenceClip, "VOICE");
        // Wrong-room memory is renewed for each question, so every room can sound wrong once per
        // question.
        _clickedRooms = new List<GameObject>();
        PlaySound(null, MouseEventType.CLICK);
    }

    /// <summary>
    /// The animator controller's clip at index 1 is played as talking and the one at index 0 as
    /// idle, so the controller needs at least two clips in that order. A 3-second sentence keeps
    /// the talk animation for 3 seconds, while forceStopTalking waits zero seconds before idling.
    /// </summary>
    private IEnumerator TalkRoutine(bool forceStopTalking = false)
    {
        float waitTime = _currentClip.Clip.length;
        var charAnim = _characterSequence.CurrentChild.GetComponent<Animator>();
        var clips = charAnim.runtimeAnimatorController.animationClips;
        var talkAnimationName = clips[1].name;
        var idleAnimationName = clips[0].name;

        charAnim.Play(talkAnimationName);
        yield return new WaitForSeconds(forceStopTalking ? 0 : waitTime);
        charAnim.Play(idleAnimationName);
    }

    private void OnAreaClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && _canClick)
        {
            int index = Array.IndexOf(_clickableAreas, target);
            if (index == _askedRoom)
            {
                _canClick = false;
                Debug.Log("Correct");
                // Stops the question's talk routine, which would send the character to idle later on.
                StopAllCoroutines();
                StartCoroutine(TalkRoutine(true));

                // The question voice is cut so the good sound plays alone.
                SoundManager.getInstance().StopAll();
                _goodFXSoundClip.Play();
                _roomChars[index].gameObject.SetActive(true);
                _roomChars[index].transform.DOScale(1f, 0.75f).From(0f).SetEase(Ease.OutExpo);
                // The room's own sequence shows the same character index as the speaker.
                _roomChars[index].setCurrentChildIndex(_characterIndex);

                _blackSequence.gameObject.SetActive(true);
                _blackSequence.setCurrentChildIndex(index);

                // The solved room loses its hover darkening and stops listening, so it cannot be
                // answered or highlighted again.
                _roomClickableRenderers[index].color = Color.clear;
                target.GetComponent<MouseEventSystem>().MouseEvent -= OnAreaClick;
                // The next step waits for the stars' ParticleSystemDone event rather than a timer,
                // so the pause follows the effect's length.
                Instantiate(_starsEffect, target.transform.position, transform.rotation).ParticleSystemDone += EffectDone;

            }
            else
            {
                // A wrong room plays the bad sound only on its first click in a question.
                if (_clickedRooms.Contains(target)) return;
                _clickedRooms.Add(target);
                _badFXSoundClip.Play();
                Debug.Log("Wrong");
            }
        }

        // While answers are open, ENTER or OVER tints the room 50% black and any other event
        // clears it. After a correct click `_canClick` is false, so the solved room keeps its
        // cleared color.
        if (_canClick)
        {
            int index = Array.IndexOf(_clickableAreas, target);
            Color black50 = Color.black;
            black50.a = 0.5f;
            _roomClickableRenderers[index].color = (type == MouseEventType.ENTER || type == MouseEventType.OVER) ? black50 : Color.clear;
        }
    }

    private void EffectDone(ParticleSystemEvent target)
    {
        _blackSequence.gameObject.SetActive(false);
        // No numbers left in the sentence rule means every sentence has been asked, so fireworks
        // show and OnEnd ends the game 2.5 seconds later.
        if (!_charSentenceRandom.randomRule.hasNumbersLeft())
        {
            _fireworks.SetActive(true);
            Debug.Log("GAME OVER!");
            _fireworksHolder.SetActive(true);
            Invoke("OnEnd", 2.5f);
        }
        else
        {
            DoAsk();
        }
    }

    private void OnEnd()
    {
        die(1);
    }
}
