/*
 * Debug harness driven by keyboard input each frame: with a cooldown, B opens the reward view from
 * a message built in code, and N shows a head-info number over the player. CreateMonster spawns
 * monsters at the player's position and collects them in monsterList, which OnRandomMove then
 * walks to send each one toward the player. BeginTime and CountTime share one static timestamp, so
 * each BeginTime call restarts the clock for every later CountTime call.
 */
using com.game.Public.core;
using com.game.Public.Hud;
using System.Collections.Generic;
using UnityEngine;

public class MELMEZATest : MonoBehaviour
{
    private static float _time = 0;

    public static void BeginTime()
    {
        _time = Time.realtimeSinceStartup;
    }
    /// <summary>
    /// Logs the milliseconds since the last BeginTime; a start at 2.000 s and a call at 2.015 s
    /// logs about 15 ms.
    /// </summary>
    public static void CountTime(string str)
    {
     
        Debug.Log(str + " time:" + (Time.realtimeSinceStartup - _time)*1000 + " ms");
    }


    /// <summary>
    /// Time of the last accepted B press, compared against createMonsterCD in Update.
    /// </summary>
    float lastCreateMonsterTime = 0;
    List<com.u3d.bases.display.character.MonsterDisplay> monsterList = new List<com.u3d.bases.display.character.MonsterDisplay>();
    /// <summary>
    /// Next id for a spawned monster; it is post-incremented, so the first gets 520 and the second
    /// 521.
    /// </summary>
    ulong ID_KEY = 520;
    float createMonsterCD = 0.5f;

    uint[] monsterIDs = { 930000,930200,930100,910000,809275};

    Tuple<HeadInfoItemType, string>[] HeadInfoDatas = new Tuple<HeadInfoItemType, string>[] { new Tuple<HeadInfoItemType, string>(HeadInfoItemType.HP, "-54164"), new Tuple<HeadInfoItemType, string>(HeadInfoItemType.Crit, "-91515") };

    public void AddRandomMonster()
    {
    }


    

    public void CreateMonster()
    {
       
        com.u3d.bases.display.character.MeDisplay me = com.game.AppMap.Instance.me;
        com.game.vo.MonsterVo monsterVo = new com.game.vo.MonsterVo();
        monsterVo.job = 10;

        // The integer overload of Random.Range excludes its upper bound, so the index is always 0
        // to 4.
        uint randomType = monsterIDs[UnityEngine.Random.Range(0, monsterIDs.Length)];

        monsterVo.monsterId = randomType;
        monsterVo.Id = ID_KEY++;
        monsterVo.Name = LanguageManager.GetWord("MELMEZATest_100");
        monsterVo.X = me.Controller.transform.position.x;
        // The monster's Y takes the player's world z, so it is placed on the ground plane at the
        // player's spot.
        monsterVo.Y = me.Controller.transform.position.z;
        monsterVo.AttMMax  = monsterVo.AttMMin = monsterVo.AttPMax = monsterVo.AttPMin = 1;

        monsterVo.CurHp = 100000;
      
        com.u3d.bases.display.character.MonsterDisplay monster = com.u3d.bases.display.character.DisplayCreater.CreateMonster(monsterVo);
       
        monsterList.Add(monster);
    }

    void OnRandomMove()
    {
        int i = monsterList.Count;
        // Walks the list from the last index down to 0 and does nothing when the list is empty.
        while (--i > -1)
        {
            com.u3d.bases.display.character.MonsterDisplay monster =monsterList[i];
            com.u3d.bases.display.character.MeDisplay me = com.game.AppMap.Instance.me;
            monster.Controller.MoveTo(me.Controller.transform.position.x, me.Controller.transform.position.z);
        }
    }
    

   

	public void OnGUI () {
    }

    // Update is called once per frame
    public void Update()
    {
        float cur = Time.realtimeSinceStartup;
        if (Input.GetKeyDown(KeyCode.B))
        {
            // The stamp is updated only on an accepted press: presses at 10.0 s and then 10.3 s
            // open the view once, because 0.3 is not above 0.5.
            if (cur - lastCreateMonsterTime > createMonsterCD)
            {
                lastCreateMonsterTime = cur;
                Proto.DungeonTrialRewardMsg_8_42 msg = new Proto.DungeonTrialRewardMsg_8_42();
                msg.info.energyCost = 500;
                msg.info.grade = 3;
                msg.info.mapid = 93001;
                msg.info.wave = 3;
                msg.info.waveSum = 2;

                Com.Game.Module.FiveRefine.FiveRefineRewardView.Instance.OpenView(msg);
            }
        }


        if (Input.GetKeyDown(KeyCode.N))
        {

            com.game.Public.Hud.HeadInfoItemManager.Instance.ShowHeadInfoByTarget(com.game.AppMap.Instance.me, com.game.Public.Hud.HeadInfoItemType.MP, "-167845",1,4);

        }
        // GetKey is also true on the frame GetKeyDown fires, so the first frame of a press shows
        // the value twice, and it then shows once per frame while the key is held.
        if (Input.GetKey(KeyCode.N))
        {
         HeadInfoItemManager.Instance.ShowHeadInfoByTarget(com.game.AppMap.Instance.me, HeadInfoItemType.MP , "-167845", 1, 4);
        }
       }

    public void DoGuide()
    {
        com.game.module.Guide.GuideScriptManager.Instance.BeginScript(27);
    }

    void TestTuple()
    {
        Tuple<int, int> t = new Tuple<int, int>(1, 2);
        Debug.Log("元组t：" + t.item1);

        Tuple<string, float> t2 = new Tuple<string, float>("this tuple", 33.33f);
        Debug.Log("元组t2：" + t2.item1);

        Tuple<string, Tuple<int>> t3 = new Tuple<string, Tuple<int>>("this double tuple", new Tuple<int>(250));
        Debug.Log("元组t3：" + t3.item2.item1);
    }
}
