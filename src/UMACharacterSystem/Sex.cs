/*
 * Three-valued sex category whose default zero value is Unisex.
 */
using UnityEngine;
using UMA;

namespace UMACharacterSystem
{
    public enum Sex
    {
        Unisex,
        Male,
        Female
    }
}
