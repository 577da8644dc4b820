/*
 * One serializable row of a GridRep, indexed by column.
 */
using System;
using UnityEngine;

namespace EduUtils.GameUtil
{
    [Serializable]
    public class GridRow
    {
        public GameObject[] elements;

        public GameObject this[int col]
        {
            get { return elements[col]; }
        }
    }
}
