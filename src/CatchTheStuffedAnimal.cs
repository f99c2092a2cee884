using DG.Tweening;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine;

public class CatchTheStuffedAnimal : ZooMainGameScript
{
    #region Fields

    #region Visible In Inspector

    public AudioClip[] _stuffedAnimalsAudioClips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    private SoundClip _goodFXSoundClip;
    private SoundClip _badFXSoundClip;
    public GameObject _relistenButton;
    public Material _grayscaleMaterial;
    public Transform[] _spawnPositions;

    /// <summary>
    /// How many stuffed animals to spawn
    /// 2-4
    /// </summary>
    [Range(2, 4)]
    public int _animalsCount = 4;

    /// <summary>
    /// The claw that will catch the animal
    /// </summary>
    public Claw _claw;

    /// <summary>
    /// The rainbow eye animal prefab that is the "parent" of all animals
    /// </summary>
    public ObjectSequence _stuffedAnimalPrefab;

    /// <summary>
    /// How many rounds to play
    /// </summary>
    public int _rounds;

    /// <summary>
    /// The number of the round that is playing
    /// </summary>
    [ReadOnly] public int _currentRound = 0;

    #endregion Visible In Inspector

    /// <summary>
    /// A list of all the spawned stuffed animals
    /// </summary>
    private List<ObjectSequence> _animals = new List<ObjectSequence>();

    /// <summary>
    /// A Randomizer that will be used to pick a random animal to catch
    /// </summary>
    private Randomizer _animalRandom;

    /// <summary>
    /// The animal that the claw will catch
    /// </summary>
    private ObjectSequence _animalToCatch;

    /// <summary>
    /// If the player can click the animals
    /// </summary>
    private bool _canClick = true;

    /// <summary>
    /// The clip of the animal that the claw will catch
    /// </summary>
    private SoundClip _currentClip;

    /// <summary>
    /// The last animal that the player clicked
    /// </summary>
    private GameObject _lastClickedAnimal;

    private List<GameObject> _clickedAnimals;
    private GameObject _borderHolder;

    #endregion fields

    #region methods

    /// <summary>
    /// Initializes the game
    /// </summary>
    private void Start()
    {
        SoundManager.reset();
        _goodFXSoundClip = SoundManager.getInstance().addSound(_goodFXClip, "SFX");
        _badFXSoundClip = SoundManager.getInstance().addSound(_badFXClip, "SFX");

        _claw.OnCatchComplete += CatchComplete;
        _animalRandom = new Randomizer(_stuffedAnimalPrefab.children);
        _relistenButton.AddComponent<MouseEventSystem>().MouseEvent += PlaySound;
        SpawnStuffedAnimalWave();
    }

    /// <summary>
    /// Called when the claw completed a catch
    /// </summary>
    private void CatchComplete()
    {
        // Each catch before the last round spawns a new wave, so the game runs _rounds waves. For
        // example, with _rounds = 3 there are 3 catches before die(1).
        if (_currentRound < _rounds - 1)
        {
            _currentRound++;
            SpawnStuffedAnimalWave();
            return;
        }
        Debug.Log("Game Over");
        die(1);
    }

    private void PlaySound(GameObject target, MouseEventType type)
    {
        // The clip is not restarted while it is still playing.
        if (type == MouseEventType.CLICK && _canClick && !SoundManager.getInstance().IsPlaying(_currentClip))
        {
            SoundManager.getInstance().Play(_currentClip);
        }
    }

