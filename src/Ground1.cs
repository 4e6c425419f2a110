/*
 * A GroundElement subtype with no members of its own.
 */
using UnityEngine;

public class Ground1 : GroundElement {
}
