/*
 * A serializable layout template: slots for a given number of enemy kinds, plus icon scale.
 */
using System;
using UnityEngine;

[Serializable]
public class СShablonEnemy  {
	public Shablon_Enemy_Panel[] _points;
	public int _count;
	public float _scale = 0.85f;
}
