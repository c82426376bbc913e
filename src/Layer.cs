/*
 * Static holder for the Player layer index, set to 8.
 */
using UnityEngine;

public class Layer
{
    public static int Player = 8;
}
