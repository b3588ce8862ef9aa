/*
 * Edge marker that follows an enemy. Each LateUpdate clamps the enemy's position into the screen
 * box between the anchors, places the marker 0.1 nearer in z, and rotates it along the
 * player-to-enemy direction. Spawn links marker and enemy both ways, and the marker hides once the
 * enemy is within f_MinDist_off of the clamped point.
 */
using UnityEngine;

public class Spawn_arrow : GameObj_Base {
	public Enemy_base m_Enemy;
	private Transform m_Player;

	public float f_MinDist_off = 0.75f;

	float f_rect_Offset = 0.06f;
	Rect r_Screen_range = new Rect();
	
	public override void Init () {
		base.Init ();

		Obj.SetActive (false);
	}

	public void Spawn (Enemy_base _enemy) {
		m_Player = Scene_Manager.insta.m_current_manager.m_Player.transf;
		m_Enemy = _enemy;
		m_enabled = true;
		_enemy.m_Arrow = this;

		Obj.SetActive (true);
	}

	void LateUpdate (){
		if (m_enabled) {
			// The edges are stored as x left, y top, width right and height bottom; the bottom
			// edge is about two units below the left anchor.
			r_Screen_range = new Rect(Scene_Manager.insta.m_AnchorLeft.position.x + f_rect_Offset
				, Scene_Manager.insta.m_AnchorLeft.position.y - f_rect_Offset
				, Scene_Manager.insta.m_AnchorRight.position.x - f_rect_Offset
				, Scene_Manager.insta.m_AnchorLeft.position.y - 2 + f_rect_Offset * 2f);

			Vector3 new_pos = m_Enemy.transf.position;
			new_pos = new Vector3(Mathf.Clamp(new_pos.x, r_Screen_range.x, r_Screen_range.width)
                                  , Mathf.Clamp(new_pos.y, r_Screen_range.height, r_Screen_range.y), new_pos.z - 0.1f);
			transf.position = new_pos;

			Vector2 dir = (m_Enemy.transf.position - m_Player.position).normalized;
			// Vector2.Angle is unsigned, so the angle is measured from up when x is positive and
			// from down plus 180 when x is negative, giving 0 to 360 clockwise: (1,0) gives 90 and
			// (-1,0) gives 270.
			float angle = Vector2.Angle(Mathf.Sign(dir.x) * Vector2.up, new Vector2(dir.x, dir.y)) + (Mathf.Sign(dir.x) == -1 ? 180 : 0);
			Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, -angle));
			transf.rotation = rotation;

			// A small gap between the enemy and the clamped point means the enemy is at or near
			// the screen box.
			if (Vector2.Distance(m_Enemy.transf.position, transf.position) <= f_MinDist_off )
				Deactivate ();
		}
	}

	public void Deactivate () {
		m_Enemy = null;
		Obj.SetActive (false);
	}
}
