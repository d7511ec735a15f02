// A small replacement for NGUI's UILabel, not NGUI itself: only what the game's scripts use.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}
