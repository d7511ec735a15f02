/*
 * Declares a four-value enum naming up, down, left and right.
 */
using UnityEngine;

public enum ForceDirections {UP,DOWN,LEFT,RIGHT};
