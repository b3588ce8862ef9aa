/*
 * Serializable data records. CAircraft holds an aircraft's type, owner, price, purchase flag,
 * Player_script and stat caps; CAirSprite pairs an aircraft type with its sprite, shadow and rotor
 * objects.
 */
using UnityEngine;

[System.Serializable]
public class CAircraft
{
	[HideInInspector]
	public string _name;
	public EAircraftType _type;
	public EOwner _owner;

	public int _price = 0;

	public bool _purchased = false;

	public Player_script _Player_Aircraft;

	[Range(0, 10)]
	public int _FirePowerMax;
	[Range(0, 10)]
	public int _FireSpeedMax;
	[Range(0, 10)]
	public int _ArmorMax;
	[Range(0, 10)]
	public int _MagnetMax;
	[Range(0, 10)]
	public int _SpeedMax;
	[Range(0, 10)]
	public int _RocketMax;
	public int _Hearts;
}

[System.Serializable]
public class CAirSprite
{
	public EAircraftType _type;
	public Sprite _sprite;
	public Sprite _shadow;
	public GameObject[] _rotors;
}
