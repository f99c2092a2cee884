/*
 * Runs cleaning rounds in which a random kid appears with dirt and the player picks the cleaning
 * tools it needs. Each shape's index in `_cleanUpShapes` is cast to CleanerType, and a pick is
 * good when the kid lists that type and it has not been used yet this round. A good pick locks
 * clicking until the kid answers through OnCleanComplete. A clean kid advances the round, and 1.5
 * seconds later a fade screen covers the swap: fully visible hides the shapes and spawns the next
 * kid, then invisible again restores the shapes and unlocks clicks.
 */
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class KidsCleanUpGame : ZooMainGameScript
{
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    private SoundClip _goodFXSoundClip;
    private SoundClip _badFXSoundClip;


    public ObjectSequence _kidPrefab;
    public ParticleSystemCleaner _clickGoodEffect;
    public ParticleSystemCleaner _clickBadEffect;
    public Material _grayMaterial;
    public Material _defMaterial;

    public GameObject[] _cleanUpShapes;

    private int _roundIndex;
    private ObjectSequence _spawnedKid;
    private Kid _kid;

    public bool _test;
    public int _testIndex;
    /// <summary>
    /// Dirt count per round: round 0 shows 1, round 1 shows 2, and rounds 2 and 3 show 3; the
    /// length, 4, sets how many rounds are played.
    /// </summary>
    readonly int[] _roundDirtsCount = { 1, 2, 3, 3 };
    private FadeScreen _fsScreen;

    private bool _canClick = true;

    SoundManager _sManager;

    private List<GameObject> _badClicks = new List<GameObject>();

    private List<CleanerType> _cleaned = new List<CleanerType>();

    private void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _goodFXSoundClip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundClip = _sManager.addSound(_badFXClip, "SFX");
        foreach (var go in _cleanUpShapes)
        {
            go.AddComponent<MouseEventSystem>().MouseEvent += OnShapeClick;
        }
        _fsScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Layer9");
        _fsScreen.FadeEvent += FadeDone;
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        // The first kid appears without a fade.
        PutQuestion();
    }

    private void FadeDone(FadeScreen target, FadeState state)
    {
        if (state == FadeState.VISIBLE)
        {
            foreach (var go in _cleanUpShapes)
            {
                go.SetActive(false);
            }
            PutQuestion();
        }
        else if (state == FadeState.INVISIBLE)
        {
            foreach (var go in _cleanUpShapes)
            {
                go.SetActive(true);
                go.transform.rotation = Quaternion.identity;
                // Shapes grayed and tilted by wrong picks get their default material and upright
                // rotation back for the new round.
                go.GetComponent<SpriteRenderer>().material = _defMaterial;
            }
            _canClick = true;
        }
    }

    private void PutQuestion()
    {
        if (_spawnedKid != null) Destroy(_spawnedKid.gameObject);

        _spawnedKid = Instantiate(_kidPrefab);
        _spawnedKid.setRandomCurrentChildIndex();
        _kid = _spawnedKid.CurrentChild.GetComponent<Kid>();
        // With `_test` set, `_testIndex` replaces the round's dirt count.
        _kid.ShowDirt(_test ? _testIndex : _roundDirtsCount[_roundIndex], true);
        _kid.OnCleanComplete += CleanComplete;
        // Both lists are renewed each round so wrong picks and used tools do not carry over.
        _badClicks = new List<GameObject>();
        _cleaned = new List<CleanerType>();
    }

    private void CleanComplete(bool isClean)
    {
        if (isClean)
        {
            Debug.Log("Kid is clean.");
            _roundIndex++;
            // After the fourth clean kid, `_roundIndex` reaches 4, equal to the table length, and
            // the game ends instead of fading.
            if (_roundIndex >= _roundDirtsCount.Length)
            {
                Debug.Log("GAME DONE!");
                die(1);
            }
            else
            {
                Invoke("CleanDone", 1.5f);
            }
        }
        else
        {
            // A kid not yet clean unlocks clicks so the next tool can be picked.
            _canClick = true;
        }
    }

    private void CleanDone()
    {
        _fsScreen.FadeInOut(.7f, .5f);
    }

    private void OnShapeClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && _canClick)
        {
            int clickedType = System.Array.IndexOf(_cleanUpShapes, target);
            // Shape order must match CleanerType order; for example, the third shape becomes
            // CleanerType value 2.
            CleanerType ct = (CleanerType)clickedType;
            // A tool already used this round counts as a wrong pick.
            if (IsValidType(ct) && !_cleaned.Contains(ct))
            {
                _goodFXSoundClip.Play();
                _canClick = false;
                Instantiate(_clickGoodEffect, target.transform.position, transform.rotation);
                _kid.Clean(ct, clickedType);
                _cleaned.Add(ct);
            }
            else
            {
                // Each wrong shape is penalized once per round and then stays gray and tilted.
                if (_badClicks.Contains(target)) return;

                _badClicks.Add(target);
                _badFXSoundClip.Play();
                Instantiate(_clickBadEffect, target.transform.position, transform.rotation);
                target.GetComponent<SpriteRenderer>().material = _grayMaterial;
                // Killing running tweens first keeps a hover wobble from overriding the penalty
                // tilt.
                target.transform.DOKill();
                target.transform.rotation = Quaternion.identity;
                target.transform.DORotate(new Vector3(0, 0, Random.value < 0.5f ? -10 : 10), 0.25f);
            }
        }

        // Hover wobble is skipped for grayed shapes and while clicks are locked: ENTER tilts the
        // shape 10 degrees either way at random, and EXIT straightens it.
        if (_canClick && !_badClicks.Contains(target))
        {
            if (type == MouseEventType.ENTER)
            {
                target.transform.DOKill();
                target.transform.rotation = Quaternion.identity;
                target.transform.DORotate(new Vector3(0, 0, Random.value < 0.5f ? -10 : 10), 0.25f).SetEase(Ease.OutBack);
            }
            else if (type == MouseEventType.EXIT)
            {
                target.transform.DOKill();
                target.transform.DORotate(Vector3.zero, 0.25f).SetEase(Ease.OutBack);
            }
        }
    }

    private bool IsValidType(CleanerType type)
    {
        foreach (var ct in _kid._cleanerTypes)
        {
            if (ct == type) return true;
        }
        return false;
    }
}
