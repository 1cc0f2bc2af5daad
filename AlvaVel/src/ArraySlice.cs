/*
 * Gives a row view over a two-dimensional array: Slice fixes the first index, and the indexer
 * reads and writes that row of the same array in place.
 */
namespace AlvaVel
{
    static class ArraySliceExtent
    {
        public static ArraySlice2D<T> Slice<T>(this T[,] arr, int firstDimension)
        {
            return new ArraySlice2D<T>(arr, firstDimension);
        }
    }

    class ArraySlice2D<T>
    {

        private readonly T[,] arr;
        private readonly int firstDimension;
        private readonly int length;

        public int Length { get { return length; } }

        public ArraySlice2D(T[,] arr, int firstDimension)
        {
            this.arr = arr;
            this.firstDimension = firstDimension;
            // Upper bound plus one counts the second dimension of a zero-based array; a 3x5 array
            // gives 5.
            length = arr.GetUpperBound(1) + 1;
        }

        public T this[int index]
        {
            get
            {
                return arr[firstDimension, index];
            }
            set
            {
                arr[firstDimension, index] = value;
            }
        }
    }
}
