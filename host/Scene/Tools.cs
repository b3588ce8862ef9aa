using UnityEngine;

namespace Host
{
	/// <summary>The editor's search tools: setting b_Find (the set command) runs one search.</summary>
	public partial class World
	{
		public find_empty_sprites findSprites;
		public Find_Unusual_Obj findUnusual;

		void BuildTools()
		{
			findSprites = B.Add<find_empty_sprites>("find_empty_sprites", null);
			// No material to look for: the search lists particle systems whose renderer has none.
			findUnusual = B.Add<Find_Unusual_Obj>("Find_Unusual_Obj", null);
		}
	}
}
