/*
 * Copies a streak message's count and turns its cooldown, scaled by 0.001, into seconds and an end
 * time on the realtime clock.
 */
using UnityEngine;

//连杀数据
public class SeqKillData
{
    //连杀数
    public ushort count = 0;
    //连杀cd时间
    public float cd;

    public float endTime;

    public SeqKillData (Proto.SkillSeqKillMsg_13_30 ssk)
	{
        this.count = ssk.count;
        this.cd = ((float)ssk.cd)*0.001f;
        this.endTime = ((float)ssk.cd) * 0.001f + Time.realtimeSinceStartup;
	}
}