    /// <summary>
    /// Spawns the initial  stuffed animal wave
    /// </summary>
    private void SpawnStuffedAnimalWave()
    {
        _animals = new List<ObjectSequence>();

        // Do animal randomization
        int goodIndex = _animalRandom.getRandom();
        Randomizer othersRandom = new Randomizer(_stuffedAnimalPrefab.children);
        // Blocking the target index keeps the three distractor picks from repeating the animal
        // whose sound is played.
        othersRandom.randomRule.addBlock(goodIndex);
        // Four indices are always drawn; the first _animalsCount of them, the target's among them,
        // are shuffled and spawned.
        int[] indices = new int[]
        {
            goodIndex,
            othersRandom.getRandom(),
            othersRandom.getRandom(),
            othersRandom.getRandom()
        };
        System.Array.Resize(ref indices, _animalsCount);
        ArrayUtils.randomize(ref indices);

        for (int i = 0; i < _animalsCount; i++)
        {
            // _spawnPositions must hold at least _animalsCount entries; each animal uses the
            // position at its own index.
            ObjectSequence newAnimal = Instantiate(_stuffedAnimalPrefab, _spawnPositions[i].position, transform.rotation);

            // From() makes the animal tween from scale 1 to its prefab scale. The random delay of
            // up to 1 s staggers the animals so they don't pop in together.
            newAnimal.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack).SetDelay(Random.value).From();

            newAnimal.setCurrentChildIndex(indices[i]);
            // The click handler sits on the visible child, so OnAnimalClick receives the child and
            // has to look up the ObjectSequence on its parent.
            newAnimal.CurrentChild.AddComponent<MouseEventSystem>().MouseEvent += OnAnimalClick;

            _animals.Add(newAnimal);
        }

        // The target is found by matching the child index, which works because goodIndex is shown
        // on exactly one spawned animal.
        _animalToCatch = _animals.Find(e => e.CurrentChildIndex == goodIndex); // Get the animal by index

        Debug.Log("Animal to catch: " + _animalToCatch.CurrentChild.name);
        // Previous round clips are cleared before the new target clip is registered.
        SoundManager.getInstance().CleanUp();

        // Get the clip of the animal to catch
        _currentClip = SoundManager.getInstance().addSound(_stuffedAnimalsAudioClips[goodIndex], "SFX");
        _canClick = true;

        _clickedAnimals = new List<GameObject>();
        // Plays the target sound once at round start. Passing null is fine because PlaySound
        // ignores the target.
        PlaySound(null, MouseEventType.CLICK);
    }

    /// <summary>
    /// Handles the click on a stuffed animal
    /// </summary>
    /// <param name="target"></param>
    /// <param name="type"></param>
    private void OnAnimalClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            // If the claw is catching something, return
            if (_claw._catching)
                return;

            // Check the parent for the ObjectSequence component
            var parent = target.transform.parent.GetComponent<ObjectSequence>();

            if (parent != null)
            {
                if (parent == _animalToCatch) // Good Job.
                {
                    CreateBorder(target);

                    _goodFXSoundClip.Play();

                    // Do The catch
                    _claw.DoCatch(parent.transform, parent);

                    // Hide others
                    foreach (var animal in _animals)
                    {
                        if (animal != parent)
                        {
                            // Losers fade out with random delays and are destroyed only after
                            // their fade completes.
                            animal.CurrentChild.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).SetEase(Ease.InBack).SetDelay(Random.value).OnComplete(() =>
                            {
                                Destroy(animal.gameObject);
                            });
                        }
                    }
                }
                else // Not good
                {
                    // Make it gray
                    if (_clickedAnimals.Contains(target))
                    {
                        return;
                    }
                    _clickedAnimals.Add(target);
                    target.GetComponent<SpriteRenderer>().material = _grayscaleMaterial;
                    _badFXSoundClip.Play();
                }
            }
        }
    }

    private void CreateBorder(GameObject target)
    {
        // Destroy the previous border
        if (_borderHolder != null)
        {
            Destroy(_borderHolder);
        }

        // The border is a copy of the clicked sprite, parented to it and centred on it.
        _borderHolder = Instantiate(target, target.transform);
        _borderHolder.transform.localPosition = Vector3.zero;

        var sr = _borderHolder.GetComponent<SpriteRenderer>();
        sr.color = Color.black;
        // It draws behind the original, and the 1.05 scale leaves a black rim showing around the
        // sprite.
        sr.sortingOrder = -1;

        _borderHolder.transform.localScale = new Vector3(1.05f, 1.05f, 1);
        // The copy also carries the collider, so it is disabled to keep the border from receiving
        // clicks.
        _borderHolder.GetComponent<Collider2D>().enabled = false;
    }

    #endregion methods
}
