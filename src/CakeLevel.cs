/*
 * Runs one stage of building a cake. Shapes pop in and become clickable, and a click on one
 * reveals the matching cake piece with a fade and spawns a particle effect. When that effect ends,
 * or the check button is clicked, the shapes are hidden and ElementSelected reports the clicked
 * index. Init must run first, because it wires the mouse handlers and collects the overlays. A
 * non-negative _shapeIndex switches the reveal to a layer nested inside an earlier chosen piece,
 * and level index 3 keeps the stage open while each clicked shape disappears.
 */
using EduUtils.Events;
using System;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using EduUtils.Visual;

public class CakeLevel : AbstractCakeLevel
{
    public ParticleSystemCleaner _effect;
    public ObjectSequence _cakeSequence;
    public GameObject _animTarget;
    public GameObject[] _shapes;
    public GameObject _checkButton;
    /// <summary>
    /// -1 means the clicked shape picks the cake child directly; any other value picks the cake
    /// child, and the click then picks a child inside it.
    /// </summary>
    public int _shapeIndex = -1;
    public int _levelIndex;

    private GameObject[] _overlays;
    private int _clickedShape = -1;
    /// <summary>
    /// Cleared on a shape click so that only one click is handled at a time; it is set back only in
    /// level 3, after the layer fade.
    /// </summary>
    private bool _canClick = true;

    public event UnityAction<int> ElementSelected;
    public event UnityAction OnElementClick;

    public void Init()
    {
        foreach (GameObject go in _shapes)
        {
            go.AddComponent<MouseEventSystem>().MouseEvent += OnShapeClick;
        }

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;

        _overlays = new GameObject[_shapes.Length];
        for (int i = 0; i < _shapes.Length; i++)
        {
            // Each shape's first child is its hover overlay, so _overlays[i] belongs to
            // _shapes[i].
            _overlays[i] = _shapes[i].transform.GetChild(0).gameObject;
        }

        if (_checkButton != null)
        {
            _checkButton.SetActive(true);
            _checkButton.AddComponent<MouseEventSystem>().MouseEvent += OnCheckClick;
        }

        ShowElements();
    }

    private void OnCheckClick(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.CLICK && _canClick)
        {
            // EffectDone ignores its argument, so null is passed; the level closes with the last
            // clicked shape, which is still -1 if none was clicked.
            EffectDone(null);
        }
    }

    private void OnShapeClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && _canClick)
        {
            OnElementClick?.Invoke();

            _canClick = false;
            _clickedShape = Array.IndexOf(_shapes, target);
            _cakeSequence.gameObject.SetActive(true);
            // Example: with _shapeIndex -1 and the third shape clicked, cake child 2 is shown;
            // with _shapeIndex 1, child 1 is shown whichever shape was clicked.
            _cakeSequence.setCurrentChildIndex(_shapeIndex == -1 ? _clickedShape : _shapeIndex);

            if (_animTarget != null) { _animTarget.SetActive(true); }

            if (_shapeIndex == -1)
            {
                _cakeSequence.CurrentChild.GetComponent<SpriteRenderer>().DOFade(1, 1).From(0);
            }

            ParticleSystemCleaner fx = Instantiate(_effect);
            fx.transform.SetParent(_cakeSequence.transform);
            fx.transform.localPosition = new Vector3(2.1f, 0, 0);

            // Outside level 3 the effect's end closes the level; in level 3 the shape just
            // vanishes and the level ends through the check button.
            if (_levelIndex != 3)
            {
                fx.ParticleSystemDone += EffectDone;
            }
            else
            {
                target.SetActive(false);
            }

            if (_shapeIndex != -1)
            {
                ObjectSequence layer = _cakeSequence.CurrentChild.GetComponent<ObjectSequence>();
                layer.setCurrentChildIndex(_clickedShape);

                layer.CurrentChild.GetComponent<SpriteRenderer>().DOFade(1, 1).From(0).OnComplete(() =>
                {
                    // Leaves a copy of the current cake piece, with the new layer visible, in the
                    // scene.
                    Instantiate(_cakeSequence.CurrentChild);
                    if (_levelIndex == 3)
                    {
                        _canClick = true;
                    }
                });
            }
        }

        // This runs for every mouse event, the click included: the overlay shows only on enter or
        // over while clicks are allowed, so it hides right after a click.
        int index = Array.IndexOf(_shapes, target);
        _overlays[index].SetActive(((type == MouseEventType.ENTER || type == MouseEventType.OVER) && _canClick));
    }

    private void EffectDone(ParticleSystemEvent target)
    {
        HideElements();
        ElementSelected?.Invoke(_clickedShape);
    }

    public override void HideElements()
    {
        foreach (GameObject go in _shapes)
        {
            go.SetActive(false);
        }
    }

    public override void ShowElements()
    {
        foreach (GameObject go in _shapes)
        {
            go.SetActive(true);
            // Each shape grows from zero scale with a random delay of up to one second.
            go.transform.DOScale(1, .5f).From(0).SetDelay(UnityEngine.Random.value).SetEase(Ease.OutBack);
        }
    }
}
