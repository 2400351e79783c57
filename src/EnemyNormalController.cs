using UnityEngine;

/* -----------------------------------------------------
 * 通常の敵(ただ歩く)
 * -----------------------------------------------------
 */
public class EnemyNormalController : EnemyController {
}
