/*
 * InitEnemyData must run before the first Update, because Update reads the _mmc, _uiv, _anim and
 * _info fields it sets. During play, each frame moves the enemy toward the player on the ground
 * plane at _info.speed and sets the walk animation. Within ENEMY_DISTANCE_SHORT it shows the
 * danger screen, and within ENEMY_DISTANCE_DEATH it attacks and starts game over. The virtual
 * CanWalk and UpdateVisible let subclasses gate walking and visibility. After _info.alive seconds
 * of play it destroys itself and restores the BGM, danger screen and menu.
 */
using UnityEngine;

/* -----------------------------------------------------
 * 敵の基底クラス
 * プレイ中はプレイヤーへ歩き、近づけば攻撃、生存時間が過ぎれば去る
 * -----------------------------------------------------
 */
public class EnemyController : MonoBehaviour {

    // 敵情報
    protected ExcelGameData.EnemyInfo _info;

    protected MainManageController _mmc;
    protected UIManageView _uiv;
    protected Animator _anim;

    // 出現してからのプレイ秒数
    private float _aliveTime = 0.0f;

    // 攻撃済みフラグ
    private bool _isAttack = false;

    /* -----------------------------------------------------
     * 敵データ初期化
     * -----------------------------------------------------
     */
    public void InitEnemyData(ExcelGameData.EnemyInfo info)
    {
        _info = info;

        _mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        _uiv = _mmc.canvasUI.GetComponent<UIManageView>();
        _anim = GetComponent<Animator>();

        _aliveTime = 0.0f;
        _isAttack = false;
    }

    /* -----------------------------------------------------
     * 毎フレーム呼び込み
     * -----------------------------------------------------
     */
    protected virtual void Update()
    {
        // This runs before the play check, so visibility keeps updating while paused, in the
        // tutorial or outside the main scene.
        UpdateVisible();

        PlayerDataController pdc = PlayerDataController.GetInstance();

        // プレイ中のみ
        if(pdc.pauseSts || pdc.tutorialSts || pdc.clearSts || pdc.currentScene != Define.SCENE_MAIN)
        {
            return;
        }

        // プレイヤーへ歩く(高さはそのまま)
        Vector3 playerPos = _mmc.playerObj.transform.position;
        // Keeping the enemy's own y measures distance only across the floor, so a height
        // difference cannot keep the enemy out of attack range.
        Vector3 target = new Vector3(playerPos.x, transform.position.y, playerPos.z);

        if(CanWalk())
        {
            transform.position = Vector3.MoveTowards(transform.position, target, _info.speed * Time.deltaTime);
            _anim.SetBool(Define.ANIM_ENEMY_WALK, true);
        }
        else
        {
            _anim.SetBool(Define.ANIM_ENEMY_WALK, false);
        }

        // Distance is taken after the move, so an enemy whose CanWalk is false still attacks if
        // the player comes within range.
        float dis = Vector3.Distance(transform.position, target);

        // ドキドキスクリーン
        _uiv.SwitchDispDanger(dis <= Define.ENEMY_DISTANCE_SHORT);

        // 攻撃
        if(dis <= Define.ENEMY_DISTANCE_DEATH && !_isAttack)
        {
            // _isAttack is cleared only by InitEnemyData, so the attack animation, its sound and
            // StartGameOver fire once per enemy.
            _isAttack = true;
            _anim.SetBool(Define.ANIM_ENEMY_ATTACK, true);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(GetAttackSE());

            if(!pdc.debugMuteki)
            {
                _mmc.StartGameOver();
            }
        }

        // 生存時間が過ぎたら去る
        _aliveTime += Time.deltaTime;
        // Example: with alive 10 at 60 fps, the enemy leaves after about 600 played frames; frames
        // that return early above add nothing.
        if(_info.alive <= _aliveTime)
        {
            DestroyThis();
        }
    }

    /* -----------------------------------------------------
     * 歩けるか(サブクラスで上書き)
     * -----------------------------------------------------
     */
    protected virtual bool CanWalk()
    {
        return true;
    }

    /* -----------------------------------------------------
     * 見た目の表示切替(サブクラスで上書き)
     * -----------------------------------------------------
     */
    protected virtual void UpdateVisible()
    {
    }

    /* -----------------------------------------------------
     * 攻撃SE
     * -----------------------------------------------------
     */
    private string GetAttackSE()
    {
        switch(_info.enemyId)
        {
            case Define.ENEMY_2_LIGHT_LOVE:
                return Define.SE_ENEMY_ATTACK_2;
            case Define.ENEMY_3_STEALTH:
                return Define.SE_ENEMY_ATTACK_3;
            case Define.ENEMY_4_DEATH:
                return Define.SE_ENEMY_ATTACK_4;
            default:
                return Define.SE_ENEMY_ATTACK_1;
        }
    }

    /* -----------------------------------------------------
     * 敵破棄(CreateEnemyで変えたものを戻す)
     * -----------------------------------------------------
     */
    public void DestroyThis()
    {
        // Destroy takes effect at frame end, so the UI restore calls after it still run.
        Destroy(gameObject);

        _uiv.SwitchDispDanger(false);
        _mmc.StartFieldBgm();
        _uiv.ShowMenu();
    }
}
