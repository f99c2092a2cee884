/*
 * A clickable shape for pair matching. Init builds a border from a darkened, slightly enlarged
 * copy of the shown sprite, subscribes to mouse events and clears the selection. The border
 * appears on hover while the shape is clickable and unselected, and it stays on after a release
 * until Deselect. Each release while clickable raises OnClick with the clicked sequence's child
 * index, the target type and this shape. BlockEvents marks the shape found and unsubscribes it.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class ClickableShape : ObjectSequence
{
    private GameObject _border;
    public ObjectSequence TempSequence { get; private set; }
    public ShapeType _targetType;
    private bool _selected;

    public event UnityAction<int, ShapeType, ClickableShape> OnClick;
    private bool found;

    public bool Found
    {
        get { return found; }
        private set { found = value; }
    }

    public void Init()
    {
        // Image shapes hold a nested sequence inside their current child, and the border copies
        // that sequence's shown child instead.
        if (_targetType == ShapeType.IMAGE)
        {
            TempSequence = CurrentChild.GetComponent<ObjectSequence>();
        }

        // Calling Init again replaces the earlier border instead of keeping both.
        if (_border != null)
        {
            Destroy(_border);
        }

        Found = false;
        _border = CreateBorder();

        gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += OnCardClick;
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;

        Deselect();
    }

    private void OnCardClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.UP && _canClick)
        {
            Select();

            if (OnClick != null)
                OnClick(target.CurrentChildIndex, _targetType, this);
        }

        // Hover events toggle the border only while the shape is unselected, so a selected shape
        // keeps its border.
        if (_canClick && !_selected)
        {
            _border.SetActive(type == MouseEventType.ENTER || type == MouseEventType.OVER);
        }
    }

    private GameObject CreateBorder()
    {
        GameObject copy = Instantiate(_targetType == ShapeType.IMAGE ? TempSequence.CurrentChild : CurrentChild);
        copy.SetActive(false);
        copy.transform.parent = CurrentChild.transform;
        copy.transform.localPosition = Vector2.zero;
        // The copy is 5% larger, half-transparent black and uses sortingOrder -1, so it forms the
        // border rim.
        copy.transform.localScale = new Vector3(1.05f, 1.05f, 1f);
        copy.transform.localRotation = Quaternion.identity;

        SpriteRenderer sp = copy.GetComponent<SpriteRenderer>();

        sp.sortingOrder = -1;
        Color c = Color.black;
        c.a = 0.5f;
        sp.color = c;
        return copy;
    }

    private void Select()
    {
        _selected = true;
        _border.SetActive(true);
    }

    public void Deselect()
    {
        _selected = false;
        // Deselect also restores _canClick, which ends any click lock set on this shape.
        _canClick = true;
        if (_border != null)
            _border.SetActive(false);
    }

    public void BlockEvents()
    {
        Found = true;
        gameObject.GetComponent<SequenceMouseEvent>().MouseEvent -= OnCardClick;
    }

    public bool _canClick = true;
}
