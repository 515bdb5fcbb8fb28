/*
 * Declares two delegate types that take a StageStt, plus two data structs: LevelData keeps an
 * array for each tuning value, and StageSttLv keeps one value under the same name for each of them
 * except dropLostTimeLevel.
 */
using UnityEngine;


public delegate DropItem[] FnStageMake(StageStt Stage);
public delegate void FnStarFall(StageStt Stage, DropItem _stack, float level);

/// <summary>
/// Copying this struct copies only the array references, so every copy shares and changes the same
/// arrays.
/// </summary>
public struct LevelData
{
    public int[]      count;
    public int[]      prepare;
    public float[]    xyrgmin;
    public int[]      xyrg;
    public float[]    xjump;
    public float[]    xjumprate;
    public float[]    yspd;
    public float[]    shotxprob;
    public float[]    shotxmin;
    public float[]    shotxmax;
    public float[]    shotxbounce;
    public int[]      bombDamage;
    public int[]      starHpCure;
    public float[]    fastBombSpeed;
    public float[]    allowTodokoori;
    public float[]    allowTodokooriShuffle;
    public float[]    dropLostTimeLevel;//dropLostTime*dropLostTimeLevel=実際のドロップロスト時間
}
/// <summary>
/// All fields are plain values, so each copy of this struct is independent.
/// </summary>
public struct StageSttLv//特に難易度高いわけじゃない場合の四捨五入ミスを減らすために作ったStageStt
{
    public int      count;
    public int      prepare;
    public float    xyrgmin;
    public int      xyrg;
    public float    xjump;
    public float    xjumprate;
    public float    yspd;
    public float    shotxprob;
    public float    shotxmin;
    public float    shotxmax;
    public float    shotxbounce;
    public int      bombDamage;
    public int      starHpCure;
    public float    fastBombSpeed;
    public float    allowTodokoori;
    public float    allowTodokooriShuffle;
}
