// A small replacement for NGUI's UIButton, not NGUI itself: only what the game's scripts use.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}
