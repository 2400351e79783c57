using UnityEngine;

/* -----------------------------------------------------
 * 禁則ルームの敵(ただ歩く)
 * -----------------------------------------------------
 */
public class EnemyDeathController : EnemyController {
}
