namespace Valbeza.Matrices
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides some functionality for converting between 1-Dimensional indexed item sets and 2 dimensional matrixes.
    /// </summary>
    public class MatrixHelper
    {
        /// <summary>
        /// Used to convert between column based indexing and row based indexing.
        /// </summary>
        /// <typeparam name="T"> Type of the elements of the vector. </typeparam>
        /// <param name="rows">The number of rows the resultant matrix will (should) have.</param>
        /// <param name="columns">The number of columns the resultant matrix will (should) have.</param>
        /// <param name="elements">The array of elements that comprise the vector or Matrix.</param>
        /// <returns>An array containing the elements of the Matrix in column major order.</returns>
        public static T[] SwapRowsColumns<T>(int rows, int columns, IEnumerable<T> elements)
        {
            // Sized from rows and columns rather than from the sequence, so the count check below
            // can tell when the sequence ran short.
            T[] array = new T[rows * columns];
            int position = 0;
            foreach (var e in elements)
            {
                array[position++] = e;
            }

            // Any slot not filled by the sequence would silently hold default(T), so a short
            // sequence is rejected before the reorder.
            if (array.Length > position)
            {
                throw new ArgumentException("Too few elements passed in");
            }

            // The array overload does the reordering; this overload only materialises the sequence
            // at the requested size.
            return SwapRowsColumns(rows, columns, array);
        }

        /// <summary>
        /// Used to convert between column based indexing and row based indexing.
        /// </summary>
        /// <typeparam name="T"> Type of the elements of the vector. </typeparam>
        /// <param name="rows">The number of rows the resultant matrix will (should) have.</param>
        /// <param name="columns">The number of columns the resultant matrix will (should) have.</param>
        /// <param name="elements">The array of elements that comprise the vector or Matrix.</param>
        /// <returns>An array containing the elements of the Matrix in column major order.</returns>
        public static T[] SwapRowsColumns<T>(int rows, int columns, T[] elements)
        {
            // Same length as the input, because a reorder only moves elements and never adds or
            // drops any.
            var resultant = new T[elements.Length];

            // Copy the elements of the specified vector or matrix to the relevant indices in the output vector.
            for (int i = 0; i < elements.Length; i++)
            {
                // Input: A single 2 row two column matrix giving this Row Major array:
                //      [1][2]
                //      [3][4]
                //
                // #Elements = 4.
                //
                // 1. index 0 maps to row 0 col 0 because 0 / 2 = 0 and 0 % 2 = 0
                // 2. index 1 maps to row 0 col 1 because 1 / 2 = 0 and 1 % 2 = 1
                // 3. index 2 maps to row 1 col 0 because 2 / 2 = 1 and 2 % 2 = 0
                // 4. index 3 maps to row 1 col 1 because 3 / 2 = 1 and 3 % 2 = 1
                // 
                // This means we get an output of:
                // [1, 3, 2, 4] which gives us our matrix
                //
                // [1 3]
                // [2 4]
                resultant[SwapIndex(i, rows, columns)] = elements[i];
            }

            // Swapping the rows and columns arguments and calling again reverses the reorder,
            // since the result is the column-major form of a rows x columns grid.
            return resultant;
        }

        /// <summary>
        /// Swaps a row major index to be column major in a matrix.
        /// </summary>
        /// <param name="index">The index to convert.</param>
        /// <param name="rows">The number of rows in the matrix.</param>
        /// <param name="columns">The number of columns in the matrix.</param>
        /// <returns>The correlated index in the opposite matrix type.</returns>
        public static int SwapIndex(int index, int rows, int columns)
        {
            // The index is read as row-major, so the column count gives its row and column. For 2
            // rows x 3 columns, index 4 gives row 1, column 1.
            int r = index / columns;
            int c = index % columns;

            // Row and column are passed in swapped order with rows as the stride, which yields the
            // column-major position. For index 4 in a 2 x 3 grid this is 1 * 2 + 1 = 3.
            return IndexOf(c, r, rows);
        }

        /// <summary>
        /// Returns the array index of the row / column pairing.
        /// </summary>
        /// <param name="row">The zero based row index.</param>
        /// <param name="column">The zero based column index.</param>
        /// <param name="numOfColumns">The number of columns in the array.</param>
        /// <returns>The array index for the element at the specified position.</returns>
        public static int IndexOf(int row, int column, int numOfColumns)
        {
            // Only the column is range-checked. A failed check returns -1, which callers using it
            // as an array index would then hit as an out-of-range index.
            if (!DebugTools.DevAssert(0 <= column && column < numOfColumns).Passed)
            {
                return -1;
            }

            // r * cols + c
            // so element # should give us this array index:
            // 1 2 3
            // 4 5 6 // generates ints
            //
            // 0 1 2
            // 3 4 5 // indexes
            //
            // Here note that row 0 * 3 cols + col 0 = 0; row 0 * cols 3 + col 1 = 1; row 0 * cols 3 + col 2 = 2
            // row 1 * cols + col 0 = 3 + 0 = 3
            // row 1 * cols + col 1 = 3 + 1 = 4
            // row 1 * cols + col 2 = 3 + 2 = 5
            return (row * numOfColumns) + column;
        }

        /// <summary>
        /// Row-major only: the column count is the stride. For 3 columns, index 7 is in row 2.
        /// </summary>
        public static int RowOf(int index, int columns)
        {
            return index / columns;
        }

        /// <summary>
        /// For 3 columns, index 7 is in column 1.
        /// </summary>
        public static int ColumnOf(int index, int columns)
        {
            return index % columns;
        }

        /// <summary>
        /// Adds a row to a matrix that is represented by a Row-Major array.
        /// </summary>
        /// <typeparam name="T">Type of the elements of the matrix.</typeparam>
        /// <param name="rowToAdd">The row index to add.</param>
        /// <param name="rows">The number of rows in the matrix.</param>
        /// <param name="cols">The number of columns in the matrix.</param>
        /// <param name="elements">The elements of matrix.</param>
        /// <param name="createDefaultElement">An optional Function called to create values when growing the matrix.</param>
        /// <returns>The resultant Row-Major array that represents a matrix with one row more than the specified matrix.</returns>
        public static T[] AddRow<T>(int rowToAdd, int rows, int cols, T[] elements, DelegateFunction0<T> createDefaultElement)
        {
            // rowToAdd may equal rows, which appends the new row after the last one.
            if (rowToAdd < 0 || rowToAdd > rows)
            {
                throw new ArgumentException($"rowToAdd({rowToAdd}) must be in the range 0 - # of rows({rows})");
            }

            // The array must exactly fill the grid, otherwise the copy offsets below would be
            // wrong.
            if (rows * cols != elements.Length)
            {
                throw new ArgumentException($"There must be exactly rows x cols ({rows * cols}) but there were {elements.Length}");
            }

            T[] result = new T[(rows + 1) * cols];

            // The new row starts at the offset of its first cell. For row 1 in a 3-column grid,
            // that is offset 3.
            int indexToAdd = IndexOf(rowToAdd, 0, cols);
            if (indexToAdd > 0)
            {
                // Copy the [0, indexToAdd) part from the source array elements
                // to the result array.
                Array.Copy(elements, 0, result, 0, indexToAdd);
            }

            // Without a factory, the new row keeps default(T) values from the array allocation.
            if (createDefaultElement != null)
            {
                for (int i = indexToAdd; i < indexToAdd + cols; i++)
                {
                    result[i] = createDefaultElement();
                }
            }

            // The existing rows from rowToAdd onward are moved down by exactly one row, which is
            // cols slots. When appending, nothing follows, so this copy is skipped.
            if (indexToAdd < elements.Length)
            {
                Array.Copy(elements, indexToAdd, result, indexToAdd + cols, elements.Length - indexToAdd);
            }

            return result;
        }

        // Adds a column to a row-major array.
        public static T[] AddColumn<T>(int colToAdd, int rows, int cols, T[] elements, DelegateFunction0<T> createDefaultElement)
        {
            // colToAdd may equal cols, which appends the new column at the right edge.
            if (colToAdd < 0 || colToAdd > cols)
            {
                throw new ArgumentException($"colToAdd({colToAdd}) must be in the range 0 - # of columns({cols})");
            }

            if (rows * cols != elements.Length)
            {
                throw new ArgumentException($"There must be exactly rows x cols ({rows * cols}) but there were {elements.Length}");
            }

            // Every row grows by one cell, so the source and result use different row strides:
            // cols and cols + 1.
            T[] result = new T[rows * (cols + 1)];

            for (int r = 0; r < rows; r++)
            {
                // Copy [0, colToAdd) at row r from source array into result array at row r
                // Then create default element, then copy [colToAdd, cols) from source array
                // into result array beyond the created default element

                if (colToAdd > 0)
                {
                    // The source offset uses stride cols and the destination offset uses stride
                    // cols + 1. Using the same stride for both would shift later rows out of
                    // place.
                    Array.Copy(elements, IndexOf(r, 0, cols), result, IndexOf(r, 0, cols + 1), colToAdd);
                }

                if (createDefaultElement != null)
                {
                    result[IndexOf(r, colToAdd, cols + 1)] = createDefaultElement();
                }

                if (colToAdd < cols)
                {
                    // The tail of the row lands one slot right of its source column. For example,
                    // in a 2 x 2 grid with colToAdd = 1, source index 3 moves to result index 5.
                    Array.Copy(elements, IndexOf(r, colToAdd, cols), result, IndexOf(r, colToAdd + 1, cols + 1), cols - colToAdd);
                }
            }

            return result;
        }

        // Deletes a row from a row-major array
        public static T[] DeleteRow<T>(int rowToDelete, int rows, int cols, T[] elements)
        {
            // Unlike AddRow, this bound is exclusive, because only an existing row can be removed.
            if (rowToDelete < 0 || rowToDelete >= rows)
            {
                throw new ArgumentException($"rowToDelete({rowToDelete}) must be in the range 0 - # of rows - 1({rows - 1})");
            }

            if (rows * cols != elements.Length)
            {
                throw new ArgumentException($"There must be exactly rows x cols ({rows * cols}) but there were {elements.Length}");
            }

            // When rows is 1, this is an empty array and both copies below are skipped.
            T[] result = new T[(rows - 1) * cols];

            int indexToDelete = IndexOf(rowToDelete, 0, cols);
            if (indexToDelete > 0)
            {
                // Copy the [0, indexToDelete) part from the source array to the result array
                Array.Copy(elements, 0, result, 0, indexToDelete);
            }

            // The rows after the deleted one move up by cols slots. When the last row is deleted,
            // indexToDelete equals result.Length and nothing is copied.
            if (indexToDelete < result.Length)
            {
                Array.Copy(elements, indexToDelete + cols, result, indexToDelete, result.Length - indexToDelete);
            }

            return result;
        }

        // Deletes a column from a row-major array
        public static T[] DeleteColumn<T>(int colToDelete, int rows, int cols, T[] elements)
        {
            // Only an existing column can be removed, so this bound is exclusive.
            if (colToDelete < 0 || colToDelete >= cols)
            {
                throw new ArgumentException($"colToDelete({colToDelete}) must be in the range 0 - # of columns - 1({cols - 1})");
            }

            if (rows * cols != elements.Length)
            {
                throw new ArgumentException($"There must be exactly rows x cols ({rows * cols}) but there were {elements.Length}");
            }

            // The destination uses the narrower row stride, and the source keeps the original
            // stride.
            int newCols = cols - 1;
            T[] result = new T[rows * newCols];

            for (int r = 0; r < rows; r++)
            {
                // Copy [0, colToDelete) at row r from source array into result array at row r
                // Then skip element at [r, colToDelete] and copy [colToDelete + 1, cols) from
                // source array into result array.
                if (colToDelete > 0)
                {
                    Array.Copy(elements, IndexOf(r, 0, cols), result, IndexOf(r, 0, newCols), colToDelete);
                }

                if (colToDelete < cols - 1)
                {
                    // This copies the cells right of the deleted column. There are cols -
                    // colToDelete - 1 of them, which equals newCols - colToDelete.
                    Array.Copy(elements, IndexOf(r, colToDelete + 1, cols), result, IndexOf(r, colToDelete, newCols), newCols - colToDelete);
                }
            }

            return result;
        }

        /// <summary>
        /// The corners are passed to DiscreteRect as given, without reordering them the way
        /// SubMatrixIndices does.
        /// </summary>
        public static DiscreteRect RectFromCornerIndices(int corner1, int corner2, int columns)
        {
            return new DiscreteRect(RowOf(corner1, columns), ColumnOf(corner1, columns), RowOf(corner2, columns), ColumnOf(corner2, columns));
        }

        public static IEnumerable<int> SubMatrixIndices(int corner1, int corner2, int columnCount)
        {
            // First translate the corner indexes (which are in a single dimension representing a 2 dimensional array) into their "coordinates"
            int initalRow = RowOf(corner1, columnCount);
            // The corners may be any two opposite corners, so rows and columns are each put in
            // ascending order separately.
            int finalRow = RowOf(corner2, columnCount);
            if (initalRow > finalRow)
            {
                Swap(ref initalRow, ref finalRow);
            }

            // The columns are sorted on their own. For corners at (0,2) and (1,0), the loop still
            // covers columns 0 to 2.
            int initalCol = ColumnOf(corner1, columnCount);
            int finalCol = ColumnOf(corner2, columnCount);
            if (initalCol > finalCol)
            {
                Swap(ref initalCol, ref finalCol);
            }

            // Now iterate over the field between the corners returning the index of all the elements
            for (int row = initalRow; row <= finalRow; row++)
            {
                // Both bounds are inclusive, and indices are produced row by row. A single corner
                // given twice yields one index.
                for (int col = initalCol; col <= finalCol; col++)
                {
                    yield return IndexOf(row, col, columnCount);
                }
            }
        }

        /// <summary>
        /// Swaps through a temporary copy so that neither value is lost.
        /// </summary>
        private static void Swap<T>(ref T first, ref T second)
        {
            var temp = second;
            second = first;
            first = temp;
        }
    }
}
