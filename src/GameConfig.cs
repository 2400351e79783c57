using UnityEngine;

public class GameConfig : MonoBehaviour
{
    public bool speedOn = false;
    // Use this for initialization
    void Start()
    {
        // 読み込み
        if (!(bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_BATTERY))
        {
            Application.targetFrameRate = 60;
        }
        else
        {
            Application.targetFrameRate = 30;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Read again every frame so a changed setting applies at once; the battery saver on gives 30 fps,
        // off gives 60.
        if (!(bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_BATTERY))
        {
            Application.targetFrameRate = 60;
        }
        else
        {
            Application.targetFrameRate = 30;
        }
    }


}
