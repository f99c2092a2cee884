/*
 * Runs one level: it sets up sounds and crosswalks, spawns animals one at a time and counts those
 * that finish crossing. A crosswalk click reaches every live animal as its _canMove flag, with a
 * good sound on GREEN and a bad one otherwise. When _animalsCount animals have crossed, spawning
 * stops and OnLevelComplete fires.
 */
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ObjectSequenceBidimensionalArray : MultiDimensionalArray<ObjectSequence>
{
    public ObjectSequenceBidimensionalArray(int size) : base (size)
    {
        
    }
}

public class CrosswalkLevel : MonoBehaviour
{
    [Header("References")]
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    public Animal _animalPrefab;
    public Transform _A;
    public Transform _B;
    public Crosswalk[] _crosswalks;
    public bool _vertical;

    [Header("Settings")]
    public int _animalsCount = 4;
    public float _time;    
    public float _repeatRate;
    Randomizer _dirRandom;
    private List<Animal> _spawnedAnimals;
    private Transform _startDirection;
    private float _lastOffset;
    private bool _matchDone;
    private int _count;

    SoundManager _sManager;
    SoundClip _goodFXSoundclip;
    SoundClip _badFXSoundclip;

    public event UnityAction OnLevelComplete;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        _dirRandom = new Randomizer(0, 1, false);

        foreach (Crosswalk c in _crosswalks)
        {
            c.Init();
            c.OnCrosswalkClickEvent += CrosswalkClick;
        }
        _spawnedAnimals = new List<Animal>();
        // The first draw is discarded; the second picks _A when it is 0, otherwise _B, and every
        // animal of the level starts there.
        _dirRandom.getRandom(false);
        _startDirection = _dirRandom.getRandom(false) == 0 ? _A : _B;
        InvokeRepeating("SpawnAnimals", _time, _repeatRate);
        SpawnAnimals();
    }

    private void CrosswalkClick(CrosswalkState crosswalkState)
    {
        foreach (Animal a in _spawnedAnimals)
        {
            a._canMove = crosswalkState == CrosswalkState.GREEN;
        }
        if(crosswalkState == CrosswalkState.GREEN)
        {
            _goodFXSoundclip.Play();
        }
        else
        {
            _badFXSoundclip.Play();
        }
    }

    private void SpawnAnimals()
    {
        // Only one animal exists at a time; the repeating call retries until the current one has
        // crossed.
        if (_spawnedAnimals.Count > 0)
            return;
        Animal animal = Instantiate(_animalPrefab);        
        // _lastOffset starts at 0, so offsets run -0.6, 0.6, -0.6, alternating the lane.
        float offset = _lastOffset == -0.6f ? 0.6f : -0.6f;
        animal.Move(_startDirection, offset, _crosswalks, _vertical);
        animal.OnCrossComplete += AnimalCrossComplete;
        _spawnedAnimals.Add(animal);
        _lastOffset = offset;
    }

    private void AnimalCrossComplete(Animal animal)
    {
        _spawnedAnimals.Remove(animal);
        _count++;
        // With the default _animalsCount of 4, the fourth crossing completes the level.
        if (_count >= _animalsCount)
        {
            _matchDone = true;
            Debug.Log("[CrosswalkLevel] LEVEL COMPLETED!");
            CancelInvoke("SpawnAnimals");
            OnLevelComplete?.Invoke();
        }
    }
}
