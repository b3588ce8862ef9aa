/*
 * Runs the island map screen. It places the camera and aircraft at the saved island. When an
 * island is tapped, it either sends the aircraft there or rejects a locked island. When the
 * aircraft is already over the tapped island, it opens a start panel, where two boosts can be
 * toggled on or off before the level scene loads. Every camera move here clamps x between
 * v_Camera_Borders.x and .z, which CalculateBounds derives from the map sprite and the camera
 * size; drags arrive from the aircraft through CheckBlock. Scene_Manager's control collider is
 * blocked and unblocked around camera moves, and PlayerPrefs keys gate two tutorial hints.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Map_Selection_Manager : Game_Manager {
	public float f_Camera_Speed = 1f;	
	[Space(5)]
	public float f_follow_aircraft_time = 0.5f;
    [Space(5)]
    public Transform m_Camera_tr;	
	public Vector3 v_Camera_Borders;
	public Map_Island[] m_Island_Levels;
	/// <summary>
	/// Island index from the last tap. It also selects which prices SetImbaPrice looks up.
	/// </summary>
	private int i_island_selected;
	/// <summary>
	/// Index of the island the screen opens on, used for the camera and aircraft start.
	/// </summary>
	private int _current_island;
	public Map_Island_Aircraft m_Aircraft;
	public Transform m_Aircraft_start_point;
	
    [Space(5)]
	//StartGame_Panel
    public StartGame_Panel m_StartGame_panel;
    public ButtonBase but_Air;
    public ButtonBase but_EMP;
    /// <summary>
    /// Prices are cached when the panel opens, so a later refund in Buy_Imba or ClosePopUp returns
    /// the same amount that was charged.
    /// </summary>
    int i_Air_price;
    int i_EMP_price;
    public TextMesh m_Air_Price;
    public TextMesh m_EMP_Price;
    public TimeScale m_Play_button;


    public AudioClip a_OpenIsland_Magik;
    public override void Init_AtStart(MonoBehaviour _script)
    {
        base.Init_AtStart(_script);
        m_StartGame_panel.Init_AtStart();

        b_Playing = false;
        i_island_selected = 0;
        b_Tutor2 = false;
        b_Tutor3 = false;
        // Both boost flags start cleared, so no boost carries over from an earlier visit.
        Global.imba_Air = false;
        Global.imba_EMP = false;

        // The saved choice is clamped to islands already reached and to index 9. Choice 12 with
        // level 4 gives 4; choice 3 with level 15 gives 3.
        _current_island = Mathf.Clamp((int)Global.player_choosed_island, 0, Mathf.Min(Global.player_island_level, 9));
        // Only x moves: the aircraft starts 0.2 units left of the current island, at the start
        // point's own height and depth.
        m_Aircraft_start_point.position = new Vector3(m_Island_Levels[_current_island].transf.position.x - 0.2f, m_Aircraft_start_point.position.y, m_Aircraft_start_point.position.z);
        m_Aircraft.m_Target_Island = m_Island_Levels[_current_island];
        
        SoundManager.insta.PlaySound(a_OpenIsland_Magik);
        // Clears the smoke over the island matching the player's level, again capped at index 9.
        m_Island_Levels[Mathf.Clamp(Global.player_island_level, 0, 9)].StopHide();
        
        CalculateBounds();
        SetCameraPosition();
        Scene_Manager.insta.m_UI_manager.m_coin_manager.GetOn(true);
        Scene_Manager.insta.m_UI_manager.but_Garage.m_Button.m_receiver = this;
        Scene_Manager.insta.m_UI_manager.but_Garage.GetOn(true);
    }

    /// <summary>
    /// Keeps the view inside the map sprite. With a camera width of 10 and a sprite spanning −20 to
    /// 30, v1.x = 5 + (−20) = −15 and v2.x = −5 + 30 = 25. The borders become (−15, 5, 25):
    /// minimum, midpoint and maximum camera x. Without a sprite, the serialized borders stay as
    /// they are.
    /// </summary>
    public void CalculateBounds() {
        if (boundsMapSprite == null)
            return;
        Bounds cameraBounds = Camera2DBounds();
        Vector3 v1 = (cameraBounds.max + boundsMapSprite.bounds.min);
        Vector3 v2 = (cameraBounds.min + boundsMapSprite.bounds.max);

        v_Camera_Borders = new Vector3(v1.x, v1.x + (v2.x - v1.x) / 2f, v2.x);
    }

    /// <summary>
    /// Centered at the origin, so max and min are just the half extents. An orthographic size of 5
    /// at a 16:9 aspect gives 17.8 × 10.
    /// </summary>
    private Bounds Camera2DBounds() {
        float height = Camera.main.orthographicSize * 2;
        return (new Bounds(Vector3.zero, new Vector3(height * Camera.main.aspect, height, 0)));
    }

    private void SetCameraPosition() {
        float _x = m_Island_Levels[_current_island].transf.position.x;
        Vector3 _pos = new Vector3(_x, m_Camera_tr.position.y, m_Camera_tr.position.z);
        _pos = new Vector3(Mathf.Clamp(_pos.x, v_Camera_Borders.x, v_Camera_Borders.z), _pos.y, _pos.z);

        m_Camera_tr.position = _pos;
    }
	
	/// <summary>
	/// The aircraft spawns first, and input is freed only after IDelayUnBlock's waits, giving the
	/// tutorials time to lock what they need.
	/// </summary>
	public override void ActivateControl() {
        Scene_Manager.insta.m_fader.m_render.sortingLayerName = "Shop";
		m_Aircraft.Spawn();
		StartCoroutine("IDelayUnBlock");
	}
	
	/// <summary>
	/// Tutorial3 needs the "Tutor2" key and Tutorial2 needs it absent, so at most one of the two
	/// hints fires in a visit.
	/// </summary>
	IEnumerator IDelayUnBlock() {
		yield return new WaitForSeconds(0.6f);
		Tutorial3();
		Tutorial2();
		
		yield return new WaitForSeconds(0.1f);
		Scene_Manager.insta.BlockControlCollider(false, this);

		yield return new WaitForSeconds(0.1f);
	}

    bool b_Tutor2, b_Tutor3;
    private void Tutorial2()
    {
        // Locks the UI buttons and every island except index 0, then points at the first island.
        // Island_Select undoes this the first time the start panel opens.
        if (!b_Tutor2 && !PlayerPrefs.HasKey("Tutor2"))
        {
            b_Tutor2 = true;

            Scene_Manager.insta.m_UI_manager.but_Garage.m_Button.b_activated = false;
            Scene_Manager.insta.m_UI_manager.but_BackToMenu.m_Button.b_activated = false;
            Scene_Manager.insta.m_UI_manager.m_coin_manager.m_Button.b_activated = false;
            for (int i = 1; i < m_Island_Levels.Length; i++)
            {
                m_Island_Levels[i].m_Collider.enabled = false;
            }
            Scene_Manager.insta.Tutor1On(m_Island_Levels[0].transf.position, null);
        }
    }
    private void Tutorial3()
    {
        // Runs only once the player has coins. It locks every island, and Garage undoes this.
        if (PlayerPrefs.HasKey("Tutor2") && !PlayerPrefs.HasKey("Tutor3") && Global.player_gold_coins > 0)
        {
            b_Tutor3 = true;
            Scene_Manager.insta.m_UI_manager.but_BackToMenu.m_Button.b_activated = false;
            Scene_Manager.insta.m_UI_manager.m_coin_manager.m_Button.b_activated = false;
            for (int i = 0; i < m_Island_Levels.Length; i++)
            {
                m_Island_Levels[i].m_Collider.enabled = false;
            }

            Scene_Manager.insta.Tutor1On(Scene_Manager.insta.m_UI_manager.but_Garage.transf.position, Scene_Manager.insta.m_Camera_tr);
        }
    }

    /// <summary>
    /// Detaches the aircraft from input and hides the map UI. The scene switch then waits 1 s in
    /// IDelayedStart.
    /// </summary>
    public override void StartGame()
    {
        b_Playing = true;
        m_Play_button.Stop_Immediately();
        m_StartGame_panel.DisablePanel();
        
        InputClass.insta.RemoveController(m_Aircraft);

        Scene_Manager.insta.m_UI_manager.but_Garage.GetAway(false);
        Scene_Manager.insta.m_UI_manager.but_BackToMenu.GetAway(false);
        Scene_Manager.insta.m_UI_manager.m_coin_manager.GetAway(false);

        StartCoroutine("IDelayedStart");
    }
	IEnumerator IDelayedStart() {
        yield return new WaitForSeconds(1f);
        Scene_Manager.insta.SwitchScene(gameObject, Scene_Manager.insta.m_Level_1);
	}

	public void Island_Select(CButton_Prm _prm) {
		i_island_selected = _prm._int;
		Global.player_choosed_island = (ELevel)i_island_selected;
		// An index above Global.player_island_level is locked. With level 3, tapping island 5 goes
		// to WrongIsland. The choice is written to Global before this check but saved to
		// PlayerPrefs only when the island is open.
		if (i_island_selected <= Global.player_island_level) {
			PlayerPrefs.SetInt(Global.str_player_choosed_island, (int)Global.player_choosed_island);
			m_Aircraft.VerifyIslandCollider(m_Island_Levels[i_island_selected].m_Collider);
			// If the aircraft is already over the tapped island, the start panel opens. Otherwise
			// the aircraft turns toward that island and the camera follows.
			if (m_Aircraft.b_Targeting) {
                SetImbaPrice();
                m_StartGame_panel.StartPanel();
                
                // The first panel opening during Tutorial2 completes that hint and restores the
                // colliders and buttons that Tutorial2 locked.
                if(b_Tutor2 && !PlayerPrefs.HasKey("Tutor2"))
                {
                    for (int i = 1; i < m_Island_Levels.Length; i++)
                    {
                        m_Island_Levels[i].m_Collider.enabled = true;
                    }

                    Scene_Manager.insta.m_UI_manager.but_Garage.m_Button.b_activated = true;
                    Scene_Manager.insta.m_UI_manager.but_BackToMenu.m_Button.b_activated = true;
                    Scene_Manager.insta.m_UI_manager.m_coin_manager.m_Button.b_activated = true;
                    b_Tutor2 = false;
                    StartCoroutine(Scene_Manager.insta.ITutor1Off("Tutor2"));
                }
			} else {
				m_Aircraft.NewIsland(m_Island_Levels[i_island_selected]);
				StartCoroutine(ICameraTrueCentering(m_Island_Levels[i_island_selected].transf.position));
			}
		} else {
			m_Aircraft.WrongIsland();
			StartCoroutine(ICameraWrongCentering(m_Island_Levels[i_island_selected].transf.position));
		}
		
	}
	
	IEnumerator ICameraWrongCentering(Vector2 _islandPos) {
		Scene_Manager.insta.BlockControlCollider(true, this);
		// Duration grows with distance: 4 units away at 0.5 s per unit takes 2 s. If the aircraft
		// is already at the island x, _time is 0 and the loop ends after one frame.
		float _time = Mathf.Abs(m_Aircraft.transf.position.x - _islandPos.x) * f_follow_aircraft_time;
		float startX = m_Camera_tr.position.x;
		for (float t = 0f; t < 1; t += Time.deltaTime / _time ) {
			// The camera lerps toward the aircraft's current x, so its target moves while the
			// aircraft speeds up.
			float _X = Mathf.Lerp(startX, m_Aircraft.transf.position.x, t);
			_X = Mathf.Clamp(_X, v_Camera_Borders.x, v_Camera_Borders.z);
			m_Camera_tr.position = new Vector3(_X, m_Camera_tr.position.y, m_Camera_tr.position.z);
			yield return null;
		}

		Scene_Manager.insta.BlockControlCollider(false, this);
	}
	
	/// <summary>
	/// Runs in two phases. While the aircraft is more than 1 unit from the island, the camera eases
	/// toward the aircraft's x. Between 1 and 0.25 units, it eases toward the island's x. Each
	/// frame covers dt of the gap, so 2% at 0.02 s. An aircraft that starts within 0.25 units skips
	/// both loops.
	/// </summary>
	IEnumerator ICameraTrueCentering(Vector2 _islandPos) {
		Scene_Manager.insta.BlockControlCollider(true, this);
		float _X = 0;
		while ( ((Vector2)m_Aircraft.transf.position - _islandPos).magnitude > 1f) {
			_X = m_Aircraft.transf.position.x;
			_X = Mathf.Clamp(_X, v_Camera_Borders.x, v_Camera_Borders.z);
			m_Camera_tr.position = new Vector3(Mathf.Lerp(m_Camera_tr.position.x, _X, Find.dt * 1f), m_Camera_tr.position.y, m_Camera_tr.position.z);
			yield return null;
		}

		while ( ((Vector2)m_Aircraft.transf.position - _islandPos).magnitude < 1f && ((Vector2)m_Aircraft.transf.position - _islandPos).magnitude > 0.25f) {
			_X = _islandPos.x;
			_X = Mathf.Clamp(_X, v_Camera_Borders.x, v_Camera_Borders.z);
			m_Camera_tr.position = new Vector3(Mathf.Lerp(m_Camera_tr.position.x, _X, Find.dt * 1f), m_Camera_tr.position.y, m_Camera_tr.position.z);
			yield return null;
		}
		Scene_Manager.insta.BlockControlCollider(false, this);
	}

    /// <summary>
    /// Prices depend on the selected island index. Both buttons are reset to the unbought white
    /// look.
    /// </summary>
    private void SetImbaPrice()
    {
        i_Air_price = Aircrafts_manager.insta.GetUpgradeCost(EUpgrade.imba_Air, i_island_selected);
        m_Air_Price.text = i_Air_price.ToString();

        i_EMP_price = Aircrafts_manager.insta.GetUpgradeCost(EUpgrade.imba_EMP, i_island_selected);
        m_EMP_Price.text = i_EMP_price.ToString();

        but_Air.b_activated = true;
        but_EMP.b_activated = true;
        but_Air.m_Spr_Render.color = Color.white;
        but_EMP.m_Spr_Render.color = Color.white;

        m_Air_Price.color = Color.white;
        m_EMP_Price.color = Color.white;
    }

    public void Buy_Imba(CButton_Prm _prm)
    {
        // Each boost toggles. A set flag is cleared and the cached price is passed back positive.
        // An unset flag is set only when its price fits in Global.player_gold_coins, and the price
        // is then passed negated. With a price of 30 and 25 coins, only Touched runs.
        if (_prm._upgrade == EUpgrade.imba_Air)
        {
            if (Global.imba_Air)
            {
                Global.imba_Air = false;
                Player_Coins_manager.insta.Complite(i_Air_price);
                but_Air.m_Spr_Render.color = Color.white;
                m_Air_Price.color = Color.white;
            } else if (i_Air_price <= Global.player_gold_coins)
            {
                Player_Coins_manager.insta.Complite(-i_Air_price);
                Global.imba_Air = true;
                but_Air.m_Spr_Render.color = Color.gray;
                m_Air_Price.color = Color.black;
            }
            else
            {
                Player_Coins_manager.insta.Touched();
            }
        } else if (_prm._upgrade == EUpgrade.imba_EMP)
        {
            if (Global.imba_EMP)
            {
                Global.imba_EMP = false;
                Player_Coins_manager.insta.Complite(i_EMP_price);
                but_EMP.m_Spr_Render.color = Color.white;
                m_EMP_Price.color = Color.white;
            }
            else if (i_EMP_price <= Global.player_gold_coins)
            {
                Player_Coins_manager.insta.Complite(-i_EMP_price);
                Global.imba_EMP = true;
                but_EMP.m_Spr_Render.color = Color.gray;
                m_EMP_Price.color = Color.black;
            }
            else
            {
                Player_Coins_manager.insta.Touched();
            }
        }
    }

    public void ClosePopUp()
    {
        // Closing the panel reverses any boost taken, so the cached prices go back before
        // b_Playing is cleared.
        if (Global.imba_Air)
        {
            Global.imba_Air = false;
            Player_Coins_manager.insta.Complite(i_Air_price);
            but_Air.m_Spr_Render.color = Color.white;
            m_Air_Price.color = Color.white;
        }
        if (Global.imba_EMP)
        {
            Global.imba_EMP = false;
            Player_Coins_manager.insta.Complite(i_EMP_price);
            but_EMP.m_Spr_Render.color = Color.white;
            m_EMP_Price.color = Color.white;
        }

        b_Playing = false;
        m_StartGame_panel.DisablePanel();
    }
	
	public override void CheckBlock(float _speed) {
		
		// The camera moves opposite the drag. With f_Camera_Speed at 1, a drag of +2 takes x from
		// 3 to 1, clamped to the borders.
		Vector3 _pos = m_Camera_tr.position - new Vector3(_speed * f_Camera_Speed, 0, 0);
		_pos = new Vector3(Mathf.Clamp(_pos.x, v_Camera_Borders.x, v_Camera_Borders.z), _pos.y, _pos.z);
		m_Camera_tr.position = _pos;
	}
	
	public override void Complite(string _string, bool _value) {
        // Callbacks arriving while this manager is inactive are ignored.
        if (!gameObject.activeSelf || !gameObject.activeInHierarchy)
            return;
        if (_string == Global.str_TimeScale)
        {
            if (_value)
                Scene_Manager.insta.BlockControlCollider(false, this);
        }
        else if (_string == Global.Prophet_string)
        {
            // Marks that aircraft as purchased, makes it current, redraws the aircraft sprite and
            // saves progress.
            Aircrafts_manager.insta.GetAircraftInfo(EAircraftType.Prothet)._purchased = true;
            Scene_Manager.insta.ItemPlaced(m_Aircraft.transf.position, ESound.s_Magic_1);
            Global.player_current_aircraft = Aircrafts_manager.insta.GetAircraftInfo(EAircraftType.Prothet)._type;
            m_Aircraft.SetSprite();

            Aircrafts_manager.insta.Save_Progress();
        }
        else if (_string == "_start_menu")
        {
            // Input is freed only when no game start is under way.
            if (!b_Playing)
                Scene_Manager.insta.BlockControlCollider(false, this);
        }
        else if (_string == Global.str_Garage)
        { //callback when returning from garage back to Map
            if (!_value)
            {
                Scene_Manager.insta.m_UI_manager.but_Garage.GetOn(true);
                Scene_Manager.insta.m_UI_manager.but_BackToMenu.GetOn(true);

                Scene_Manager.insta.BlockControlCollider(false, this);
            }
        }
	}
	public void Garage() {
        // Ends Tutorial3 if it is running, restoring every island collider and the buttons it
        // locked, before the garage panel opens.
        if (b_Tutor3 && !PlayerPrefs.HasKey("Tutor3"))
        {
            for (int i = 0; i < m_Island_Levels.Length; i++)
            {
                m_Island_Levels[i].m_Collider.enabled = true;
            }
            Scene_Manager.insta.m_UI_manager.but_BackToMenu.m_Button.b_activated = true;
            Scene_Manager.insta.m_UI_manager.m_coin_manager.m_Button.b_activated = true;
            b_Tutor3 = false;
            StartCoroutine(Scene_Manager.insta.ITutor1Off("Tutor3"));
        }

        Scene_Manager.insta.m_UI_manager.but_Garage.GetAway(false);
        Scene_Manager.insta.m_UI_manager.but_BackToMenu.GetAway(false);
        
        Aicrafts_buy_menu.insta.AircraftsBuyPanel(this, true);
	}
	IEnumerator IGarage() {
		yield return new WaitForSeconds(Scene_Manager.insta.m_UI_manager.but_Garage.f_MoveTime.y);
		Scene_Manager.insta.m_Garage_manager.b_SwitchScene = true;
		Scene_Manager.insta.SwitchScene(gameObject, Scene_Manager.insta.m_Garage);
	}
	
	/// <summary>
	/// The value is ignored, and the sprite is taken from Global.player_current_aircraft.
	/// </summary>
	public override void SetAircraft(int value) {
		m_Aircraft.SetSprite();
	}
	
	/// <summary>
	/// Detaches the aircraft from input and hides the map UI. It also clears the garage's
	/// scene-switch flag before the base handler runs.
	/// </summary>
	public override void BackButton() {
		InputClass.insta.RemoveController(m_Aircraft);
        Scene_Manager.insta.m_UI_manager.m_coin_manager.GetAway(false);
        Scene_Manager.insta.m_UI_manager.but_Garage.GetAway(false);
        Scene_Manager.insta.m_UI_manager.but_BackToMenu.GetAway(false);
		Scene_Manager.insta.m_Garage_manager.b_SwitchScene = false;
		base.BackButton();
	}
	
	public override void DisableManager() {
		m_Aircraft.Obj.SetActive(false);
	}
	
	/// <summary>
	/// Draws the three camera x borders as short cyan vertical lines: minimum, midpoint and
	/// maximum.
	/// </summary>
	void OnDrawGizmosSelected() {
		Gizmos.color = Color.cyan;

		Vector3 v01 = new Vector3(v_Camera_Borders.x, -1, -1);
		Vector3 v02 = new Vector3(v_Camera_Borders.x, 1, -1);
		Gizmos.DrawLine(v01, v02);

		v01 = new Vector3(v_Camera_Borders.y, -1, -1);
		v02 = new Vector3(v_Camera_Borders.y, 1, -1);
		Gizmos.DrawLine(v01, v02);

		v01 = new Vector3(v_Camera_Borders.z, -1, -1);
		v02 = new Vector3(v_Camera_Borders.z, 1, -1);
		Gizmos.DrawLine(v01, v02);
	}
	
}
