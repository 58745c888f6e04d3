/*
 * Marker component that stores an integer index, defaulting to -1.
 */
using UnityEngine;

public class HasIndex : MonoBehaviour
{
    public int index = -1;
}
