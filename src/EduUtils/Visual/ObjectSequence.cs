using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Shows one of its direct children at a time: the current child.
    /// </summary>
    public class ObjectSequence : MonoBehaviour
    {
        [SerializeField]
        int _currentChildIndex;

        /// <summary>The direct children, in order.</summary>
        public GameObject[] children
        {
            get
            {
                var list = new GameObject[transform.childCount];
                for (int i = 0; i < list.Length; i++)
                {
                    list[i] = transform.GetChild(i).gameObject;
                }
                return list;
            }
        }

        public int CurrentChildIndex => _currentChildIndex;

        public GameObject CurrentChild => transform.GetChild(_currentChildIndex).gameObject;

        /// <summary>Shows that child and hides the others.</summary>
        public void setCurrentChildIndex(int index)
        {
            _currentChildIndex = index;
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(i == index);
            }
        }

        public void setRandomCurrentChildIndex()
        {
            setCurrentChildIndex(Random.Range(0, transform.childCount));
        }
    }
}
