/*
 * This enemy walks only while the player's light is on, but it can still attack when standing
 * still.
 */
using UnityEngine;

/* -----------------------------------------------------
 * ライト好きの敵(ライト点灯中のみ歩く)
 * -----------------------------------------------------
 */
public class EnemyLightLoveController : EnemyController {

    protected override bool CanWalk()
    {
        return PlayerDataController.GetInstance().statusLight;
    }
}
