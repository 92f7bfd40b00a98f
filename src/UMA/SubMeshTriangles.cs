/*
 * Wraps an int index array in a serializable struct, so arrays of it hold one triangle list each.
 */
using System;
using UnityEngine;

namespace UMA
{
    [Serializable]
    public struct SubMeshTriangles
    {
        public int[] triangles;
    }
}
