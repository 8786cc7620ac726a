/*
 * Holds a mutable pair of integer X and Y coordinates.
 */
using UnityEngine;

public class E_Point
{
    public int X = 0;
    public int Y = 0;
    public E_Point(int x, int y)
    {
        X = x;
        Y = y;
    }
}
