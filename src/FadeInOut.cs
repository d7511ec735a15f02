/*
 * Declares a two-value enum distinguishing fading in from fading out.
 */
using UnityEngine;

public enum FadeInOut {IN,OUT};
