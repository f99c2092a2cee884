/*
 * Runs a vehicle-type quiz: each question fills three answer bubbles, shows the road for one type
 * and plays a voice clip naming it, and the player clicks the bubble of that type. Start builds
 * one randomizer over the types and one per type over its variants, all taken from the first
 * bubble's children, so every bubble needs the same type and variant layout. A correct click hides
 * the road and drives the animated vehicle in the chosen variant; its animation-complete event
 * starts DoNextRoutine, which fades out the bubbles and asks again. Each wrong bubble is grayed
 * once. When the type randomizer runs out, it is rebuilt until _roundIndex reaches _rounds, and
 * then die ends the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class VehicleTypeGame : ZooMainGameScript
{
    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    SoundClip _goodFXSoundClip;
    SoundClip _badFXSoundClip;

    public GameObject _relistenButton;
    public ParticleSystemCleaner _starsFX;
    public ParticleSystemCleaner _badEffect;

    public ObjectSequence _animatedVehicle;
    public ObjectSequence _roadIndicator;
    
    public Transform[] _spawnPositions;
    public ObjectSequence[] _vehiclePrefabs;
    public ObjectSequence[] _answerBubbles;

    public int _rounds;
    public int _roundIndex;

    public Material _grayMaterial;
    public Material _defaultMaterial;

    private Randomizer _vehicleTypeRandom;
    private Randomizer[] _vehicleRandom;

    private int _currentType;
    private List<ObjectSequence> _clickedBubbles;

    private SoundManager _sManager;
    private SoundClip _playingSoundClip;

    private bool _canClick = true;

    void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();

        _goodFXSoundClip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundClip = _sManager.addSound(_badFXClip, "SFX");

        foreach (var t in _answerBubbles) 
            t.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += OnAnswerBubbleClick;

        // One variant randomizer per type, so the asked bubble's variant is drawn from that type's
        // own pool.
        _vehicleRandom = new Randomizer[_answerBubbles[0].children.Length];
        for (int i = 0; i < _answerBubbles[0].children.Length; i++)            
            _vehicleRandom[i] = new Randomizer(_answerBubbles[0].children[i].GetComponent<ObjectSequence>().children);

        _vehicleTypeRandom = new Randomizer(_answerBubbles[0].children);
        _relistenButton.AddComponent<MouseEventSystem>().MouseEvent += PlaySound;

        DoAsk();
    }

    private void PlaySound(GameObject target, MouseEventType type)
    {
        // Relisten is also blocked after a correct answer, while _canClick is false.
        if (type == MouseEventType.CLICK && _canClick && !_sManager.IsPlaying(_playingSoundClip))
            _sManager.Play(_playingSoundClip);
    }

    void DoAsk()
    {
        _currentType = _vehicleTypeRandom.getRandom();

        Randomizer typeRandom = new Randomizer(_answerBubbles[0].children);
        typeRandom.randomRule.addBlock(_currentType);

        // typeIndices[0] is always the asked type and the other two come from a randomizer with it
        // blocked; the loop below reads typeIndices by bubble index, so there can be at most three
        // bubbles.
        int[] typeIndices = { _currentType, typeRandom.getRandom(), typeRandom.getRandom() };        
        // Shuffling the bubble array, not the indices, puts the asked type on a random bubble; the
        // shuffled order carries into later questions.
        ArrayUtils.randomize(ref _answerBubbles);

        for (int i = 0; i < _answerBubbles.Length; i++)
        {
            var bubble = _answerBubbles[i];
            bubble.setCurrentChildIndex(typeIndices[i]);

            var variants = bubble.CurrentChild.GetComponent<ObjectSequence>();
            // Only the asked bubble uses its type's variant randomizer; the two others get any
            // variant.
            if (typeIndices[i] == typeIndices[0])
                variants.setCurrentChildIndex(_vehicleRandom[_currentType].getRandom());
            else
                variants.setRandomCurrentChildIndex();

            // Resets the gray material left by wrong clicks and fades every sprite in from
            // transparent.
            foreach (var spriteRend in _answerBubbles[i].GetComponentsInChildren<SpriteRenderer>())
            {
                spriteRend.material = _defaultMaterial;
                spriteRend.DOFade(1, 0.5f).From(0);
            }
        }

        _roadIndicator.gameObject.SetActive(true);
        _roadIndicator.setCurrentChildIndex(_currentType);

        _clickedBubbles = new List<ObjectSequence>();

        _canClick = true;
        Debug.Log("Asking for: " + _answerBubbles.Where(x => x.CurrentChildIndex == _currentType).FirstOrDefault().CurrentChild.name);

        _sManager.CleanUp();
        // The asked bubble's child index equals _currentType, so _clips must follow the type
        // order.
        _playingSoundClip = _sManager.addSound(_clips[_answerBubbles.Where(x => x.CurrentChildIndex == _currentType).FirstOrDefault().CurrentChildIndex], "VOICE");

        PlaySound(null, MouseEventType.CLICK);
    }

    void OnAnswerBubbleClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && _canClick)
        {
            // Only the type decides correctness; any variant of the asked type counts.
            if (target.CurrentChildIndex == _currentType)
            {
                Debug.Log("GOOD!");
                _roadIndicator.gameObject.SetActive(false);

                _goodFXSoundClip.Play();
                _canClick = false;
                Instantiate(_starsFX, target.transform.position, Quaternion.identity);

                _animatedVehicle.gameObject.SetActive(true);
                _animatedVehicle.setCurrentChildIndex(_currentType);

                var variants = _animatedVehicle.CurrentChild.GetComponent<ObjectSequence>();
                // The driving vehicle shows the same variant as the bubble that was clicked.
                variants.setCurrentChildIndex(target.CurrentChild.GetComponent<ObjectSequence>().CurrentChildIndex);
                // A variant that drove before is still subscribed: removing first keeps one listener.
                variants.CurrentChild.GetComponent<Vehicle>().OnAnimationComplete -= OnVehicleAnimationComplete;
                variants.CurrentChild.GetComponent<Vehicle>().OnAnimationComplete += OnVehicleAnimationComplete;
            }
            else
            {
                // Clicking a bubble that is already wrong plays nothing again.
                if (_clickedBubbles.Contains(target))
                    return;

                _clickedBubbles.Add(target);

                _badFXSoundClip.Play();
                Instantiate(_badEffect, target.transform.position, Quaternion.identity);

                foreach(var spriteRend in target.GetComponentsInChildren<SpriteRenderer>())                
                    spriteRend.material = _grayMaterial;                
            }
        }
    }

    void OnVehicleAnimationComplete()
    {
        StartCoroutine(DoNextRoutine());
    }

    IEnumerator DoNextRoutine()
    {
        // Example with _rounds = 2 and _roundIndex starting at 0: the pool is refilled twice
        // (index 1, then 2), and the third time it runs out die is called, giving three full
        // passes over the types.
        if (!_vehicleTypeRandom.randomRule.hasNumbersLeft())
        {
            if (_roundIndex >= _rounds)
            {
                Debug.Log("GAME DONE!");
                die(1);
                yield break;
            }

            _roundIndex++;
            _vehicleTypeRandom = new Randomizer(_answerBubbles[0].children);
        }

        _animatedVehicle.gameObject.SetActive(false);
        for (int i = 0; i < _answerBubbles.Length; i++)
        {
            foreach(var spriteRend in _answerBubbles[i].GetComponentsInChildren<SpriteRenderer>())            
                spriteRend.DOFade(0, 0.75f);
                
            // Bubbles fade out one after another, each followed by a 0.75 s wait, so three bubbles
            // take 2.25 s before the next question.
            yield return new WaitForSeconds(0.75f);
        }

        yield return new WaitForEndOfFrame();
        DoAsk();
    }
}
