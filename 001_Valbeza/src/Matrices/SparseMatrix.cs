namespace Valbeza.Matrices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// This class represents a matrix with only populated items with metadata about the collection of data
    /// that makes up the greater collection.
    /// </summary>
    public class SparseMatrix<TItem> : IMatrix<TItem>
    {
        /// <summary>
        /// Holds the value of an empty item in the collection, that is what Item is when the coordinate has no Item.
        /// </summary>
        private TItem _emptyPosition;

        /// <summary>
        /// The collection of items.
        /// </summary>
        protected Dictionary<TableCoordinate, TItem> _itemMap = new Dictionary<TableCoordinate, TItem>();

        /// <summary>
        /// Used for comparing the actual items for equality.
        /// </summary>
        private EqualityComparer<TItem> _itemEqualityComparer = EqualityComparer<TItem>.Default;

        /// <summary>
        /// Changed event signature.
        /// </summary>
        /// <param name="sender">The object invoking the event.</param>
        /// <param name="e">
        /// <see cref="SparseMatrixItemChangedEventArgs"/> event data.
        /// </param>
        public delegate void SparseMatrixChangedEventHandler(object sender, SparseMatrixItemChangedEventArgs e);

        /// <summary>
        /// Event raised when an item is changed.
        /// </summary>
        public event SparseMatrixChangedEventHandler Changed;

        /// <summary>
        /// The object used to simulate a blank coordinate.
        /// </summary>
        public TItem EmptyPosition
        {
            get
            {
                return _emptyPosition;
            }

            // Changing the empty value does not touch the stored items. A stored item equal to the
            // new value remains counted as populated.
            set
            {
                TItem oldEmptyPosition = _emptyPosition;
                _emptyPosition = value;
                // The coordinate (-1, -1) marks the change as one to the empty value itself rather
                // than to a cell. Listeners must not treat it as a real position.
                FireChanged(new SparseMatrixItemChangedEventArgs(new TableCoordinate(-1, -1), oldEmptyPosition, value));
            }
        }

        /// <summary>
        /// The number of actual populated items.
        /// </summary>
        public int PopulatedCount => _itemMap.Count;

        /// <summary>
        /// All the coordinates that are pointing to populated data.
        /// </summary>
        public IEnumerable<TableCoordinate> PopulatedPositions => _itemMap.Keys;

        /// <summary>
        /// The number of rows and columns in this matrix.
        /// Even if no items are populated in all the rows or columns the count reflects that coordinate.
        /// </summary>
        public TableSize Size => new TableSize() { Rows = Rows, Columns = Columns };

        /// <summary>
        /// The number of rows in this matrix.
        /// Even if no items are populated in all the rows or columns the count reflects that coordinate.
        /// </summary>
        public int Rows
        {
            get 
            {
                // With no stored items, the size is 0 even if cells were set and later cleared.
                if(PopulatedCount == 0)
                {
                    return 0;
                }


                // The size comes from the furthest stored cell. It is recomputed by scanning every
                // key on each call, and clearing the outermost cell shrinks it.
                var max = PopulatedPositions.Max(coord => coord.Row);
                return max + 1; 
            }
        }

        /// <summary>
        /// The number of columns in this matrix.
        /// Even if no items are populated in all the rows or columns the count reflects that coordinate.
        /// </summary>
        public int Columns
        {
            get 
            {
                if (PopulatedCount == 0)
                {
                    return 0;
                }

                var max = PopulatedPositions.Max(coord => coord.Column);
                return max + 1;
            }
        }
        /// <summary>
        /// Retrieves or Sets an item at a given coordinate.
        /// </summary>
        /// <param name="r">Row index for the item.</param>
        /// <param name="c">Column index for the item.</param>
        /// <returns>An item at coordinates (r,c).</returns>
        /// <remarks>If no item is assigned at coordinates (r,c) this simulates an item being there by returning the <see cref="EmptyPosition"/> object.</remarks>
        public TItem this[int r, int c]
        {
            get
            {
                return this[new TableCoordinate { Row = r, Column = c }];
            }

            set
            {
                this[new TableCoordinate { Row = r, Column = c }] = value;
            }
        }
        /// <summary>
        /// Retreives or sets an item at a given coordinate.
        /// </summary>
        /// <param name="position"><see cref="TableCoordinate"/> that specifies the item row and column.</param>
        /// <returns>An item at the specified position.</returns>
        /// <remarks>If no item is assigned at the specified position this simulates an item being there by returning the <see cref="EmptyPosition"/> object.</remarks>
        public TItem this[TableCoordinate position]
        {
            get
            {
                PositionCheck(position);

                TItem itemAtPosition;
                // A cell that was never set reads as EmptyPosition. It is not added to the map.
                if (_itemMap.TryGetValue(position, out itemAtPosition))
                {
                    return itemAtPosition;
                }

                return EmptyPosition;
            }

            set
            {
                PositionCheck(position);

                // The old value is read before the map changes, so an empty cell reports
                // EmptyPosition as its old item.
                var oldValue = this[position];

                // Note, we do not add a place holder item for "empty" positions.
                // An empty position is anywhere in the matrix that was never set, or was explicitly set to the EmptyPosition item
                if (_itemEqualityComparer.Equals(value, EmptyPosition))
                {
                    // Setting the empty value removes the entry. This keeps the map holding only
                    // non-empty cells, which PopulatedCount and the Rows and Columns counts depend
                    // on.
                    _itemMap.Remove(position);
                }
                else
                {
                    _itemMap[position] = value;
                }

                // The event fires on every set, even when the value did not change. This includes
                // clearing a cell that was already empty.
                FireChanged(new SparseMatrixItemChangedEventArgs(position, oldValue, value));
            }
        }

        private void PositionCheck(TableCoordinate position)
        {
            // Only negative coordinates are rejected. There is no upper bound, because the matrix
            // grows to fit whatever is set.
            if (position.Row < 0 || position.Column < 0)
            {
                throw new ArgumentOutOfRangeException("position", "The position row and column values must be 0 or greater.");
            }
        }

        /// <summary>
        /// This notifies listeners when the item at a given position has changed.
        /// </summary>
        private void FireChanged(SparseMatrixItemChangedEventArgs e)
        {
            if (Changed != null)
            {
                Changed(this, e);
            }
        }
        /// <summary>
        /// This class is used to notifiy listeners when a given Item is changed in the matrix.
        /// </summary>
        public class SparseMatrixItemChangedEventArgs : EventArgs
        {
            /// <summary>
            /// The coordinate where the <see cref="OldItem"/> and <see cref="NewItem"/> are or previously were.
            /// </summary>
            public TableCoordinate Position { get; set; }

            /// <summary>
            /// Item that existed before a change, or <see cref="SparseMatrix{TItem}.EmptyPosition"/> if the position is previously empty.
            /// </summary>
            public TItem OldItem;

            /// <summary>
            /// Item that currently exists at a the <see cref="Position"/>.
            /// </summary>
            public TItem NewItem;

            public SparseMatrixItemChangedEventArgs(TableCoordinate position, TItem oldItem, TItem newItem)
            {
                Position = position;
                OldItem = oldItem;
                NewItem = newItem;
            }
        }
    }
}
