/*
 * Runs rounds of an odd-one-out game. Each round places one insect of an intruder kind and the
 * rest of a single common kind at shuffled screen positions. Clicking the intruder plays a poof
 * effect; when it ends, all insects fly off and the next round starts, until _toAsk rounds are
 * done. A wrong click grays that insect out.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.EventSystems;

public class IntruderGame : ZooMainGameScript
{
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    SoundClip _goodFXSoundClip;
    SoundClip _badFXSoundClip;

    public ParticleSystemCleaner _poofEffect;
    public Transform[] _screenPositions;
    public ObjectSequence _insectPrefab;
    public Material _grayScaleMaterial;
    public int _toAsk;
    [ReadOnly]
    public int _asked;

    Randomizer _insectRandom;
    Randomizer _intruderRandom;
    List<ObjectSequence> _spawnedInsects;
    SoundManager _sManager;

    void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _goodFXSoundClip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundClip = _sManager.addSound(_badFXClip, "SFX");
        // Created once, so the same randomizer supplies the intruder kind for every round.
        _intruderRandom = new Randomizer(_insectPrefab.children, false);
        Spawn();
    }

    void Spawn()
    {
        _insectRandom = new Randomizer(_insectPrefab.children, false);
        int intruderKind = -1;
        // The drawn intruder kind is blocked in a fresh _insectRandom, so the common kind drawn
        // next is a different child.
        _insectRandom.randomRule.addBlock(_intruderRandom.getRandom(false));
        int commonKind = _insectRandom.getRandom(false);
        _spawnedInsects = new List<ObjectSequence>();
        // Shuffling the positions puts the intruder, always spawned first, at a random spot.
        _screenPositions = _screenPositions.OrderBy(x => Random.value).ToArray();
        for (int i = 0; i < _screenPositions.Length; i++)
        {
            Vector3 position = _screenPositions[i].position;            
            ObjectSequence spawnedInsect = Instantiate(_insectPrefab, position, Quaternion.identity);
            // The first insect takes the intruder kind because intruderKind is still -1; it is set
            // right after, so every later insect takes the common kind.
            spawnedInsect.setCurrentChildIndex(intruderKind == -1 ? _intruderRandom.randomRule.getLastBlock() : commonKind);                 
            intruderKind = _intruderRandom.randomRule.getLastBlock();
            // Each insect rises from y = -10 to its slot over 1 s after a random delay of up to 1
            // s.
            spawnedInsect.transform.DOMoveY(position.y, 1f).From(-10f, true, false).SetEase(Ease.OutExpo).SetDelay(Random.value);
            _spawnedInsects.Add(spawnedInsect);
            spawnedInsect.CurrentChild.gameObject.AddComponent<MouseEventSystem>().MouseEvent += OnInsectClick;
        }
        Debug.Log("Intruder:" + _insectPrefab.children[intruderKind].name);
    }

    bool _canClick = true;
    void OnInsectClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_CLICK && _canClick)
        {
            // Compares the clicked insect's shown child with the intruder kind.
            if (target.transform.parent.GetComponent<ObjectSequence>().CurrentChildIndex == _intruderRandom.randomRule.getLastBlock())
            {
                Debug.Log("Good!");
                _goodFXSoundClip.Play();
                ParticleSystemCleaner fx = Instantiate(_poofEffect, target.transform.position, transform.rotation);
                fx.ParticleSystemDone += EffectDone;
                target.transform.DOScale(0.5f, 0.5f).SetEase(Ease.OutExpo).OnComplete(() => 
                {
                    target.SetActive(false);
                });
            }
            else
            {
                // A wrong insect's tweens are stopped and all its sprites get the grayscale
                // material.
                target.transform.DOKill();
                foreach (SpriteRenderer spriteRenderer in target.transform.GetComponentsInChildren<SpriteRenderer>())
                {
                    spriteRenderer.material = _grayScaleMaterial;
                }
                _badFXSoundClip.Play();
            }
            // Unsubscribing lets each insect take one click, right or wrong.
            target.GetComponent<MouseEventSystem>().MouseEvent -= OnInsectClick;
        }
    }

    void EffectDone(ParticleSystemEvent target)
    {
        StartCoroutine(OnCompleteRoutine());
    }

    IEnumerator OnCompleteRoutine()
    {
        foreach(ObjectSequence insect in _spawnedInsects)
        {    
            if (insect != null)
            {
                insect.transform.DOKill();
                // Each insect flies to y = 10 and removes and destroys itself when its tween ends;
                // one frame passes between tween starts.
                insect.transform.DOMoveY(10f, 1f).SetEase(Ease.InExpo).SetDelay(Random.value).OnComplete(() =>
                {
                    _spawnedInsects.Remove(insect);
                    Destroy(insect.gameObject);
                });
                yield return null;
            }
        }
        // The round is counted only once every insect is destroyed; die(1) ends the game after
        // _toAsk rounds.
        yield return new WaitUntil(() => _spawnedInsects.Count == 0);
        _asked++;
        if(_asked == _toAsk)
        {
            Debug.Log("Game Done");
            die(1);
        }
        else
        {
            Spawn();
        }
    }
}
