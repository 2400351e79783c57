// Stand-in for the iOS native plug-in's store: the types the iOS handlers name; nothing raises them on Android.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IOSInAppPurchaseManager : MonoBehaviour
{
#pragma warning disable 67
    public static event Action<ISN_Result> OnStoreKitInitComplete;
    public static event Action<IOSStoreKitRestoreResult> OnRestoreComplete;
#pragma warning restore 67

    public List<IOSProductTemplate> Products = new List<IOSProductTemplate>();
}
