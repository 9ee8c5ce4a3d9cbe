/*
 * Declares a component that adds no members to SelectType1.
 */
using UnityEngine;
using eeGames.Widget;
using eeGames.Utils;

public class CarButtonDrag : SelectType1
{
}
