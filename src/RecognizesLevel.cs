/*
 * Runs one level of the sound recognition game. Its shapes are ObjectSequences whose active child
 * is an animal; after a shuffle, the first _goodAnimalsCount shapes show the target animal and the
 * rest show other random animals. StartLevel shuffles the shapes, records their scales and hooks
 * their mouse events; a coroutine then assigns animals and tweens them in, allowing clicks once
 * every shape is back at its recorded scale. Each click reports right or wrong through OnClick,
 * and OnLevelComplete fires once every target shape has been clicked. While clicks are allowed,
 * hovering grows and shrinks the shapes.
 */
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class RecognizesLevel : MonoBehaviour
{
    #region events

    public event UnityAction OnLevelComplete;

    public event UnityAction<bool> OnClick;

    #endregion events

    #region fields

    public ParticleSystemCleaner _starsEffect;

    public ObjectSequence[] _animalShapes;

    private List<ObjectSequence> _animalsObjectSequenceList;
    private SpriteRenderer _shapeRenderer;
    /// <summary>
    /// The number of shapes that show the target; it must not exceed the shape count minus one, or
    /// ShowLevel logs an error and stops.
    /// </summary>
    public int _goodAnimalsCount;

    private Vector3[] _shapesOriginalScales;
    public Color _correctColor;

    /// <summary>
    /// Stays -1 until ShowLevel sets it; AnimalRecognizesBySound treats -1 as having no voice to
    /// play.
    /// </summary>
    private int _selectedAnimalIndex = -1;
    private bool _canClick = true;
    public Material _grayScaleMaterial;

    public int SelectedAnimalIndex { get => _selectedAnimalIndex; private set => _selectedAnimalIndex = value; }

    #endregion fields

    #region methods

    public void StartLevel(int animalIndex)
    {
        _canClick = false;

        // Shuffled before the scales are recorded, so each scale stays at its shape's index.
        ArrayUtils.randomize(ref _animalShapes);
        _shapesOriginalScales = new Vector3[_animalShapes.Length];
        for (int i = 0; i < _animalShapes.Length; i++)
        {
            _shapesOriginalScales[i] = _animalShapes[i].transform.localScale;
            _animalShapes[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += OnAnimalClick;
        }
        // Turns on mouse move capture in the shared processor, which the hover scaling in
        // OnAnimalClick relies on.
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        StartCoroutine(ShowLevel(animalIndex));
    }

    private IEnumerator ShowLevel(int animalIndex)
    {
        _animalsObjectSequenceList = new List<ObjectSequence>();
        // The other animals are drawn from the first shape's children, with the target index
        // passed to addBlock.
        Randomizer otherAnimalsRandom = new Randomizer(_animalShapes[0].children);

        SelectedAnimalIndex = animalIndex;

        otherAnimalsRandom.randomRule.addBlock(SelectedAnimalIndex);
        if (_goodAnimalsCount > _animalShapes.Length - 1)
        {
            Debug.LogError("ToAsk is greater than the number of animals");
            yield break;
        }

        for (int i = 0; i < _animalShapes.Length; i++)
        {
            ObjectSequence animalShape = _animalShapes[i];
            // Indices below _goodAnimalsCount get the target. For example, _goodAnimalsCount 2
            // gives 2 target shapes.
            animalShape.setCurrentChildIndex(i < _goodAnimalsCount ? SelectedAnimalIndex : otherAnimalsRandom.getRandom());
            if (i < _goodAnimalsCount)
            {
                _animalsObjectSequenceList.Add(animalShape);
            }
            animalShape.transform.DOScale(animalShape.transform.localScale.x, .5f).From().SetEase(Ease.OutBack).SetDelay(Random.Range(0f, 0.25f));
            // Yields one frame per shape, so the shapes start their tweens on successive frames.
            yield return null;
        }
        // Each shape's recorded scale is found through Array.IndexOf, which matches because the
        // shuffle happened before the scales were recorded.
        yield return new WaitUntil(() => _animalShapes.All(x => x.transform.localScale == _shapesOriginalScales[System.Array.IndexOf(_animalShapes, x)]));
        _canClick = true;
    }

    private void OnAnimalClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (_canClick)
            {
                _shapeRenderer = target.GetComponent<SpriteRenderer>();
                // Sends true when the clicked shape's child index equals the target index.
                OnClick?.Invoke(target.CurrentChildIndex == SelectedAnimalIndex);
                if (target.CurrentChildIndex == SelectedAnimalIndex)
                {
                    _animalsObjectSequenceList.Remove(target);
                    // With _goodAnimalsCount 2, the list starts with two shapes, so the second
                    // correct click empties it and completes the level.
                    if (_animalsObjectSequenceList.Count == 0)
                    {
                        _canClick = false;
                        OnLevelComplete?.Invoke();
                        Debug.Log("Level complete");
                    }

                    _shapeRenderer.DOColor(_correctColor, 1f);

                    Instantiate(_starsEffect, target.transform.position, transform.rotation);
                    Debug.Log("Correct");
                }
                else
                {
                    SpriteRenderer[] spriteRenderers = target.GetComponentsInChildren<SpriteRenderer>();
                    foreach (SpriteRenderer spriteRenderer in spriteRenderers)
                    {
                        spriteRenderer.material = _grayScaleMaterial;
                    }
                    Debug.Log("Wrong");
                }
                // Each shape is unsubscribed after its first click, so it answers only once and
                // gets no further hover scaling.
                target.GetComponent<SequenceMouseEvent>().MouseEvent -= OnAnimalClick;
            }
        }

        // Hover reacts only while clicks are allowed; DOKill stops any running scale tween first
        // so grow and shrink tweens don't overlap.
        if (_canClick)
        {
            if (type == MouseEventType.ENTER)
            {
                target.transform.DOKill();
                target.transform.DOScale(target.transform.localScale.x + 0.05f, .25f).SetEase(Ease.OutExpo);
            }
            else if (type == MouseEventType.EXIT)
            {
                target.transform.DOKill();
                // On exit the shape goes back to its recorded scale rather than shrinking by 0.05,
                // so repeated enter and exit events can't drift its size.
                target.transform.DOScale(_shapesOriginalScales[System.Array.IndexOf(_animalShapes, target)], .25f).SetEase(Ease.OutExpo);
            }
        }
    }

    #endregion methods
}
