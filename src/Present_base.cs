/*
 * Drives a falling parachute present that becomes a collectible bonus. Spawn places it with its
 * collider off and a neutral tag, and LateUpdate drops it until it passes a random floor.
 * IMayHitted then makes it a shootable enemy and fades the parachute. A player shot rolls a bonus
 * in RandomPresent: coins pay out at once, and any other bonus bobs in place until the player
 * touches it, when IFollowToPlayer pulls it to the player and applies the effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Present_base : Enemy_base {
	public Vector3 f_movespeed = Vector3.down;
	public Collider2D m_Collider;

	/// <summary>
	/// True while the present is still descending; LateUpdate clears it once y drops below
	/// f_bottom_Y.
	/// </summary>
	private bool b_falled;

	List<EPlayerBonus> m_bonus = new List<EPlayerBonus>();

	public SpriteRenderer m_render;
	public SpriteRenderer m_parashute_render;
	public SinMove m_Sin_Move;
	private float f_bottom_Y;

	/// <summary>
	/// The tags mark the phases: untargetable while it first falls, a shootable enemy, then a
	/// collectible present.
	/// </summary>
	private string m_resp_tag = "Untagged";
	private string m_present_tag = "Enemy";
	private string m_bonus_tag = "Present";

	/// <summary>
	/// Set once a shot has turned the present into a bonus; it gates both branches of
	/// OnTriggerEnter2D.
	/// </summary>
	private bool b_bonus;

	public float f_Time_May_Hitted = 5;
	private bool b_may_hitted;

	private EPlayerBonus e_bonus;

	private Vector3 v_offset = new Vector3(0, 0, 0.05f);

	public AnimationCurve m_take_curve;

	public override void Init () {
		base.Init ();
		Obj.SetActive(false);
	}

	public override void Init_AtStart () {
		Obj.SetActive(false);
	}

	public override void Spawn ( Vector3 _pos, int _layer) {
		b_falled = true;
		b_may_hitted = false;

		transf.position = _pos;
		m_enabled = true;
		// Each present settles at its own height, between -0.3 and 0.3.
		f_bottom_Y = Random.Range(-0.3f, 0.3f);
		m_Sin_Move.Stop();

		b_bonus = false;
		e_bonus = EPlayerBonus.none;

		m_render.sortingOrder = _layer;
		m_render.sprite = Scene_Manager.insta.m_Player_Char_Manager.GetBonusSprite (e_bonus);

		m_parashute_render.color = Color.white;
		m_parashute_render.sortingOrder = _layer;
		m_parashute_render.gameObject.SetActive(true);

		Obj.tag = m_resp_tag;
		// The collider stays off until IMayHitted, so nothing can hit or collect the present
		// during that delay.
		m_Collider.enabled = false;
		Obj.SetActive(true);

		StartCoroutine("IMayHitted");
	}

	IEnumerator IMayHitted(){
		yield return new WaitForSeconds(f_Time_May_Hitted);

		Obj.tag = m_present_tag;
		b_may_hitted = true;
		m_Collider.enabled = true;

		// Registering it as an active enemy and refreshing the player's nearest target lets the
		// player aim at it.
		Scene_Manager.insta.m_Enemy_manager.m_Active_enemys.Add (this);
		Scene_Manager.insta.m_current_manager.m_Player.FindNearestEnemy (transf);

		Color _transparent = new Color (1, 1, 1, 0);

		// t rises by deltaTime/0.1 each frame, so the fade takes about a tenth of a second.
		for (float t = 0F; t < 1F; t += Time.deltaTime / 0.1f ){
			m_parashute_render.color = Color.Lerp(Color.white, _transparent, t);
			yield return null;
		}
		m_parashute_render.color = _transparent;
		m_parashute_render.gameObject.SetActive(false);
	}

	void LateUpdate () {
		if (b_falled){
			Vector3 newposition = transf.position;
			newposition += Find.dt * f_movespeed;
			transf.position = newposition;

			if (newposition.y < f_bottom_Y){
				b_falled = false;
			}
		}
	}

	public override void Killed(){
		m_enabled = false;
		RandomPresent ();
	}

	/// <summary>
	/// Coins, defense, fire power and fire speed are always candidates. The two imba bonuses are
	/// added only while not yet owned, a heart only below 5 hearts, and armor only when the health
	/// bar is under 0.75. All candidates are equally likely, so with all eight listed each has a
	/// 1/8 chance.
	/// </summary>
	void RandomPresent(){
		m_bonus.Clear();

		m_bonus.Add (EPlayerBonus.coins);
		m_bonus.Add (EPlayerBonus.defense);
		m_bonus.Add (EPlayerBonus.firePower);
		m_bonus.Add (EPlayerBonus.fireSpeed);

		if (!Global.imba_Air) m_bonus.Add (EPlayerBonus.imbaAir);
		if (!Global.imba_EMP) m_bonus.Add (EPlayerBonus.imbaEMI);

		if (Scene_Manager.insta.m_Heart_progress_bar.m_Hearts_count < 5)
			m_bonus.Add (EPlayerBonus.heart);

		if (Scene_Manager.insta.m_current_manager.m_Player.m_HealthMinibar.f_value < 0.75f)
			m_bonus.Add (EPlayerBonus.armor);

		int _random = Random.Range(0, m_bonus.Count);

		if (m_bonus[_random] == EPlayerBonus.coins){
			SpawnCoins();
			Obj.SetActive(false);
		}
		else {
			e_bonus = m_bonus[_random];
			Obj.tag = m_bonus_tag;
			m_Sin_Move.Play();
			m_render.sprite = Scene_Manager.insta.m_Player_Char_Manager.GetBonusSprite (e_bonus);
		}
	}

	void OnTriggerEnter2D (Collider2D col) {
		// The collider is turned off so the pickup starts only once.
		if (b_bonus && col.CompareTag("Player")) {
			m_Sin_Move.Stop();
			m_Collider.enabled = false;
			StartCoroutine("IFollowToPlayer");
		}

		// A shot counts only after IMayHitted has run, and only once, since b_bonus is then set.
		if (!b_bonus && b_may_hitted && col.CompareTag("Ammo_P")) {
			b_bonus = true;
			m_enabled = false;
			Scene_Manager.insta.m_current_manager.m_Player.DeleteEnemy(this);
			RandomPresent();
		}
	}

	IEnumerator IFollowToPlayer(){
		m_enabled = false;

		Vector3 pos1 = transf.position;
		Transform pos2_tr = Scene_Manager.insta.m_current_manager.m_Player.transf;

		// The duration is the 2D distance times half the 3D distance. At distance 2 this gives 1 *
		// 2, so the pull lasts about 2 seconds.
		float _time = ((Vector2)pos1 - (Vector2)pos2_tr.position).magnitude * 0.5f;

		float f_Time = (pos2_tr.position - pos1).magnitude * _time;

		for (float t = 0F; t < 1F; t += Find.dt / f_Time ){
			// The player's position is read each frame, so the present follows a moving player.
			transf.position = Vector3.Lerp(pos1, pos2_tr.position + v_offset, (m_take_curve.Evaluate(t)));
			yield return null;
		}

		transf.position = pos2_tr.position + v_offset;

		// Imba bonuses also set the global flag that keeps them out of later rolls.
		if (e_bonus == EPlayerBonus.defense)
			Scene_Manager.insta.m_Player_Char_Manager.SpawnBonus (EPlayerBonus.defense);
		else if (e_bonus == EPlayerBonus.firePower)
			Scene_Manager.insta.m_Player_Char_Manager.SpawnBonus (EPlayerBonus.firePower);
		else if (e_bonus == EPlayerBonus.fireSpeed)
			Scene_Manager.insta.m_Player_Char_Manager.SpawnBonus (EPlayerBonus.fireSpeed);
		else if (e_bonus == EPlayerBonus.heart)
			Scene_Manager.insta.m_Heart_progress_bar.AddHeart (1);
		else if (e_bonus == EPlayerBonus.imbaAir){
			Global.imba_Air = true;
			Scene_Manager.insta.m_UI_manager.but_Air.GetOn(false);
		}
		else if (e_bonus == EPlayerBonus.imbaEMI){
			Global.imba_EMP = true;
			Scene_Manager.insta.m_UI_manager.but_EMP.GetOn(false);
		}
		else if (e_bonus == EPlayerBonus.armor)
			Scene_Manager.insta.m_current_manager.m_Player.Damaged(-2000000);

		Obj.SetActive(false);
	}
}
