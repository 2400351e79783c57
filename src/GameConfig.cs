using UnityEngine;

public class GameConfig : MonoBehaviour
{
    public bool speedOn = false;
    // Use this for initialization
    void Start()
    {
        // 読み込み
        if (!(bool)PlayerDataController.GetInstance().GetConfigData(INIFILE_CONFIG_DEF.SPEEDON))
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
        // Read again every frame so a changed setting applies at once; SPEEDON on gives 30 fps,
        // off gives 60.
        if (!(bool)PlayerDataController.GetInstance().GetConfigData(INIFILE_CONFIG_DEF.SPEEDON))
        {
            Application.targetFrameRate = 60;
        }
        else
        {
            Application.targetFrameRate = 30;
        }
    }


}
