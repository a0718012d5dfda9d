/*
 * Declares an empty NgAtlas class with no members.
 */
using UnityEngine;

public class NgAtlas
{
}
