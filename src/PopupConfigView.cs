/*
 * A settings popup that reads each option from PlayerDataController's config store, shows it on
 * screen, and writes the player's changes back. It also applies those changes at once to audio, to
 * the player's mouse look and to the reticle. Start finds the MainManageController and turns the
 * pause flag on. InitDisp fills the buttons and the slider from the stored values, and
 * ClickConfigButton flips one option per click, picked by its config key. The help and title
 * buttons pass through UIManageView on the manager's canvas; the title path plays a black fade
 * whose end handler saves and leaves, and closing destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PopupConfigView : PopupBaseView
{
	/// <summary>
	/// All nine references are serialized, but InitDisp replaces each one by looking it up by name
	/// under Frame, so those child names must match the prefab hierarchy.
	/// </summary>
	[SerializeField]
	private GameObject _bgmBtnObj;
	[SerializeField]
	private GameObject _seBtnObj;
	[SerializeField]
	private GameObject _vibBtnObj;
	[SerializeField]
	private GameObject _invertBtnObj;
	[SerializeField]
	private GameObject _sliderObj;
	[SerializeField]
	private GameObject _reticleBtnObj;
	[SerializeField]
	private GameObject _batteryBtnObj;
	[SerializeField]
	private GameObject _controlObj;
	[SerializeField]
	private GameObject _topObj;

	/// <summary>
	/// Assigned only in Start and read by the slider handler, the invert and reticle cases, the
	/// help and title buttons, and the fade-end handler, so Start must have run before any of them.
	/// </summary>
	private MainManageController _mmc;

	// Use this for initialization
	void Start () {
		// GameObject.Find returns null when no active object has this name, and this line then
		// throws before the pause flag is set.
		_mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
		// pause flag ON(カメラ移動・キャブレット移動・ボタン反応なし)
		PlayerDataController.GetInstance().pauseSts = true;
	}

	// ボタンの表示
	public void InitDisp(){
		// FindChild returns null for a missing path, so a renamed child makes the following
		// .gameObject throw and stops the rest of the display setup.
		_bgmBtnObj = transform.FindChild("Frame/BgmButton").gameObject;
		_seBtnObj = transform.FindChild("Frame/SeButton").gameObject;
		_vibBtnObj = transform.FindChild("Frame/VibButton").gameObject;
		_invertBtnObj = transform.FindChild("Frame/InvertButton").gameObject;
		_sliderObj = transform.FindChild("Frame/Slider").gameObject;
		_reticleBtnObj = transform.FindChild("Frame/ReticleButton").gameObject;
		_batteryBtnObj = transform.FindChild("Frame/BatteryButton").gameObject;
		_topObj = transform.FindChild("Frame/TopButton").gameObject;
		_controlObj = transform.FindChild("Frame/ControlButton").gameObject;

		// アトラス読み出し
		Sprite[] sprites = Resources.LoadAll<Sprite>("Atlas/UIAtlas");

		// Each toggle follows one pattern: on shows the light sprite with white text and a black
		// shadow, off shows the plain sprite with black text and a white shadow. The stored value
		// comes back as an object and is unboxed to bool, so it must have been stored as a bool.
		if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_BGM)){
			// Array.Find returns null if the atlas has no sprite of that name, and the Image is
			// then left without a sprite rather than failing.
			_bgmBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button_light"));
			_bgmBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "ON";
			_bgmBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.white;
			_bgmBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.black;
		}else{
			_bgmBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button"));
			_bgmBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "OFF";
			_bgmBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.black;
			_bgmBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.white;
		}

		if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_SE)){
			_seBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button_light"));
			_seBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "ON";
			_seBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.white;
			_seBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.black;
		}else{
			_seBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button"));
			_seBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "OFF";
			_seBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.black;
			_seBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.white;
		}

		if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_VIB)){
			_vibBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button_light"));
			_vibBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "ON";
			_vibBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.white;
			_vibBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.black;
		}else{
			_vibBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button"));
			_vibBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "OFF";
			_vibBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.black;
			_vibBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.white;
		}

		if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_INVERT)){
			_invertBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button_light"));
			_invertBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "ON";
			_invertBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.white;
			_invertBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.black;
		}else{
			_invertBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button"));
			_invertBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "OFF";
			_invertBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.black;
			_invertBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.white;
		}

		// The camera value is unboxed straight to float, so it must have been stored as a float; a
		// boxed double or int would throw here.
		float val = (float)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_CAMERA);
		// The value is set before the listener is added, so this initial assignment doesn't run
		// OnValueChangedCameraSlider: nothing is written back and the player's mouse look isn't
		// touched yet.
		_sliderObj.GetComponent<Slider>().value = val;
		_sliderObj.GetComponent<Slider>().onValueChanged.AddListener(OnValueChangedCameraSlider);

		if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_RETICLE)){
			_reticleBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button_light"));
			_reticleBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "ON";
			_reticleBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.white;
			_reticleBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.black;
		}else{
			_reticleBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button"));
			_reticleBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "OFF";
			_reticleBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.black;
			_reticleBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.white;
		}

		if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_BATTERY)){
			_batteryBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button_light"));
			_batteryBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "ON";
			_batteryBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.white;
			_batteryBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.black;
		}else{
			_batteryBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button"));
			_batteryBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "OFF";
			_batteryBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.black;
			_batteryBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.white;
		}

		// On the title scene the top button stays visible but can't be pressed, and the control
		// object is hidden; any other scene enables both.
		if(PlayerDataController.GetInstance().currentScene == Define.SCENE_TITLE){
			_topObj.GetComponent<Button>().interactable = false;
			_controlObj.SetActive(false);
		}else{
			_topObj.GetComponent<Button>().interactable = true;
			_controlObj.SetActive(true);
		}
	}

	/// <summary>
	/// Stores the slider value, then rebuilds both sensitivities from it rather than scaling the
	/// old ones: X is val times CONFIG_CAMERA_SENSE_DOUBLE_X and Y is val times
	/// CONFIG_CAMERA_SENSE_DOUBLE_Y. Y is negated when invert is stored as on. Because Y is
	/// recomputed from the stored flag on every change, its sign is brought back in line with the
	/// invert setting each time the slider moves.
	/// </summary>
	public void OnValueChangedCameraSlider(float val){
		Debug.Log("set camera value :"+val);
		PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_CAMERA,val);
		UnityStandardAssets.Characters.FirstPerson.MouseLook mouseLook = _mmc.playerObj.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonControllerEx>().m_MouseLook;
		mouseLook.XSensitivity = val*Define.CONFIG_CAMERA_SENSE_DOUBLE_X;
		mouseLook.YSensitivity = val*Define.CONFIG_CAMERA_SENSE_DOUBLE_Y;
		if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_INVERT)){
			mouseLook.YSensitivity = mouseLook.YSensitivity * -1;
		}

		Debug.Log("x sense:"+mouseLook.XSensitivity+" y sense:"+mouseLook.YSensitivity);
	}
	
	// ボタンのクリック
	public void ClickConfigButton(int type){
		// アトラス読み出し
		Sprite[] sprites = Resources.LoadAll<Sprite>("Atlas/UIAtlas");

		// type is one of the config keys. Each case reads the stored bool, shows the opposite
		// state, and stores the flipped value, so the display and the store swap together. Any
		// other value, including the camera key, falls to default and changes nothing, though the
		// atlas has already been loaded.
		switch(type){
		// BGM
		case Define.CONFIG_KEY_BGM:
			if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_BGM)){
				_bgmBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button"));
				_bgmBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "OFF";
				_bgmBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.black;
				_bgmBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.white;
				PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_BGM,false);
				// BGM volume is set to exactly 0 or 1, so turning it back on restores full volume
				// rather than any earlier level.
				SingletonMonoBehaviour<AudioManager>.Instance.ChangeBgmVolume(0.0f);
			}else{
				_bgmBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button_light"));
				_bgmBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "ON";
				_bgmBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.white;
				_bgmBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.black;
				PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_BGM,true);
				SingletonMonoBehaviour<AudioManager>.Instance.ChangeBgmVolume(1f);
			}
			break;
		// SE
		case Define.CONFIG_KEY_SE:
			if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_SE)){
				_seBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button"));
				_seBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "OFF";
				_seBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.black;
				_seBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.white;
				PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_SE,false);
				SingletonMonoBehaviour<AudioManager>.Instance.ChangeSeVolume(0.0f);
			}else{
				_seBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button_light"));
				_seBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "ON";
				_seBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.white;
				_seBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.black;
				PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_SE,true);
				SingletonMonoBehaviour<AudioManager>.Instance.ChangeSeVolume(1f);
			}
			break;
		// VIB
		case Define.CONFIG_KEY_VIB:
			// Vibration is only stored here; nothing in this popup applies it right away.
			if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_VIB)){
				_vibBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button"));
				_vibBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "OFF";
				_vibBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.black;
				_vibBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.white;
				PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_VIB,false);
			}else{
				_vibBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button_light"));
				_vibBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "ON";
				_vibBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.white;
				_vibBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.black;
				PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_VIB,true);
			}
			break;
		// Invert
		case Define.CONFIG_KEY_INVERT:
			// The Y sensitivity is negated before the stored flag is checked, so this relies on
			// its current sign already matching the flag. For example, Y = 2 with invert off
			// becomes -2 as the flag turns true, and clicking again gives 2 and false.
			UnityStandardAssets.Characters.FirstPerson.MouseLook mouseLook = _mmc.playerObj.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonControllerEx>().m_MouseLook;
			mouseLook.YSensitivity = mouseLook.YSensitivity * -1;

			if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_INVERT)){
				_invertBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button"));
				_invertBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "OFF";
				_invertBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.black;
				_invertBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.white;
				PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_INVERT,false);

			}else{
				_invertBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button_light"));
				_invertBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "ON";
				_invertBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.white;
				_invertBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.black;
				PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_INVERT,true);
			}
			break;
		// Reticle
		case Define.CONFIG_KEY_RETICLE:
			// The HUD reticle under the manager's canvas is shown or hidden to match the new
			// value, so it needs a child named Reticle there.
			if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_RETICLE)){
				_reticleBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button"));
				_reticleBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "OFF";
				_reticleBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.black;
				_reticleBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.white;
				PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_RETICLE,false);
				_mmc.canvasUI.transform.FindChild("Reticle").gameObject.SetActive(false);
			}else{
				_reticleBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button_light"));
				_reticleBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "ON";
				_reticleBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.white;
				_reticleBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.black;
				PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_RETICLE,true);
				_mmc.canvasUI.transform.FindChild("Reticle").gameObject.SetActive(true);
			}
			break;
		// BATTERY
		case Define.CONFIG_KEY_BATTERY:
			// The battery option is only stored; this popup applies no other effect for it.
			if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_BATTERY)){
				_batteryBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button"));
				_batteryBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "OFF";
				_batteryBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.black;
				_batteryBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.white;
				PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_BATTERY,false);
			}else{
				_batteryBtnObj.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("game_button_light"));
				_batteryBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "ON";
				_batteryBtnObj.transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.white;
				_batteryBtnObj.transform.FindChild("Text").gameObject.GetComponent<Shadow>().effectColor = Color.black;
				PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_BATTERY,true);
			}
			break;

		default:
			break;
		}
	}

	// HOWTO
	public void ClickHowTo(){
		// The help popup is opened by UIManageView on the manager's canvas, and this popup stays
		// open beneath it.
		_mmc.canvasUI.GetComponent<UIManageView>().DispTutorialPopupAgain();
	}

	// TITLE BACK
	public void ClickTitleScreen(){
		// This only asks for confirmation through UIManageView; the actual return starts in
		// ClickTitleScreenComplete.
		_mmc.canvasUI.GetComponent<UIManageView>().DispConfirmBackTop();
	}

	// TITLE BACK2
	public void ClickTitleScreenComplete(){

		// The black overlay is turned on before ConfigBlackFadeIn plays so the fade has something
		// to show. Saving and leaving happen in FinishedAnimationBlackFadeIn, which nothing in
		// this class calls.
		this.transform.FindChild("BlackImage").gameObject.SetActive(true);
		Animator animator = this.GetComponent<Animator>();
		animator.Play("ConfigBlackFadeIn");
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_DOOR,0.0f);
	}

	/// <summary>
	/// Destroy only takes effect at the end of the current frame, so the statements after it still
	/// run on this call. Pause is released only when currentScene is SCENE_MAIN; in other scenes the flag
	/// set in Start stays on after the popup closes.
	/// </summary>
	public override void ClickCloseButton(){
		Destroy(this.gameObject);
		if(PlayerDataController.GetInstance().currentScene == Define.SCENE_MAIN){
			// pause flag OFF(カメラ移動・キャブレット移動・ボタン反応あり)
			PlayerDataController.GetInstance().pauseSts = false;
		}
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_CLOSE,0.0f);
	}

	/// <summary>
	/// The auto save runs before BackTitleScreen, so the current progress is written before the
	/// title screen is loaded.
	/// </summary>
	public void FinishedAnimationBlackFadeIn(){
		SaveLoadController.GetInstance().AutoSave();
		// false keeps the auto save that was just written.
		_mmc.BackTitleScreen(false);
	}
}
