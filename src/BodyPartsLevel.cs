/*
 * Runs one level of a find-the-body-part game: parts are asked for in random order, clicks are
 * checked against the asked part, and each found part is swapped for its matching entry in
 * `_disabledParts`. `_clickableParts`, `_partBorders` and `_disabledParts` are parallel arrays
 * sharing one index. The owner follows progress through OnAsk, OnSelect and OnLevelComplete.
 * StartLevel must run once, before any click, to attach handlers and collect borders.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using UnityEngine;
using EduUtils.Visual;
using EduUtils;
using System;
using UnityEngine.Events;
using DG.Tweening;

public class BodyPartsLevel : MonoBehaviour
{
    public ParticleSystemCleaner _starsEffect;

    public GameObject[] _clickableParts;
    public GameObject[] _disabledParts;
    private Randomizer _partRandom;
    private bool _canClick = true;
    public event UnityAction<Transform> OnLevelComplete;
    public event UnityAction<int> OnAsk;
    public event UnityAction<bool> OnSelect;
    private GameObject[] _partBorders;
    private GameObject _oldPartClicked;
    /// <summary>
    /// Each part's first child is taken as its hover border; each part pops in with a half-second
    /// scale from 0, and a random delay of 0 to 1 second staggers the parts.
    /// </summary>
    public void StartLevel()
    {
        foreach (var go in _clickableParts)
        {
            go.AddComponent<MouseEventSystem>().MouseEvent += OnPartClick;
        }
        _partBorders = new GameObject[_clickableParts.Length];
        int index = 0;
        foreach (var go in _clickableParts)
        {
            var child = go.transform.GetChild(0).gameObject;
            _partBorders[index] = child;
            go.transform.DOScale(1, .5f).SetEase(Ease.OutBack).From(0).SetDelay(UnityEngine.Random.value);
            index++;
        }

        _partRandom = new Randomizer(_clickableParts, false);
        // Move events are turned on so the hover branch of OnPartClick receives ENTER and OVER.
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        DoAsk();
    }
    private void DoAsk()
    {
        int qIndex = _partRandom.getRandom();
        foreach (var go in _partBorders)
            go.SetActive(false);
        OnAsk?.Invoke(qIndex);
        Debug.Log("Ask: " + _clickableParts[qIndex].name);
    }

    private void OnPartClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && _canClick)
        {
            int index = Array.IndexOf(_clickableParts, target);
            if (index == -1)
            {
                Debug.LogError("Clicked on a part that is not in the list");
                return;
            }

            // The index the randomizer's rule reports as its last block is taken as the asked
            // part, the same draw DoAsk sent through OnAsk.
            if (index == _partRandom.randomRule.getLastBlock())
            {
                Debug.Log("Correct");
                OnSelect?.Invoke(true);
                _oldPartClicked = null;
                Instantiate(_starsEffect, target.transform.position, transform.rotation);
                var children = target.GetComponentsInChildren<SpriteRenderer>();
                // The found part stops listening, fades its sprites over one second and is then
                // deactivated, while its disabled counterpart fades in with a star effect parented
                // to it.
                target.GetComponent<MouseEventSystem>().MouseEvent -= OnPartClick;
                foreach (var child in children)
                {
                    child.DOFade(0, 1).OnComplete(() => target.SetActive(false));
                }
                Instantiate(_starsEffect, _disabledParts[index].transform).transform.localPosition = Vector3.zero;
                _disabledParts[index].SetActive(true);
                foreach (var child in _disabledParts[index].GetComponentsInChildren<SpriteRenderer>())
                {
                    child.DOFade(1, 1).From(0);
                }

                if (AllPartsFound())
                {
                    var mainTransform = _disabledParts[0].transform.parent;
                    // When all parts are found, the parent of `_disabledParts[0]` glides to the
                    // world origin before OnLevelComplete fires; otherwise the next question comes
                    // one second later.
                    mainTransform.DOMove(Vector3.zero, 1).OnComplete(() => OnLevelComplete?.Invoke(mainTransform));
                }
                else
                {
                    Invoke("DoAsk", 1f);
                }
            }
            else
            {
                // Only an immediate repeat on the same wrong part is silent: wrong clicks on A,
                // then B, then A play the bad sound three times.
                if (_oldPartClicked == target) return;
                Debug.Log("Wrong");
                OnSelect?.Invoke(false);
                _oldPartClicked = target;
            }
        }

        // Runs for every event type, clicks included, so a border shows only while the pointer is
        // on a part and is hidden on a click or exit.
        if (_canClick)
        {
            int index = Array.IndexOf(_clickableParts, target);
            if (index == -1)
            {
                Debug.LogError("Clicked on a part that is not in the list");
                return;
            }
            _partBorders[index].SetActive((type == MouseEventType.ENTER || type == MouseEventType.OVER));
        }
    }

    /// <summary>
    /// True only when every disabled part is active; an empty `_disabledParts` counts as complete.
    /// </summary>
    private bool AllPartsFound()
    {
        foreach (var go in _disabledParts)
        {
            if (!go.activeSelf)
            {
                return false;
            }
        }
        return true;
    }
}
