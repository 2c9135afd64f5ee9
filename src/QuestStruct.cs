/*
 * Entry of the quest list: the quest asset and the chance in percent that it is skipped when due.
 */
using System;

[Serializable]
public struct QuestStruct
{
    public int skipChance;
    public Quest quest;
}
