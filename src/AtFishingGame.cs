/*
 * Runs a listening game in rounds: each round two fish swim in from off-screen, a voice clip names
 * one of them, and the player clicks the side where that fish is. Start registers the sound
 * effects, hooks click handlers on the side buttons and the relisten button, subscribes MoveNext
 * to the ship's turn-done event, then spawns the first round. A correct click turns the ship,
 * makes the good fish jump and sends the other fish away. When the ship's turn ends, MoveNext
 * either spawns another round or, once _fishRandom has no numbers left, ends the game. _canClick
 * stays closed from a correct answer until all fish of the next round have arrived.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils.Common;
using System;

public class AtFishingGame : ZooMainGameScript
{
    public AudioClip[] _fishAudioClips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    SoundClip _goodFXSoundClip;
    SoundClip _badFXSoundClip;

    public GameObject _fireworksHolder;
    public GameObject _relistenButton;

    public Ship _shipController;
    public Transform _boat;
    public GameObject _fireworks;
    public ParticleSystemCleaner _starsEffect;
    public ObjectSequence _fishPrefab;
    public ObjectSequence[] _clickableSides;

    Randomizer _fishRandom;
    /// <summary>
    /// Index 0 is the right spawn point and index 1 the left; _clickableSides and _askedSide use
    /// the same order, so side 0 means the fish at x = 6.5.
    /// </summary>
    readonly Vector3[] _positions = { new Vector3(6.5f, -2.5f, 0), new Vector3(-6.5f, -2.5f, 0) };
    List<ObjectSequence> _spawnedFishs;
    ObjectSequence _goodFish;
    ObjectSequence _wrongFish;

    SoundManager _sManager;
    SoundClip _playingSoundClip;

    /// <summary>
    /// Index into _clickableSides of the correct answer, set in SpawnFish from the good fish's x
    /// position.
    /// </summary>
    int _askedSide;
    bool _canClick;
    // Fish of this round that have swum in: clicks open once all of them have.
    int _arrivedFishs;

    /// <summary>
    /// The wrong side clicked this round; later wrong clicks are silent until SpawnFish resets it
    /// to null.
    /// </summary>
    ObjectSequence _oldClickedSide;

    void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();

        _goodFXSoundClip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundClip = _sManager.addSound(_badFXClip, "SFX");

        _fishRandom = new Randomizer(_fishPrefab.children);

        foreach (var side in _clickableSides)
        {
            // Every side starts in child 1; a correct click switches the clicked side to child 0.
            side.setCurrentChildIndex(1);
            side.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += OnSideClick;
        }

        // Rounds advance when the ship's turn animation finishes, not when the click happens.
        _shipController.OnShipTurnedDone += MoveNext;

        _relistenButton.AddComponent<MouseEventSystem>().MouseEvent += PlaySound;

        SpawnFish();
    }

    void MoveNext()
    {
        Debug.Log("Jump done");

        if (!_fishRandom.randomRule.hasNumbersLeft())
        {
            Debug.Log("Game Over!");
            _fireworksHolder.SetActive(true);

            // After the last round no new fish spawn; the fireworks get 2.5 seconds before OnEnd
            // calls die.
            Invoke("OnEnd", 2.5f);
        }
        else
            SpawnFish();
    }

    private void PlaySound(GameObject target, MouseEventType type)
    {
        // Pressing relisten again does not restart a clip that is still playing.
        if (type == MouseEventType.CLICK && !_sManager.IsPlaying(_playingSoundClip))
            _sManager.Play(_playingSoundClip);
    }


    void OnSideClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && _canClick)
        {
            // The clicked side's position in _clickableSides is compared with _askedSide.
            var clickIndex = Array.IndexOf(_clickableSides, target);
            if (clickIndex == _askedSide)
            {
                // Closing clicks first stops a second click during the ship turn from scoring
                // again.
                _canClick = false;
                Debug.Log("Correct!");

                _goodFXSoundClip.Play();

                _shipController.TurnShip(clickIndex);

                var goodFish = _goodFish.GetComponent<Fish>();
                var animationClips = goodFish._animator.runtimeAnimatorController.animationClips;

                // Picks the jump clip by side: a fish left of centre (x < 0) plays clip 1 and the
                // other plays clip 0, so the animator controller's clip order matters.
                string animName = _goodFish.transform.position.x < 0 ? animationClips[1].name : animationClips[0].name;
                goodFish.Jump(animName);
                // Fish.OnJumpComplete raises this event, and the handler then destroys the good
                // fish.
                goodFish.JumpComplete += FishJumpComplete;

                var wrongFish = _wrongFish.GetComponent<Fish>();
                // A fish with negative x scale (the left one) exits to x = -12 and the other to x
                // = 12; MoveBack flips it and destroys it on arrival.
                float dest = (wrongFish.transform.localScale.x < 0) ? -12f : 12f;
                wrongFish.MoveBack(dest);

                Instantiate(_starsEffect, _shipController.transform.position, transform.rotation);
                target.setCurrentChildIndex(0);
            }
            else
            {
                if (_oldClickedSide != null)
                    return;

                _oldClickedSide = target;

                _badFXSoundClip.Play();
                Debug.Log("Wrong!");
            }
        }
    }

    private void FishJumpComplete()
    {
        Destroy(_goodFish.gameObject);
    }

    void OnEnd()
    {
        die(1);
    }

 
    void SpawnFish()
    {
        _spawnedFishs = new List<ObjectSequence>();
        _arrivedFishs = 0;

        // good rand
        var fishRand = new Randomizer(_fishPrefab.children);
        var goodFish = _fishRandom.getRandom();
        fishRand.randomRule.addBlock(goodFish);

        // now rand bad fish
        var fishType = new[] { goodFish, fishRand.getRandom() };
        // Shuffling the pair decides which side the asked fish appears on.
        ArrayUtils.randomize(ref fishType);

        for (int i = 0; i < _positions.Length; i++)
        {
            _clickableSides[i].setCurrentChildIndex(1);

            var fish = Instantiate(_fishPrefab, _positions[i], Quaternion.identity);
            fish.setCurrentChildIndex(fishType[i]);

            // animate
            fish.transform.DOMoveX(_positions[i].x, 1f).From(_positions[i].x < 0 ? -12 : 12).SetDelay(UnityEngine.Random.value).SetEase(Ease.OutExpo).OnComplete(() => { _canClick = ++_arrivedFishs == _positions.Length; });
            // The left fish gets x scale -1; OnSideClick and Fish.MoveBack later read this sign to
            // choose its exit.
            fish.transform.localScale = new Vector3((_positions[i].x < 0) ? -1 : 1, 1, 1);

            var animator = fish.CurrentChild.GetComponent<Animator>();
            var animList = animator.runtimeAnimatorController.animationClips;
            animator.Play(animList[0].name);

            _spawnedFishs.Add(fish);
        }

        _oldClickedSide = null;

        _goodFish = _spawnedFishs.Find((e) => e.CurrentChildIndex == goodFish);
        _wrongFish = _spawnedFishs.Find((e) => e.CurrentChildIndex != goodFish);

        // Example: the good fish at x = 6.5 gives side 0, at x = -6.5 side 1.
        _askedSide = (_goodFish.transform.position.x > 0) ? 0 : 1;

        Debug.Log("Ask: " + _goodFish.CurrentChild.name);

        _sManager.CleanUp();
        // The voice clip is indexed by the fish's child index, so _fishAudioClips must follow the
        // order of the prefab's children.
        _playingSoundClip = _sManager.addSound(_fishAudioClips[_goodFish.CurrentChildIndex], "VOICE");

        // Calling PlaySound with CLICK plays the new round's clip at once.
        PlaySound(null, MouseEventType.CLICK);
    }
}
