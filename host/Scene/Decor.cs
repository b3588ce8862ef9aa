using UnityEngine;

namespace Host
{
	/// <summary>Decorations: what moves, blinks or scrolls on each screen.</summary>
	public partial class World
	{
		void BuildDecor()
		{
		}
	}
}
