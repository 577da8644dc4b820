/*
 * Length and rows both give the row count. cols is read from row 0, so all rows are taken to be
 * the same length, and an empty grid has 0 columns.
 */
using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Rows of cell GameObjects: grid[row][col].
    /// </summary>
    public class GridRep : MonoBehaviour
    {
        public GridRow[] grid;

        public GridRow this[int row]
        {
            get { return grid[row]; }
        }

        public int Length
        {
            get { return grid.Length; }
        }

        public int rows
        {
            get { return grid.Length; }
        }

        public int cols
        {
            get { return grid.Length > 0 ? grid[0].elements.Length : 0; }
        }
    }
}
