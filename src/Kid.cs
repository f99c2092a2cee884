/*
 * Shows dirt spots on a child figure and cleans them one at a time. ShowDirt activates dirtCount
 * spots, in inspector order or shuffled, and records a cleaner type for each. Clean plays the
 * matching cleaner object for the length of its animation, then either hides the spot or, for
 * hair, switches it to its second child. OnCleanComplete then reports whether every spot counted
 * by ShowDirt has been cleaned. _dirtsOriginal keeps the inspector order that the dirt indexes and
 * cleaner types depend on.
 */
using System;
using System.Collections;
using System.Linq;
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class Kid : MonoBehaviour
{
    public GameObject _hairCleaner;
    public GameObject _handCleaner;
    public GameObject _noseCleaner;
    public GameObject _teethCleaner;
    
    public GameObject[] _dirts;
    public GameObject[] _dirtsOriginal;
    /// <summary>
    /// Filled by ShowDirt: entry i is the original position of the i-th shown spot, cast to
    /// CleanerType, so the original dirt order must follow the enum order.
    /// </summary>
    public CleanerType[] _cleanerTypes;

    public GameObject _currentSelectedDirt;

    private int _cleaned;
    private int _toClean;

    public event UnityAction<bool> OnCleanComplete;
    
    public bool IsClean { get { return _cleaned >= _toClean; } }

    void Awake()
    {
        // The copy is taken before any shuffle, so that original indexes stay fixed.
        _dirtsOriginal = _dirts.ToArray();
    }

    public void ShowDirt(int dirtCount, bool randomDirt)
    {
        foreach (GameObject d in _dirts)
        {
            d.SetActive(false);
        }

        _dirts = randomDirt ? _dirts.OrderBy(x => UnityEngine.Random.value).ToArray() : _dirtsOriginal;
        // The spot whose name starts with hair is shown even when it falls outside the first
        // dirtCount spots, though it is then not counted in _toClean.
        _dirts.Where(e => e.name.StartsWith("hair")).FirstOrDefault().SetActive(true);
        _cleanerTypes = new CleanerType[dirtCount];

        for (int i = 0; i < dirtCount; i++)
        {
            _dirts[i].SetActive(true);
            
            if(_dirts[i].name.StartsWith("hair"))
            {
                _dirts[i].GetComponent<ObjectSequence>().setCurrentChildIndex(0);
            }

            // Example: if the first shuffled spot was third in the original array,
            // _cleanerTypes[0] becomes (CleanerType)2.
            int index = Array.IndexOf(_dirtsOriginal, _dirts[i]);
            _cleanerTypes[i] = (CleanerType)index ;
        }

        // IsClean turns true after dirtCount calls to Clean, because each call counts up at once,
        // before its animation ends.
        _toClean = dirtCount;
        _cleaned = 0;
    }

    public void Clean(CleanerType cleanerType, int dirtIndex)
    {
        GameObject cleanerObject = null;

        switch (cleanerType)
        {
            case CleanerType.HAIR:
                cleanerObject = _hairCleaner;
                break;
            case CleanerType.HAND_WASH:
                cleanerObject = _handCleaner;
                break;
            case CleanerType.NOSE_WIPE:
                cleanerObject = _noseCleaner;
                break;
            case CleanerType.TEETH_WASH:
                cleanerObject = _teethCleaner;
                break;
        }

        // dirtIndex refers to the original array, not the shuffled one.
        _currentSelectedDirt = _dirtsOriginal[dirtIndex];

        _cleaned++;
        StartCoroutine(ProcessCleanRoutine(cleanerObject, cleanerType));
    }

    private IEnumerator ProcessCleanRoutine(GameObject cleanTarget, CleanerType type)
    {
        cleanTarget.SetActive(true);
        // Waits for the length of the cleaner's current animator state; hair uses half of it.
        float duration = cleanTarget.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).length;

        if (type == CleanerType.HAIR)
        {
            duration /= 2;
        }

        if (type != CleanerType.HAIR)
        {
            // Includes inactive children, so every sprite of the spot fades over the same
            // duration.
            SpriteRenderer[] renderers = _currentSelectedDirt.GetComponentsInChildren<SpriteRenderer>(true);
            foreach(SpriteRenderer sr in renderers)
            {
                sr.DOFade(0, duration);
            }
        }
        
        yield return new WaitForSeconds(duration);

        cleanTarget.SetActive(false);

        if (type == CleanerType.HAIR)
        {
            _currentSelectedDirt.GetComponent<ObjectSequence>().setCurrentChildIndex(1);
        }
        else
        {
            _currentSelectedDirt.SetActive(false);
        }

        OnCleanComplete?.Invoke(IsClean);
    }
}
