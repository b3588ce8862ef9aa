/*
 * Drives startup and transitions between the scene roots: main menu, comic, garage, map selection
 * and level. Start hides every root and initialises the shared managers in a fixed order. It then
 * loads saved progress and shows the main menu through SwitchMiddle without a fade-out. A later
 * SwitchScene blocks input and fades to black with SwitchMiddle as the fader callback.
 * SwitchMiddle swaps the roots, initialises the new scene's manager, and fades back in with
 * NewEnableControl as the next callback. The class also places item particle effects, runs the
 * tutorial highlight and chooses the music per scene.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;using UnityEngine.EventSystems;

public class Scene_Manager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so other scripts can reach it from Start onward.
	/// </summary>
	public static Scene_Manager insta;

	/// <summary>
	/// Filled by f_CollectAllObjects and initialised in bulk by InitAllSceneManagers.
	/// </summary>
	[HideInInspector][SerializeField]public xCorrection[] _corr;
	[HideInInspector][SerializeField]public GameObj_Base[] _GOs;
	[HideInInspector][SerializeField]public Game_Manager[] _scenes;
	[HideInInspector][SerializeField]public SpriteObjAnimation[] _sprite_anims;
	public Transform m_Camera_tr;
	public SoundManager m_sound_manager;
	public UI_Manager m_UI_manager;
	public Fingers_Manager m_Fingers_manager;
	public Time_Manager m_Time_manager;
	public Player_Char_Manager m_Player_Char_Manager;
	public Player_Coins_manager m_Player_Coins_manager;
	public Ammo_manager m_Ammo_manager;
	public Imba_Strike_Manager m_Imba_Strike_manager;
	public Explosions_Manager m_Explosion_manager;
	public Coins_Manager m_Coin_Manager;
	public Enemy_Manager m_Enemy_manager;
	public HealthBarMini_Manager m_HealthBarMini_manager;
	public Spawn_Manager m_Spawn_manager;
	public Level_Aircraft_Bar m_Level_Aircraft_Bar;
	public Heart_progress_bar m_Heart_progress_bar;

	public Transform m_AnchorLeft;
	public Transform m_AnchorRight;
	public Transform m_AnchorCenterUp;
	public Transform m_Island_Center_Point;

	public FadeScript m_fader;
	
	public InputClass m_InputClass;
	public InputRaycast m_InputRaycast;
	public Find m_Find;
	
	[HideInInspector]
	public Game_Manager m_current_manager;

	public GameObject m_PS_Item_Place1;
	public GameObject m_PS_Item_Place2;

	public GameObject m_PS_Item_Place3_big_1;
	public GameObject m_PS_Item_Place3_big_2;
	public GameObject m_PS_Item_Place3_big_3;

	public TimeScale m_TutorialCircle;

	public GameObject m_Comix;
	public Game_Manager m_Comix_manager;

	public GameObject m_MainMenu;
	public Game_Manager m_MainMenu_manager;

	public GameObject m_Garage;
	public Game_Manager m_Garage_manager;

	public GameObject m_Map_Selection;
	public Game_Manager m_Map_Select_manager;

	public GameObject m_Level_1;
	public Game_Manager m_Level_1_manager;

	/// <summary>
	/// Track last started, passed to StartTrack, and kept for scenes without a track of their own.
	/// </summary>
	private EMusic lastTrack = EMusic.none;

	[SerializeField]public bool b_CollectObjects = false;

	[HideInInspector]
	public GameObject m_old_Scene;
	[HideInInspector]
	public GameObject m_new_Scene;

	private IEnumerator corotine_tutorOn = null;
	/// <summary>
	/// False while Start shows the first scene, so SwitchMiddle shows no interstitial on launch.
	/// </summary>
	private bool b_first_init = false;

	/// <summary>
	/// Fade length when a side of the switch is null, as at launch; fadeMiddle is used between two
	/// scenes.
	/// </summary>
	public float fadeStartEnd = 1.00f;
	public float fadeMiddle = 0.75f;

	public ButtonBase m_Back_Button;
	public float time_AutoActivate_Back_Button = 2.0f;

	void Awake () {
		insta = this;
	}

	void Update () {
		if (b_CollectObjects) {
			b_CollectObjects = false;
			f_CollectAllObjects();
		}
	}

	/// <summary>
	/// The YManager block runs before the isPlaying check.
	/// </summary>
	void Start () {

		if(YManager.Create())
		{
			YFirebase.Init();
			YPurchase.getInstance.Create();
		}


		if (!Application.isPlaying) {
			return;
		}

		m_fader.gameObject.SetActive(true);

		m_fader.Init(1.0f);

		m_TutorialCircle.gameObject.SetActive(false);

		m_Comix.SetActive(false);
		m_MainMenu.SetActive(false);
		m_Garage.SetActive(false);
		m_Map_Selection.SetActive(false);
		m_Level_1.SetActive(false);

		InitAllSceneManagers();

		Player_Coins_manager.insta.Init_AtStart();

		Aircrafts_manager.insta.Load_Progress();
		m_Time_manager.Load_Progress();

		m_Player_Coins_manager.Init_AtStart();

		// With m_old_Scene still null, SwitchMiddle skips disabling an old scene and StartFade
		// picks fadeStartEnd.
		m_new_Scene = m_MainMenu;
		lastTrack = EMusic.none;

		corotine_tutorOn = null;
		b_first_init = false;

		SwitchMiddle();

		b_first_init = true;
	}

	/// <summary>
	/// Finds and input come first, then the bulk Init of collected objects. The Enemy_manager Init
	/// comes before sounds, the particle slots are hidden, and each manager's Init_AtStart follows.
	/// </summary>
	void InitAllSceneManagers()
	{
		m_Find.Init();
		m_InputClass.Init();

		for(int i = 0; i < _corr.Length; i++) {_corr[i].Init();}
		for (int i = 0; i < _GOs.Length; i++) {_GOs [i].Init();}
		for (int i = 0; i < _scenes.Length; i++) {_scenes [i].Init();}
		for(int i = 0; i < _sprite_anims.Length; i++) {_sprite_anims[i].Init();}

		m_Enemy_manager.Init();

		//sounds manager
		m_sound_manager.Initwake();

		m_PS_Item_Place1.SetActive(false);
		m_PS_Item_Place2.SetActive(false);

		m_PS_Item_Place3_big_1.SetActive(false);
		m_PS_Item_Place3_big_2.SetActive(false);
		m_PS_Item_Place3_big_3.SetActive(false);

		m_UI_manager.Init_AtStart();

		m_Fingers_manager.Init_AtStart();

		m_Time_manager.Init_AtStart();

		m_Player_Char_Manager.Init_AtStart();

		m_Ammo_manager.Init_AtStart();

		m_Imba_Strike_manager.Init_AtStart();

		m_Explosion_manager.Init_AtStart();

		m_Coin_Manager.Init_AtStart();

		m_Enemy_manager.Init_AtStart();

		m_HealthBarMini_manager.Init_AtStart();

		m_Spawn_manager.Init_AtStart();

		m_Heart_progress_bar.Init_AtStart();

		m_Level_Aircraft_Bar.Init_AtStart();

		// Do not let the screen dim
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	////////////////////////////////////
	//screen fades

	public void StartFade(float alpha, float _time)
	{
		m_fader.StartFade (alpha, _time);
	}

	public void StartFade(float alpha)
	{
		// With both scenes set and the defaults, the fade takes 0.75 s; if either is null, it
		// takes 1.0 s.
		m_fader.StartFade (alpha, (m_old_Scene == null || m_new_Scene == null ? fadeStartEnd : fadeMiddle));
	}

	public void SwitchScene(GameObject _old, GameObject _new)
	{
		BlockControlCollider (true, this);
		// With the defaults, the delay is 0.75 − 0.05 − 0.25 = 0.45 s. The 0.25 s sound fade then
		// ends at 0.70 s, just before the 0.75 s fade to black completes.
		StartCoroutine(m_sound_manager.ISoundsFade(fadeMiddle - 0.05f - m_sound_manager.time_fade_sound));
		m_old_Scene = _old;
		m_new_Scene = _new;
		// The callback is registered before the fade starts, so SwitchMiddle runs when the screen
		// is fully black.
		m_fader.AddCBFunc(this, "SwitchMiddle");
		StartFade(1.0f);

		StartCoroutine(m_sound_manager.IAudioFade(false, true));
	}

	/// <summary>
	/// Runs at full black. It resets camera and game time, sets the back button and disables the
	/// old root through m_current_manager. Unused assets are released, sound volumes are restored
	/// after ISoundsFade zeroed them, and the new root is activated. A root that is none of the
	/// five known ones is shown without any manager Init.
	/// </summary>
	void SwitchMiddle()
	{
		m_Camera_tr.position = Global.cam_Start_position;

		m_Find.ResumeGame(0f);

		CheckBackButton(m_old_Scene, m_new_Scene);

		if(m_old_Scene != null)
		{
			// m_current_manager must still refer to the outgoing scene's manager here.
			m_current_manager.DisableManager();
			m_old_Scene.SetActive (false);
		}

		// Undoes sorting changes other code may have made to the fader, so it draws on the default
		// layer again.
		m_fader.m_render.sortingOrder = 0;
		m_fader.m_render.sortingLayerName = "Default";

		MiddleScene ();

		m_sound_manager.SetDefaulVolume();

		if(b_first_init)
		{
			YSupport.InterstitialShow();	
		}
		

		if(m_new_Scene != null)
		{
			m_new_Scene.SetActive (true);

			int _newInstanceID = m_new_Scene.GetInstanceID();

			if(_newInstanceID == m_MainMenu.GetInstanceID())
			{
				m_MainMenu_manager.Init_AtStart(this);
			}
			else if (_newInstanceID == m_Comix.GetInstanceID()) {
				m_Comix_manager.Init_AtStart(this);
			} 
			else if (_newInstanceID == m_Garage.GetInstanceID()) {
				m_Garage_manager.Init_AtStart(this);
			} 
			else if (_newInstanceID == m_Map_Selection.GetInstanceID()) {
				m_Map_Select_manager.Init_AtStart(this);
			} 
			else if (_newInstanceID == m_Level_1.GetInstanceID()) {
				m_Level_1_manager.Init_AtStart(this);
			}
		}

		// Control returns only after the fade-in ends; the new root must carry a Game_Manager.
		m_fader.AddCBFunc (this, "NewEnableControl");

		StartFade(0.0f);

		SetNewTrack(m_new_Scene);
	}

	void MiddleScene(){
		m_Fingers_manager.HideFingers();
		Resources.UnloadUnusedAssets();
	}

	void NewEnableControl()
	{
		m_new_Scene.GetComponent<Game_Manager> ().ActivateControl ();
	}

	/// <summary>
	/// True enables the fader's collider, if any, and blocks input receivers; false releases both.
	/// </summary>
	public void BlockControlCollider(bool value, MonoBehaviour _scr)
	{
		if(m_fader.m_collider != null)
		{
			m_fader.m_collider.enabled = value;	
		}

		m_InputClass.BlockReceivers(value, m_InputRaycast); 
	}

	////////////////////////////////////
	//BUTTON BACK SETTINGS

	public void BackGameButton(MonoBehaviour _script) {
		m_Back_Button.m_receiver = _script;
		m_Back_Button.Obj.SetActive(true);
	}

	void CheckBackButton(GameObject _old, GameObject _new)
	{
		// The back button shows on every scene except the main menu.
		if (m_new_Scene.GetInstanceID() != m_MainMenu.GetInstanceID()) {
			m_Back_Button.gameObject.SetActive (true);
		} else {
			m_Back_Button.gameObject.SetActive (false);
		}
	}

	#region Tutorial

	public void Tutor1On(Vector3 _pos, Transform _parent)
	{
		corotine_tutorOn = ITutor1On(_pos, _parent);
		StartCoroutine(corotine_tutorOn);
	}

	/// <summary>
	/// Dims the screen to half alpha over 0.5 s, then moves the highlight circle to the position.
	/// It plays a single 0.25 s scale pass, then switches to a looping 1.5 s pass and finally
	/// unblocks input. Clearing the fader callbacks keeps a pending scene switch callback from
	/// firing on this fade.
	/// </summary>
	public IEnumerator ITutor1On(Vector3 _pos, Transform _parent)
	{
		m_fader.m_render.maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
		m_fader.ClearCB();
		m_fader.StartFade(0.5f, 0.5f);
		yield return new WaitForSeconds(0.5f);
		m_TutorialCircle.transf.position = _pos;
		m_TutorialCircle.transf.SetParent(_parent);
		float _time1 = 0.25f;
		m_TutorialCircle.NewTime(_time1);
		m_TutorialCircle.m_Loop = false;
		m_TutorialCircle.StartScale(true);
		yield return new WaitForSeconds(_time1);
		m_TutorialCircle.Stop_Immediately();
		float _time2 = 1.5f;
		m_TutorialCircle.NewTime(_time2);
		m_TutorialCircle.m_Loop = true;
		m_TutorialCircle.StartScale(false);
		BlockControlCollider(false, this);
	}

	/// <summary>
	/// Stops any running ITutor1On, then fades the screen and shrinks the circle to zero over 0.25
	/// s. It detaches and hides the circle, removes the mask effect and stores 1 under the given
	/// PlayerPrefs key. The key is written only if the coroutine runs to its end.
	/// </summary>
	public IEnumerator ITutor1Off(string _prefName)
	{
		if(corotine_tutorOn != null)
		{
			StopCoroutine(corotine_tutorOn);
			corotine_tutorOn = null;
		}
		m_TutorialCircle.Stop_Immediately();
		float _time1 = 0.25f;
		m_fader.ClearCB();
		m_fader.StartFade(0, _time1);
		Vector3 _scale1 = insta.m_TutorialCircle.transf.localScale;
		float t = 0f;
		while(t < 1f)
		{
			m_TutorialCircle.transf.localScale = Vector3.Lerp(_scale1, Vector3.zero, t);
			yield return null;
			t += (Time.deltaTime / _time1);
		}
		m_TutorialCircle.transf.localScale = Vector3.zero;
		m_TutorialCircle.transf.SetParent(null);
		m_TutorialCircle.gameObject.SetActive(false);
		m_fader.m_render.maskInteraction = SpriteMaskInteraction.None;
		PlayerPrefs.SetInt(_prefName, 1);
	}

	#endregion

	/////////////////////////////////
	//SOUNDS


	public void ItemPlaced(Vector3 _pos, ESound _magic)
	{
		// Two particle slots are used in turn, placed one unit along −z from the position. When
		// both are active no effect is shown, but the sound still plays.
		if(!m_PS_Item_Place1.activeSelf)
		{
			m_PS_Item_Place1.transform.position = _pos + new Vector3(0f, 0f, -1f);
			m_PS_Item_Place1.SetActive(true);
		}
		else
		{
			if(!m_PS_Item_Place2.activeSelf)
			{
				m_PS_Item_Place2.transform.position = _pos + new Vector3(0f, 0f, -1f);
				m_PS_Item_Place2.SetActive(true);
			}
		}

		m_sound_manager.PlaySound(_magic);
	}

	/// <summary>
	/// Same scheme with three slots for the large effect.
	/// </summary>
	public void ItemPlaced_Big(Vector3 _pos, ESound _magic)
	{
		if(!m_PS_Item_Place3_big_1.activeSelf)
		{
			m_PS_Item_Place3_big_1.transform.position = _pos + new Vector3(0f, 0f, -1f);
			m_PS_Item_Place3_big_1.SetActive(true);
		}
		else
		{
			if(!m_PS_Item_Place3_big_2.activeSelf)
			{
				m_PS_Item_Place3_big_2.transform.position = _pos + new Vector3(0f, 0f, -1f);
				m_PS_Item_Place3_big_2.SetActive(true);
			}
			else
			{
				if(!m_PS_Item_Place3_big_3.activeSelf)
				{
					m_PS_Item_Place3_big_3.transform.position = _pos + new Vector3(0f, 0f, -1f);
					m_PS_Item_Place3_big_3.SetActive(true);
				}
			}
		}

		m_sound_manager.PlaySound(_magic);
	}

	/// <summary>
	/// Scenes not listed, such as the garage, keep lastTrack.
	/// </summary>
	public void SetNewTrack(GameObject _new)
	{
		EMusic _newTrack = lastTrack;

		if(_new == m_MainMenu)
		{
			_newTrack = EMusic.mainMenu;
		}
		else if(_new == m_Map_Selection)
		{
			_newTrack = EMusic.mapSelect;
		}
		else if (_new == m_Level_1) 
		{
			_newTrack = EMusic.game1;
		}
		else if(_new == m_Comix)
		{
			_newTrack = EMusic.comix;
		}

		// The switch has faded the music out, so the track is started again even when it is the same.
		SetNewTrack(_newTrack);
	}

	public void SetNewTrack(EMusic _newTrack)
	{
		m_sound_manager.StartTrack (_newTrack, lastTrack);
		lastTrack = _newTrack;
	}

	public int GetCurrentTimeInt()
	{
		// This is not a true timestamp: every month counts as 31 days and the year is offset from
		// 2018. The value is suitable only for comparing nearby times. From late 2084 the total
		// exceeds the range of int.
		System.DateTime _current = System.DateTime.Now;

		return _current.Second + _current.Minute * 60 + _current.Hour * 3600 + _current.Day * 86400 + _current.Month * 86400 * 31 + (_current.Year - 2018) * 86400 * 31 * 12;
	}

	/// <summary>
	/// Setting b_CollectObjects triggers this once from Update. FindObjectsOfTypeAll also returns
	/// inactive objects, and each Game_Manager gets its child GameObj_Base list including inactive
	/// children.
	/// </summary>
	public void f_CollectAllObjects()
	{
		_corr = Resources.FindObjectsOfTypeAll<xCorrection>();
		_GOs = Resources.FindObjectsOfTypeAll<GameObj_Base>();
		_scenes = Resources.FindObjectsOfTypeAll<Game_Manager>();
		_sprite_anims = Resources.FindObjectsOfTypeAll<SpriteObjAnimation>();
		for(int i = 0; i < _scenes.Length; i++)
		{
			_scenes[i].m_all_GameObj = _scenes[i].GetComponentsInChildren<GameObj_Base>(true);
		}
	}
}
