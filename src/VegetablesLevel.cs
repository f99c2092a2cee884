/*
 * Runs one round of pair matching over the _shapes templates. StartLevel clones each template onto
 * a shuffled template position and shows the given child index on it. OnShapeClick gathers two
 * picks and reports a GroupSelected result. DeselectWithDelay then locks all shapes, waits, and
 * clears the picks. When every clone is found, the level finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class VegetablesLevel : MonoBehaviour
{
    public ClickableShape[] _shapes;

    private ClickableShape _firstSelected, _secondSelected;
    private List<ClickableShape> _spawnedShapes;

    public event UnityAction OnLevelComplete;
    public event UnityAction<bool, int> GroupSelected;

    /// <summary>
    /// indexes needs one entry per template. Card-named templates must fit the odd-index slots and
    /// the others the even-index slots, or the position lookups go out of range.
    /// </summary>
    public void StartLevel(int[] indexes)
    {
        _spawnedShapes = new List<ClickableShape>();

        Vector3[] topPositions = GetTopPositions();
        Vector3[] bottomPositions = GetBottomPositions();

        ArrayUtils.randomize(ref topPositions);
        ArrayUtils.randomize(ref bottomPositions);

        int indexTop = 0, indexBottom = 0;

        for (int i = 0; i < _shapes.Length; i++)
        {
            var obj = Instantiate(_shapes[i]);

            // Card shapes take the top slots and everything else takes the bottom slots.
            if (obj.name.StartsWith("card"))
            {
                obj.transform.position = topPositions[indexTop];
                indexTop++;
            }
            else
            {
                obj.transform.position = bottomPositions[indexBottom];
                indexBottom++;
            }

            obj.gameObject.SetActive(true);
            obj.transform.DOScale(1f, 0.5f).From(0f);

            // The child index is set before Init, because Init reads the current child to build
            // the border.
            obj.setCurrentChildIndex(indexes[i]);
            obj.Init();
            obj.OnClick += OnShapeClick;

            _spawnedShapes.Add(obj);
        }

        _firstSelected = null;
        _secondSelected = null;
    }

    /// <summary>
    /// Odd template indexes give the top slots; with 6 templates these are indexes 1, 3 and 5.
    /// </summary>
    private Vector3[] GetTopPositions()
    {
        List<Vector3> list = new List<Vector3>();
        for (int i = 0; i < _shapes.Length; i++)
        {
            if (i % 2 != 0)
            {
                list.Add(_shapes[i].transform.position);
            }
        }

        return list.ToArray();
    }

    /// <summary>
    /// Even template indexes give the bottom slots, for example 0, 2 and 4 out of 6.
    /// </summary>
    private Vector3[] GetBottomPositions()
    {
        List<Vector3> list = new List<Vector3>();
        for (int i = 0; i < _shapes.Length; i++)
        {
            if (i % 2 == 0)
            {
                list.Add(_shapes[i].transform.position);
            }
        }

        return list.ToArray();
    }

    private void OnShapeClick(int index, ShapeType type, ClickableShape shape)
    {
        // The first click fills the first pick, and any later click overwrites the second until
        // the picks are cleared.
        if (_firstSelected == null)
        {
            _firstSelected = shape;
        }
        else
        {
            _secondSelected = shape;
        }

        if (_firstSelected && _secondSelected)
        {
            // Picking the same shape twice counts as an error and unlocks with no delay.
            if (_firstSelected == _secondSelected)
            {
                StartCoroutine(DeselectWithDelay(0f));
                if (GroupSelected != null)
                    GroupSelected(false, -1);
                return;
            }

            // Two shapes of the same type never pair, so this is an error with a one-second lock.
            if (_firstSelected._targetType == _secondSelected._targetType)
            {
                StartCoroutine(DeselectWithDelay(1f));
                if (GroupSelected != null)
                    GroupSelected(false, -1);
                return;
            }

            // Different types with the same child index form a pair, and that shared index is
            // passed on as the sound index.
            if (_firstSelected.CurrentChildIndex == _secondSelected.CurrentChildIndex)
            {
                Debug.Log("GOOD!");

                if (GroupSelected != null)
                    GroupSelected(true, _firstSelected.CurrentChildIndex);

                // The image shape's nested sequence returns to child 0 and the other shape hides;
                // both are then marked found and stop listening.
                if (_firstSelected._targetType == ShapeType.IMAGE)
                {
                    _firstSelected.TempSequence.setCurrentChildIndex(0);
                    _secondSelected.gameObject.SetActive(false);
                }
                else
                {
                    _secondSelected.TempSequence.setCurrentChildIndex(0);
                    _firstSelected.gameObject.SetActive(false);
                }

                _firstSelected.Deselect();
                _secondSelected.Deselect();

                _firstSelected.BlockEvents();
                _secondSelected.BlockEvents();
            }
            else
            {
                if (GroupSelected != null)
                    GroupSelected(false, -1);
            }


            // Reached on both a match and a mismatch, so clicks stay locked for a second before
            // the picks clear.
            StartCoroutine(DeselectWithDelay(1f));
        }
    }

    private IEnumerator DeselectWithDelay(float delay)
    {
        foreach (var s in _spawnedShapes)
        {
            s._canClick = false;
        }
        yield return new WaitForSeconds(delay);
        foreach (var s in _spawnedShapes)
        {
            s.Deselect();
        }

        _firstSelected = null;
        _secondSelected = null;

        // The level ends only when every clone is found, and only after all ParticleSystemCleaner
        // objects are gone, before the clones are destroyed.
        if (_spawnedShapes.All(x => x.Found))
        {
            yield return new WaitUntil(()=> FindObjectsOfType<ParticleSystemCleaner>().Length == 0);

            foreach (var s in _spawnedShapes)
            {
                Destroy(s.gameObject);
            }
            if (OnLevelComplete != null)
                OnLevelComplete();
        }

    }
}
