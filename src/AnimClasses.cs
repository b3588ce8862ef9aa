/*
 * Declares an empty class and an empty namespace with no members.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimClasses
{
	
}

namespace CodeAnim
{
}
