using UnityEngine;

/// <summary>
/// Holds joystick and camera tuning values. Awake prepares a GUIStyle with font size 20.
/// </summary>
public class JoyStickController : MonoBehaviour {

    public GameObject camera3d;

    public float moveSpeed = 0.1f;//値を小さくすると移動がしょぼくなる
    public float cameraSpeed = 0.5f;
    public bool reverseFlg = true;

    //ジョイパッド（縦）の値
    float leftx;
    //ジョイパッド（横）の値
    float leftz;

    float rightx;
    float righty;

    GUIStyle style;


	// Use this for initialization
	void Start () {
	
	}

    void Awake()
    {
        style = new GUIStyle();
        style.fontSize = 20;
    }

	// Update is called once per frame
	void Update () {
	}

    void OnGUI()
    {
    }
}
