/*
 * Runs the game clock on the same object as MainManageController. Start caches that controller and
 * the UI view, takes the player's position as the origin for distance, and starts a coroutine that
 * ticks once a second. Update runs every frame: it adds the distance walked since the last frame
 * and, once the movie recovery wait is over, clears movieFlg and refreshes the movie button. Each
 * tick during play adds a second of play time, updates the clock, starts a chapter event when
 * PlayerDataController allows it, and spawns an enemy after enough seconds without one.
 */
using System;
using System.Collections;
using UnityEngine;

/* -----------------------------------------------------
 * 時間管理クラス
 * (プレイ時間・チャプター・歩行距離・動画回復・敵出現)
 * -----------------------------------------------------
 */
public class TimeManageController : MonoBehaviour {

    // 前フレームのプレイヤー位置
    public Vector3 beforePos;

    private MainManageController _mmc;
    private UIManageView _uiv;

    // 敵不在の経過秒数
    private int _appearCount = 0;

    /* -----------------------------------------------------
     * ゲーム開始直後呼び込み
     * -----------------------------------------------------
     */
    void Start ()
    {
        // GetComponent requires MainManageController on this same object, and its canvasUI must
        // carry a UIManageView.
        _mmc = GetComponent<MainManageController>();
        _uiv = _mmc.canvasUI.GetComponent<UIManageView>();

        // 移動距離の起点
        beforePos = _mmc.playerObj.transform.position;

        // コルーチン生成
        StartCoroutine("CoroutineMonitorPlayTime", 1.0f);
    }

    /* -----------------------------------------------------
     * 毎フレーム呼び込み
     * -----------------------------------------------------
     */
    void Update ()
    {
        PlayerDataController pdc = PlayerDataController.GetInstance();

        // 歩行距離
        Vector3 nowPos = _mmc.playerObj.transform.position;
        // Counted on every frame, even during a pause or the tutorial, and a position set directly
        // counts as distance walked.
        pdc.PlusWalkDist(Vector3.Distance(nowPos, beforePos));
        beforePos = nowPos;
        _uiv.InitDispDistance();

        // 動画回復
        if(pdc.movieFlg && 0 >= CalculateRecoverySec())
        {
            pdc.movieFlg = false;
            _uiv.InitDispMovie();
            _uiv.SetRecoverMsg();
        }
    }

    /* -----------------------------------------------------
     * プレイ中判定
     * -----------------------------------------------------
     */
    private bool IsPlaying()
    {
        PlayerDataController pdc = PlayerDataController.GetInstance();

        // Play time counts only when all four hold.
        return !pdc.pauseSts && !pdc.tutorialSts && !pdc.clearSts && pdc.currentScene == Define.SCENE_MAIN;
    }

    /* -----------------------------------------------------
     * プレイ時間表示(現在)
     * -----------------------------------------------------
     */
    public string GetPlayTime()
    {
        return GetPlayTime(PlayerDataController.GetInstance().playTime);
    }

    /* -----------------------------------------------------
     * プレイ時間表示 "HH:MM"(1チャプター600秒 = 1時間)
     * -----------------------------------------------------
     */
    public string GetPlayTime(int sec)
    {
        // Ten seconds make one displayed minute: 1234 seconds gives hh 2 and mm 34 / 10 = 3, shown
        // as "02:03".
        int hh = sec / 600;
        int mm = (sec % 600) / 10;

        return hh.ToString("D2") + ":" + mm.ToString("D2");
    }

    /* -----------------------------------------------------
     * 現在のチャプター(1～7)
     * -----------------------------------------------------
     */
    public int GetChapter()
    {
        int playTime = PlayerDataController.GetInstance().playTime;
        int[] startSec = {
            Define.CHAPTER_1_START_SEC,
            Define.CHAPTER_2_START_SEC,
            Define.CHAPTER_3_START_SEC,
            Define.CHAPTER_4_START_SEC,
            Define.CHAPTER_5_START_SEC,
            Define.CHAPTER_6_START_SEC
        };

        // Each start time that has been reached adds one, so the array order does not matter: with
        // three reached the chapter is 4, and the range is 1 to 7.
        int ch = 1;
        foreach(int s in startSec)
        {
            if(playTime >= s)
            {
                ch++;
            }
        }

        return ch;
    }

    /* -----------------------------------------------------
     * 動画回復までの残り秒数
     * -----------------------------------------------------
     */
    public int CalculateRecoverySec()
    {
        // Ceiling shows a partial second as a whole one, so 0.2 seconds left gives 1, and a past
        // time gives a negative number, which is set to 0.
        DateTime recovTime = PlayerDataController.GetInstance().movieRecovTime.AddSeconds(Define.MOVIE_RECOVERY_SEC);
        int sec = (int)Math.Ceiling((recovTime - DateTime.Now).TotalSeconds);

        if(0 > sec)
        {
            sec = 0;
        }

        // 動画ボタンの表示(回復までロック)
        _uiv.InitDispMovie();

        return sec;
    }

    /* -----------------------------------------------------
     * プレイ時間監視
     * -----------------------------------------------------
     */
    IEnumerator CoroutineMonitorPlayTime ( float t ) {

        // Never ends by itself; it stops only when the coroutine is stopped or the object is
        // disabled or destroyed.
        while (true) {
            yield return new WaitForSeconds (t);

            // The wait still happens while play is stopped, so ticks keep their one-second rhythm
            // and resume at once.
            if(!IsPlaying())
            {
                continue;
            }

            // 時間計測
            PlayerDataController.GetInstance().playTime++;
            _uiv.UpdateDispTime(GetPlayTime());

            // チャプター進行
            int chapter = GetChapter();
            // CheckChapter decides whether this chapter's event fires, and the alarm sound plays
            // only with it.
            if(PlayerDataController.GetInstance().CheckChapter(chapter))
            {
                _mmc.StartChapterEvent(chapter);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_TIME_ALERM);
            }

            // 敵出現
            if(null == _mmc.enemyObj)
            {
                // Only seconds of play are counted, because the tick skips this part otherwise.
                _appearCount++;

                if(Define.APPEAR_INTERVAL_TIME <= _appearCount)
                {
                    _appearCount = 0;
                    _mmc.SelectCreateEnemy();
                }
            }
            else
            {
                // Any enemy present resets the count, so the full interval starts again after it
                // is gone.
                _appearCount = 0;
            }
        }
    }
}
