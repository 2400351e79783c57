using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries room data for one map icon. rInfo starts as an empty instance, not null.
/// </summary>
public class MapIconView : MonoBehaviour {

    public ExcelGameData.RoomInfo rInfo = new ExcelGameData.RoomInfo();

    // Use this for initialization
    void Start() {
    }

}
