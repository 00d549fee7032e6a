/*
 * Lays out a rectangle as a grid of equal cells separated by padding, stored as a list of rows in
 * which each row is a list of cell rectangles. Split fixes the row and column counts and derives
 * the cell size. SplitByCellSize fixes the cell size and derives how many rows and columns fit.
 * Both place padding before the first cell and between cells. The count properties and GetCell
 * read the result as a row-major sequence.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PrineVik.Core
{
    public class GridBoundsCollection : List<RowBoundsCollection>
    {
        /// <summary>
        /// split specify rectangle to specify rows and cellCount area
        /// </summary>
        public static GridBoundsCollection Split(Rectangle bounds, int rowCount, int columnCount, int paddingX, int paddingY)
        {
            GridBoundsCollection result = new GridBoundsCollection();
            // Padding sits on both sides of every cell, so columnCount + 1 gaps are removed before
            // dividing; e.g. width 100, 3 columns and padding 4 give (100 - 16) / 3 = 28. Integer
            // division leaves any remainder unused at the right or bottom edge, and a count of
            // zero throws DivideByZeroException.
            int cellWidth = (bounds.Width - (columnCount + 1) * paddingX) / columnCount;
            int cellHeight = (bounds.Height - (rowCount + 1) * paddingY) / rowCount;
            int currentLeft = paddingX + bounds.Left;
            int currentTop = paddingY + bounds.Top;
            for (int i = 0; i < rowCount; i++)
            {
                // Each row restarts at the left edge, and rows advance by the cell height plus
                // padding.
                currentLeft = paddingX + bounds.Left;
                RowBoundsCollection rowCollection = new RowBoundsCollection();
                for (int j = 0; j < columnCount; j++)
                {
                    Rectangle bound = new Rectangle(currentLeft, currentTop, cellWidth, cellHeight);
                    rowCollection.Add(bound);
                    currentLeft += cellWidth + paddingX;
                }
                result.Add(rowCollection);

                currentTop += cellHeight + paddingY;
            }
            return result;
        }

        /// <summary>
        /// Splits the by cell size.
        /// </summary>
        /// <param name="bounds">The bounds.</param>
        /// <param name="cellWidth">Width of the cell.</param>
        /// <param name="cellHeight">Height of the cell.</param>
        /// <param name="paddingX">The padding X.</param>
        /// <param name="paddingY">The padding Y.</param>
        public static GridBoundsCollection SplitByCellSize(Rectangle bounds, int cellWidth, int cellHeight, int paddingX, int paddingY)
        {
            GridBoundsCollection result = new GridBoundsCollection();
            // Counts how many cell-plus-padding steps fit after the leading padding; e.g. height
            // 100, cell height 20 and padding 5 give (100 - 5) / 25 = 3 rows. If nothing fits, the
            // grid is empty.
            int rowCount = (bounds.Height - paddingY) / (cellHeight + paddingY);
            int columnCount = (bounds.Width - paddingX) / (cellWidth + paddingX);

            int currentLeft = paddingX + bounds.Left;
            int currentTop = paddingY + bounds.Top;
            for (int i = 0; i < rowCount; i++)
            {
                currentLeft = paddingX + bounds.Left;
                RowBoundsCollection rowCollection = new RowBoundsCollection();
                for (int j = 0; j < columnCount; j++)
                {
                    Rectangle bound = new Rectangle(currentLeft, currentTop, cellWidth, cellHeight);
                    rowCollection.Add(bound);
                    currentLeft += cellWidth + paddingX;
                }
                result.Add(rowCollection);

                currentTop += cellHeight + paddingY;
            }
            return result;
        }
        /// <summary>
        ///  row count of grid
        /// </summary>
        public int RowCount
        {
            get
            {
                return this.Count;
            }
        }
        /// <summary>
        ///  column count of grid
        /// </summary>
        public int ColumnCount
        {
            get
            {
                // The column count comes from the first row, since both builders give every row
                // the same length.
                if (this.Count == 0)
                    return 0;
                else
                    return this[0].Count;
            }
        }
        /// <summary>
        /// count of all cell
        /// </summary>
        public int CellCount
        {
            get
            {
                return this.RowCount * this.ColumnCount;
            }
        }
        /// <summary>
        /// return cell according index
        /// </summary>
        /// <param name="index">start at 0</param>
        public Rectangle GetCell(int index)
        {
            // An empty grid throws instead of returning a cell.
            if (this.RowCount == 0 || CellCount == 0)
                throw new Exception("row or cell can not be 0");

            // The index runs row by row; e.g. with 4 columns, index 9 is row 2, column 1. A
            // negative index, or one at or past CellCount, fails with an out-of-range exception
            // from the list indexer.
            int rowIndex = index / this.ColumnCount;
            int columnIndex = index % this.ColumnCount;

            return this[rowIndex][columnIndex];
        }
    }
}
