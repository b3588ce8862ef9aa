/*
 * References for one kill-summary slot: scaler, icon renderer, count text.
 */
using UnityEngine;

public class Shablon_Enemy_Panel : MonoBehaviour {
	public TimeScale	_timeScale;
	public SpriteRenderer _render;
	public TextMesh _text_counter;
}
