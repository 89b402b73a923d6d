/*
 * Declares an empty internal class.
 */
using UnityEngine;

internal class Ranking
{

}
