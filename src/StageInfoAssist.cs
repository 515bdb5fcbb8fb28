/*
 * Keeps a StageInfo for subclasses, whose overrides supply stage drops and star-fall handling.
 */
using UnityEngine;

public class StageInfoAssist
{
    protected StageInfo Info;

    public StageInfoAssist(StageInfo _Info)
    {
        Info = _Info;
    }

    public virtual DropItem[] fnStageMake(StageStt stage)
    {
        // Callers get null here, not an empty array.
        return null;
    }

    public virtual void fnStarFall(StageStt stage, DropItem _stack, float level)
    {

    }
}
