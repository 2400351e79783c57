/*
 * This enemy shows its Body child only while statusTrans is on; it keeps moving and attacking
 * while hidden.
 */
using UnityEngine;

/* -----------------------------------------------------
 * ステルスの敵(発信機オン中のみ見える)
 * -----------------------------------------------------
 */
public class EnemyStealthController : EnemyController {

    protected override void UpdateVisible()
    {
        transform.FindChild("Body").gameObject.SetActive(PlayerDataController.GetInstance().statusTrans);
    }
}
