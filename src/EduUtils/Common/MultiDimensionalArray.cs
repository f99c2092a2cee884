namespace EduUtils.Common
{
    /// <summary>
    /// One row of a two-dimensional array: a serializable class can hold an array of these, which
    /// Unity cannot do with an array of arrays.
    /// </summary>
    [System.Serializable]
    public class MultiDimensionalArray<T>
    {
        public T[] array;

        public MultiDimensionalArray(int size)
        {
            array = new T[size];
        }
    }
}
